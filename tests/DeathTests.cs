/*
 * Tests of what follows a death in a run: the revive popup with its countdown and stepping diamond
 * prices, the game over popup with its totals, ads and service buttons, and the pause popup. Each
 * test drives the game through clicks and simulated time on EngineHost. It then checks scene
 * objects, the in-memory saves and the save file. UnloadedAdTests instead sets the ad manager's
 * initialized flag to false before a run, to see which ad shows.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests : RunningGameTest
{
    /// <summary>
    /// Drops a DeathZone trigger on the player and runs 2.1 seconds, just past the two seconds
    /// after a blow-up that the revive popup waits for.
    /// </summary>
    static void Die()
    {
        RunTests.Drop("DeathZone");
        EngineHost.Run(2.1f);
    }

    /// <summary>
    /// Stacks the coins one unit apart above the player, so Collect(3) puts them at heights 1, 2
    /// and 3, and lets one frame pass.
    /// </summary>
    static void Collect(int coins)
    {
        for (int i = 0; i < coins; i++) RunTests.Drop("Coin", 0f, 1f + i);
        EngineHost.Frame();
    }

    [Fact]
    public void DeathOpensTheRevivePopupWithItsCountdownDiamondsAndPrice()
    {
        Saves.hardCurrency = 7;
        Die();
        Assert.NotNull(GameObject.Find("RevivePopup(Clone)"));
        Assert.InRange(Find<UnityEngine.UI.Slider>("TimeSlider").value, 2.5f, 3f);
        Assert.Equal("7", TextOf("TotalDiamonds"));
        Assert.Equal("1", TextOf("RevivePrice"));
    }

    [Fact]
    public void ReviveChargesSteppingPricesAndPutsThePlayerAtTheNextRespawnPoint()
    {
        // The first Yes is expected to leave the popup open, because the starting wallet does not
        // cover the price of 1.
        Die();
        Click("YesButton_RevivePopup");
        Assert.NotNull(GameObject.Find("RevivePopup(Clone)"));
        Saves.hardCurrency = 200;
        float died = Player.transform.position.x;
        Click("YesButton_RevivePopup");
        Assert.Equal(199, Saves.hardCurrency);
        Assert.Null(GameObject.Find("RevivePopup(Clone)"));
        Assert.True(Player.transform.position.x > died && Player.playerCharacterController.enabled);
        // The chaser is put 130 units behind the revived player, checked to one decimal place.
        Assert.Equal(Player.transform.position.x - 130f, GameObject.Find("PlayerChaser").transform.position.x, 1);
        // Each later death costs the next price: 5 + 10 + 25 + 50 + 100 = 190, so the wallet ends
        // at 199 − 190 = 9.
        foreach (string price in new[] { "5", "10", "25", "50", "100" })
        {
            Die();
            Assert.Equal(price, TextOf("RevivePrice"));
            Click("YesButton_RevivePopup");
        }
        Assert.Equal(199 - 190, Saves.hardCurrency);
    }

    [Fact]
    public void NoOrTheCountdownOpensTheGameOverPopupOnce()
    {
        Die();
        Click("NoButton_RevivePopup");
        // A second No still takes a click, yet neither it nor the countdown running out may open a
        // second game over popup.
        Click("NoButton_RevivePopup");
        EngineHost.Run(3.1f);
        Assert.Single(Object.FindObjectsOfType<GameOverPopupController>());
    }

    [Fact]
    public void TheCountdownRunningOutOpensTheGameOverPopup()
    {
        Die();
        EngineHost.Run(3.1f);
        Assert.Single(Object.FindObjectsOfType<GameOverPopupController>());
    }

    [Fact]
    public void GameOverShowsTheRunAndTheWalletCountingARevivedRunOnceAndAnAd()
    {
        Saves.money = 100;
        Saves.hardCurrency = 1;
        Collect(3);
        Die();
        // The run's coins reach the save file at the first death, before any revive.
        Assert.Equal(100 + LevelController.coinsPerLevel, SavedGame.Read().money);
        Click("YesButton_RevivePopup");
        Collect(2);
        Die();
        Click("NoButton_RevivePopup");
        GameOverPopupController over = Object.FindObjectOfType<GameOverPopupController>();
        // After a revive, coinsPerLevel covers the whole run, and the total adds it to the
        // starting 100 only once.
        Assert.Equal(LevelController.coinsPerLevel.ToString(), over.coinsText.text);
        Assert.Equal((100 + LevelController.coinsPerLevel).ToString(), over.totalCoinsText.text);
        Assert.Equal(Mathf.Round(PlayerControllerGeneric.distancePlayerRun).ToString(), over.distanceText.text);
        Assert.Contains(over.tipsText.text, LevelsSettings.tipsOnLoading);
        Assert.Equal(1, UM_AdManager.interstitialsShown);
    }

    [Fact]
    public void GameOverShowsNoAdOnceAdsAreRemovedAndRestartsARunFromZero()
    {
        PlayerPrefs.SetInt("adsRemoved", 1);
        Collect(2);
        Die();
        Click("NoButton_RevivePopup");
        Assert.Equal(0, UM_AdManager.interstitialsShown + Advertisement.shown);
        Click("RestartButton_GameOverPopup");
        Assert.Equal(0, LevelController.coinsPerLevel);
        Assert.Equal(" :0", TextOf("Coins"));
        Assert.True(Player.playerCharacterController.enabled);
    }

    [Fact]
    public void GameOverMenuPlaysTheMenuMusicAndTheServiceButtonsConnectFirst()
    {
        Die();
        Click("NoButton_RevivePopup");
        // Disconnecting before each button shows that the leaderboard and achievement buttons
        // connect first and then open their screens, in click order.
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Disconnect();
        Click("LeaderBoard_GameOverPopup");
        Assert.True(SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IsConnected);
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Disconnect();
        Click("Achievement_GameOverPopup");
        Assert.Equal(new[] { "leaderboard bestScore", "achievements" }, UM_GameServiceManager.shownScreens);
        Click("MenuButton_GameOverPopup");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        AudioSource music = GameController.soundHolder.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "Sounds/mainMenu");
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndTurnsTheHudOff()
    {
        Click("PauseButton_InGame");
        Assert.Equal(0f, Time.timeScale);
        // While paused, the jump button is not interactable, and a second of simulated time leaves
        // the player's x unchanged.
        Assert.False(EngineHost.FindButton("JumpButton_InGameInterface").IsInteractable());
        float x = Player.transform.position.x;
        EngineHost.Run(1f);
        Assert.Equal(x, Player.transform.position.x);
        Click("ResumeButton_PausePopup");
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PausePopup(Clone)"));
        Assert.True(EngineHost.FindButton("JumpButton_InGameInterface").IsInteractable());
    }

    [Fact]
    public void PauseRestartStartsANewRun()
    {
        Collect(2);
        Click("PauseButton_InGame");
        Click("RestartButton_PausePopup");
        Assert.Equal(0, LevelController.coinsPerLevel);
        EngineHost.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Player.transform.position.x > 0f);
    }

    [Fact]
    public void PauseMenuGoesToTheMenusWithTheMusicAndAnAd()
    {
        Click("PauseButton_InGame");
        Click("MenuButton_PausePopup");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.True(GameController.soundHolder.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, UM_AdManager.interstitialsShown);
    }
}

public class UnloadedAdTests : GameTest
{
    [Fact]
    public void WithoutALoadedInterstitialTheUnityAdShows()
    {
        ToMenus();
        // The manager is marked uninitialized only after the menus are reached, so leaving through
        // pause shows the Unity Ads ad and no interstitial.
        UM_AdManager.initialized = false;
        Click("PlayButton_Upgrade");
        EngineHost.Run(0.2f);
        Click("PauseButton_InGame");
        Click("MenuButton_PausePopup");
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(0, UM_AdManager.interstitialsShown);
    }
}
