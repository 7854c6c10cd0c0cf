/*
 * Runs the revive offer shown after the player dies. A three-second countdown drives the slider.
 * When it runs out or the No button is clicked, the game-over popup loads. A gameOver flag makes
 * sure the popup loads once. The Yes button revives the player only when the saved diamonds cover
 * the price for the current revive count. It charges that price, moves the player to the nearest
 * respawn point ahead and removes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePopupController : GenericPopup
{
    GameObject player;
    PlayerControllerGeneric playerControllerGeneric;
    float timer;
    public Slider timeSlider;
    public Text totalDiamondsText;
    public Text revivePriceText;
    bool gameOver = false;
    GameStatus gameStatus;
    /// <summary>
    /// Prices are indexed by the player's revive count. The first revive is free, and each one
    /// after that costs more, up to 100.
    /// </summary>
    int[] reviveCost = { 0, 1, 5, 10, 25, 50, 100 };
    GameObject[] spawnPoints;
    Vector3 spawnPos;

    public override void Start()
    {
        base.Start();
        timer = 3;
        player = GameObject.FindGameObjectWithTag("Player");
        playerControllerGeneric = player.GetComponent<PlayerControllerGeneric>();
        gameStatus = GameController.current.GetGameStatus();
        totalDiamondsText.text = gameStatus.gameSaves.hardCurrency.ToString();
        revivePriceText.text = reviveCost[playerControllerGeneric.reviveCounter].ToString();
        spawnPoints = GameObject.FindGameObjectsWithTag("Respawn");
        spawnPos = Vector3.zero;

        // spawnPos at zero marks "nothing found yet". If no point lies ahead of the player, it
        // stays at the origin.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            // The nearest point ahead; the tag search returns them in no set order.
            if (spawnPoints[i].transform.position.x > player.transform.position.x && (spawnPos == Vector3.zero || spawnPoints[i].transform.position.x < spawnPos.x))
            {
                spawnPos = spawnPoints[i].transform.position;
            }
        }
    }

    void Update()
    {
        timer -= Time.deltaTime;
        timeSlider.value = timer;
        if (timer < 0)
        {
            // The large value keeps the countdown from going below zero again for a long time
            // after it has fired.
            timer = 999999;
            GameObject lastPopup = GameObject.Find("InGame").gameObject;
            // Both the timeout and the No button pass through this flag, so only the first of them
            // loads the game-over popup.
            if (!gameOver)
            {
                assetsController.LoadPopup(PopupNames.GameOverPopup, lastPopup);
                gameOver = true;
            }
        }
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        // If there are too few diamonds, clicking Yes does nothing and the countdown keeps
        // running.
        if (button.name == "YesButton_RevivePopup" && gameStatus.gameSaves.hardCurrency >= reviveCost[playerControllerGeneric.reviveCounter])
        {
            Revive();
        }
        if (button.name == "NoButton_RevivePopup")
        {
            GameObject lastPopup = GameObject.Find("InGame").gameObject;
            if (!gameOver)
            {
                assetsController.LoadPopup(PopupNames.GameOverPopup, lastPopup);
                gameOver = true;
            }
        }
    }

    private void Revive()
    {
        gameStatus.gameSaves.hardCurrency -= reviveCost[playerControllerGeneric.reviveCounter];
        // The count stops at the last index, 6. From then on every revive costs 100. For example,
        // count 2 costs 5 and raises the next price to 10.
        if (playerControllerGeneric.reviveCounter < reviveCost.Length - 1)
        {
            playerControllerGeneric.reviveCounter++;
        }
        // Z is forced to 0, so only the spawn point's x and y are used.
        player.transform.position = new Vector3(spawnPos.x,spawnPos.y,0);
        player.GetComponent<PlayerControllerGeneric>().PlayerRevive();
        // Removing the popup also stops its countdown, so the game-over popup is not loaded after
        // a revive.
        Destroy(gameObject);
    }
}
