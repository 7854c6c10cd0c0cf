/// <summary>
/// Character 2: a double jump climbs faster by the double-jump boost of its armour level while the
/// jump is held; releasing the jump button while still rising takes the boost back off.
/// </summary>
public class Player3Controller : PlayerControllerGeneric
{
    float boost = 1f;
    bool doubleJumped;
    bool boosted;

    public override void Start()
    {
        base.Start();
        boost = gameConfig.playerProperties[currentPlayer].doubleJumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level];
        OnDJump += () => doubleJumped = true;
    }

    /// <summary>
    /// OnDJump comes before the climb is set, so the boost goes on after the base double jump.
    /// </summary>
    public override void DoubleJump()
    {
        doubleJumped = false;
        base.DoubleJump();
        if (doubleJumped)
        {
            moveDirection.y *= boost;
            boosted = true;
        }
    }

    public void ButtonReleased()
    {
        if (boosted && moveDirection.y > 0)
        {
            moveDirection.y /= boost;
        }
        boosted = false;
    }
}
