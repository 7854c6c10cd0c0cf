/*
 * Fills the game-over popup with the level's coins, the saved money total and the run distance,
 * shows a random tip, and may show an ad when it opens. Awake picks the tip and reads the player's
 * ad flag. Start hides both stars, writes the texts and, unless ads were removed, shows an
 * interstitial through one of two ad services. Clicks are matched by button name to restart, go to
 * the menu with its music, or open the leaderboard or achievement screens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Advertisements;
using SA.Common.Pattern;


public class GameOverPopupController : GenericPopup
{

    public Text coinsText;
    public Text totalCoinsText;
    public Text distanceText;



    private GameStatus gameStatus;

    public GameObject starForXP;
    public GameObject starForDistance;
    public Text tipsText;

    GameObject soundHolder;

    bool adLoaded;

    instantiateComponents instantiateComponents;

    void Awake()
    {
        // Integer Random.Range excludes the upper bound, so the index stays inside tipsOnLoading
        // when it has entries.
        tipsText.text = LevelsSettings.tipsOnLoading[UnityEngine.Random.Range(0, LevelsSettings.tipsOnLoading.Length)];
        // Read once here from the object tagged Player; it picks which ad service Start uses.
        adLoaded = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>().adLoaded;
    }

    public override void Start()
    {
        base.Start();
        soundHolder = GameObject.Find("SoundHolder");
        starForXP.SetActive(false);
        starForDistance.SetActive(false);

        gameStatus = GameController.current.GetGameStatus();
        // Floor drops the fraction, so 12.7 coins shows as 12, while the distance below is
        // rounded, so 12.6 shows as 13.
        coinsText.text = Mathf.Floor(LevelController.coinsPerLevel).ToString();

        totalCoinsText.text = gameStatus.gameSaves.money.ToString();

        distanceText.text = Mathf.Round(PlayerControllerGeneric.distancePlayerRun).ToString();

        // GetInt returns 0 for a missing key, so ads show unless adsRemoved was saved as exactly
        // 1.
        if (PlayerPrefs.GetInt("adsRemoved") != 1)
        {
            if(adLoaded)
            {
                UM_AdManager.ShowInterstitialAd();
            }
            else
            {
                Advertisement.Show();
            }
           
        }
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "RestartButton_GameOverPopup")
        {
            assetsController.LoadNewScene(SceneNames.Game, true);
        }

        if (button.name == "MenuButton_GameOverPopup")
        {
            assetsController.LoadNewScene(SceneNames.Menus, true);
            soundHolder.GetComponent<AudioSource>().clip = Resources.Load("Sounds/mainMenu") as AudioClip;
            soundHolder.GetComponent<AudioSource>().Play();

        }
        if (button.name == "LeaderBoard_GameOverPopup")
        {
            if(!SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IsConnected)
            {
                SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
            }

            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI("bestScore");

        }
        if (button.name == "Achievement_GameOverPopup")
        {
            if(!SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IsConnected)
            {
                SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
            }

            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
        }
    }
}
