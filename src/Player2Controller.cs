/// <summary>
/// Character 1: a jump climbs faster by the jump boost of its armour level while the jump is held;
/// releasing the jump button while still rising takes the boost back off.
/// </summary>
public class Player2Controller : PlayerControllerGeneric
{
    float boost = 1f;
    bool boosted;

    public override void Start()
    {
        base.Start();
        boost = gameConfig.playerProperties[currentPlayer].jumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level];
        OnJump += BoostJump;
    }

    void BoostJump()
    {
        moveDirection.y *= boost;
        boosted = true;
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
