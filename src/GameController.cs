using UnityEngine;

/// <summary>
/// The start of the game: kept across scenes, it creates the controllers and loads the saves
/// (a new game's when there is no save file) into the GameStatus that every screen reads.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController current;
    public static GameObject soundHolder;

    GameStatus gameStatus;
    GameConfig gameConfig;
    SaveController saveController;
    SoundController soundController;
    ButtonsController buttonsController;
    AssetsController assetsController;
    TweenController tweenController;

    void Awake()
    {
        current = this;
        DontDestroyOnLoad(gameObject);
        soundHolder = transform.Find("SoundHolder").gameObject;
        saveController = new SaveController();
        soundController = new SoundController();
        buttonsController = new ButtonsController();
        assetsController = gameObject.AddComponent<AssetsController>();
        tweenController = gameObject.AddComponent<TweenController>();
        gameConfig = new GameConfig();
        gameStatus = new GameStatus();
        GameSaves saves = saveController.LoadData<GameSaves>(SaveController.gamePropertiesFilename, SaveController.gameSavePath);
        gameStatus.LoadGameStatus(saves ?? new GameSaves());
    }

    public GameStatus GetGameStatus()
    {
        return gameStatus;
    }

    public GameConfig GetGameConfig()
    {
        return gameConfig;
    }

    public SaveController GetSaveController()
    {
        return saveController;
    }

    public SoundController GetSoundController()
    {
        return soundController;
    }

    public ButtonsController GetButtonsController()
    {
        return buttonsController;
    }

    public AssetsController GetAssetsController()
    {
        return assetsController;
    }

    public TweenController GetTweenController()
    {
        return tweenController;
    }
}
