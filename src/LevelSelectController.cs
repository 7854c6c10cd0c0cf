/*
 * Runs the level-select screen. Start reads the saved current level and disables every level
 * button under levelsHolder. It then shifts that holder left by 292 units for each level past the
 * first. If the tutorial flag in PlayerPrefs isn't 1, two fixed children of this object are
 * disabled. A click on a button whose name contains "Level" reads the level number from the name's
 * last two characters, saves it and loads the game scene. The back button loads the menus scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelSelectController : GenericInterfaceController
{


    public GameObject levelsHolder;
    float timeForTween = 0.5f;

    /// <summary>
    /// Index 0 is empty, so entry n is the text for stage n.
    /// </summary>
    string[] levelDescription = {string.Empty,
        "STAGE 1 : Navigate the halted traffic of the disaster striken, Sun city",
        "STAGE 2 : Take to the city rooftops and enjoy the ride",
        "STAGE 3 : Damn platforms are so damned small"};


    TweenController tweenControler;
    GameStatus gameStatus;

    int moveMultiplier;

    RectTransform levelToIncrease;
    RectTransform levelToDecrease;


    bool inSwipe;
    public Text highScoreXPText;
    public Text highScoreDistanceText;
    public Text levelDescriptionText;

    public Text totalXP;

    public GameObject unlockLevelHolder;

    int localCurrentLevel;
// Use this for initialization
public override void Start () {
        base.Start();

        inSwipe = false;

        tweenControler = GameController.current.GetTweenController();
        gameStatus = GameController.current.GetGameStatus();

       
        // The saved level is 1-based, so level 1 gives no shift.
        moveMultiplier = gameStatus.gameSaves.currentLevel - 1;
        localCurrentLevel = gameStatus.gameSaves.currentLevel;

        for (int i = 0; i < levelsHolder.transform.childCount; i++)
        {
            levelsHolder.transform.GetChild(i).GetComponent<Button>().interactable = false;
        }
        // With saved level 3, moveMultiplier is 2 and the holder's x becomes -584; y and z are
        // kept.
        levelsHolder.transform.localPosition = new Vector3(-moveMultiplier*292,levelsHolder.transform.localPosition.y,levelsHolder.transform.localPosition.z);

        // PlayerPrefs.GetInt returns 0 for a missing key, so these buttons stay disabled until the
        // flag is stored as exactly 1.
        if (PlayerPrefs.GetInt("tutorial") != 1)
        {
			// These are picked by child index 4 and 5, so reordering this object's children
			// changes which buttons are disabled.
			transform.GetChild (4).GetComponent<Button>().interactable = false;
			transform.GetChild (5).GetComponent<Button>().interactable = false;

        }


    }

    void UpdateTotalXP()
    {
        totalXP.text = gameStatus.gameSaves.money.ToString();

    }

    void IncreaseSize(Vector2 value)
    {

        // levelToIncrease is not assigned in Start, so it has to be set before this runs.
        levelToIncrease.sizeDelta = value;
    }

    void DecreaseSize(Vector2 value)
    {
        levelToDecrease.sizeDelta = value;
    }






   #region Actions
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        // Any button whose name contains "Level" lands here, so every such button needs a
        // two-digit level number at the end of its name.
        if (button.name.Contains("Level"))
        {

             // "Level02" gives "02" and level 2. "Level1" gives "l1", which makes int.Parse throw,
             // as does a name shorter than two characters.
             gameStatus.gameSaves.currentLevel = int.Parse(button.name.Substring(button.name.Length - 2));
             // The choice is written to the save before the scene load starts.
             gameStatus.SaveGameStatus();

             LoadNewScene(SceneNames.Game, true);
        }

        if (button.name == "UnlockLevButton")
        {
        }

        if (button.name == "BackButton_Select")
        {

            LoadNewScene( SceneNames.Menus , true );

        }



    }

    #endregion

}
