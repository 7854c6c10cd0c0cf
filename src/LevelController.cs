using UnityEngine;

/// <summary>
/// The run: makes the current character's player from the scene's player prefabs, counts the run's
/// coins and diamonds, pauses and resumes time, and opens the revive popup when the player dies.
/// </summary>
public class LevelController : MonoBehaviour
{
    public static LevelController instance;
    public static int coinsPerLevel;
    public static int diamondsPerLevel;

    public GameObject[] playerPrefabs;

    GameObject player;
    int coinsInWallet;

    void Awake()
    {
        instance = this;
        coinsPerLevel = 0;
        diamondsPerLevel = 0;
        player = Instantiate(playerPrefabs[GameController.current.GetGameStatus().gameSaves.currentPlayer]);
        PlayerControllerGeneric.onPlayerDeath += PlayerDied;
    }

    void OnDestroy()
    {
        PlayerControllerGeneric.onPlayerDeath -= PlayerDied;
    }

    public GameObject GetPlayerObject()
    {
        return player;
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Puts into the wallet the run's coins not yet put there, so a revived run is not counted twice.
    /// </summary>
    void PlayerDied()
    {
        GameStatus gameStatus = GameController.current.GetGameStatus();
        gameStatus.gameSaves.money += coinsPerLevel - coinsInWallet;
        coinsInWallet = coinsPerLevel;
        gameStatus.SaveGameStatus();
        GameController.current.GetAssetsController().LoadPopup(PopupNames.RevivePopup, GameObject.Find("InGame"));
    }
}
