/*
 * Tests for the menu screen's shop, social panel, store purchases, game services and rating
 * buttons, each starting on the menus. They click buttons and then check panel positions, price
 * and wallet texts, and the save file. They also read the static records that the store, service,
 * analytics and application classes keep of what was shown or opened.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests()
    {
        ToMenus();
    }

    static UM_GameServiceManager Services { get { return SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance; } }

    [Fact]
    public void ShopSlidesInWithTheStorePricesAndBackSlidesItOut()
    {
        // The shop panel ends 15 units above where it started, and Back returns it there, each
        // after 0.6 seconds of sliding.
        Vector3 shown = GameObject.Find("ShopPanel").transform.position + new Vector3(0f, 15f, 0f);
        Click("ShopButton");
        EngineHost.Run(0.6f);
        Assert.Equal(shown, GameObject.Find("ShopPanel").transform.position);
        Assert.Equal("$0.99", TextOf("Price1"));
        Assert.Equal("$2.49", TextOf("Price2"));
        Click("BackButton");
        EngineHost.Run(0.6f);
        Assert.Equal(shown - new Vector3(0f, 15f, 0f), GameObject.Find("ShopPanel").transform.position);
        Vector3 leftPanel = GameObject.Find("LeftPanel").transform.position;
        Click("SocialButton");
        EngineHost.Run(0.6f);
        // The social panel slides to where the left panel stood before.
        Assert.Equal(leftPanel, GameObject.Find("SocialPanel").transform.position);
    }

    [Fact]
    public void TheShopStillShowsThePricesAfterTheMenusLoadAgain()
    {
        // After going back and reloading the menus, the shop must still show the store's second
        // price.
        Click("BackButton_Upgrade");
        EngineHost.Run(0.1f);
        Click("ShopButton");
        Assert.Equal("$2.49", TextOf("Price2"));
    }

    [Fact]
    public void CoinsAreBoughtWithDiamondsWhileTheDiamondsLast()
    {
        Saves.hardCurrency = 111;
        Click("ShopBuyCoins1");
        Click("ShopBuyCoins2");
        Click("ShopBuyCoins3");
        // The three packs bring 13200 coins. A fourth click then adds no coins, leaving 13200
        // coins and 0 diamonds on screen.
        Assert.Equal(13200, Saves.money);
        Click("ShopBuyCoins1");
        Assert.Equal(0, Saves.hardCurrency);
        Assert.Equal("13200", TextOf("Coins"));
        Assert.Equal("0", TextOf("Diamonds"));
    }

    [Fact]
    public void DiamondPacksAreAddedOnlyWhenTheStorePays()
    {
        // Without the store paying, the first click adds nothing. Once storePays is set, the two
        // packs put 400 diamonds in the save file and set adsRemoved.
        Click("ShopBuyDiamond1Button");
        Assert.Equal(0, Saves.hardCurrency);
        UnityPurchasing.storePays = true;
        Click("ShopBuyDiamond1Button");
        Click("ShopBuyDiamond2Button");
        Assert.Equal(400, SavedGame.Read().hardCurrency);
        Assert.Equal("400", TextOf("Diamonds"));
        Assert.Equal(1, PlayerPrefs.GetInt("adsRemoved"));
    }

    [Fact]
    public void RestoringSaysItIsNotSupportedHere()
    {
        // Console output is captured with the logger on, and both are restored in finally, so a
        // failing click leaves neither changed for later tests.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Debug.unityLogger.logEnabled = true;
        try
        {
            Click("RestoreButton");
        }
        finally
        {
            Console.SetOut(console);
            Debug.unityLogger.logEnabled = false;
        }
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
    }

    [Fact]
    public void GameServicesConnectOnStartAndTheButtonsSignInOutAndOpenTheirScreens()
    {
        Assert.True(Services.IsConnected && UM_AdManager.initialized);
        Assert.Equal("Local Player", TextOf("PlayerName"));
        Assert.NotNull(GameObject.Find("PlayerPhoto"));
        Click("SignOutButton");
        Assert.False(Services.IsConnected);
        Click("AchievementsButton");
        Assert.True(Services.IsConnected);
        Click("SignOutButton");
        Click("LeaderboardButton");
        Click("SignOutButton");
        Click("SignInButton");
        Assert.True(Services.IsConnected);
        Assert.Equal(new[] { "achievements", "leaderboard bestScore" }, UM_GameServiceManager.shownScreens);
    }

    [Fact]
    public void AfterTheMenusLoadAgainOnlyTheLiveScreenHearsTheSignIn()
    {
        Click("BackButton_Upgrade");
        EngineHost.Run(0.1f);
        Click("SignOutButton");
        Click("SignInButton");
        // Reads the private static OnPlayerConnected event by reflection. A single handler after
        // the menus reload means only the live screen is subscribed.
        Delegate connected = (Delegate)typeof(UM_GameServiceManager).GetField("OnPlayerConnected", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Single(connected.GetInvocationList());
    }

    [Fact]
    public void LikeRateAndRateUsOpenTheirAddresses()
    {
        Click("LikeButton");
        Click("RateButton");
        Click("RateUsButton");
        // Each button opens one address. Only the like and rate buttons log an analytics event
        // whose name ends in Button, and the rating panel is gone afterwards.
        Assert.Equal(3, Application.openedURLs.Count);
        Assert.Equal(new[] { "likeButton", "rateButton" }, Analytics.events.FindAll(e => e.EndsWith("Button")));
        Assert.Null(GameObject.Find("RatingPanel"));
    }
}
