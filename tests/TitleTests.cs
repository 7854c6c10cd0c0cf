/*
 * Drives the title screen in two ways: by typed commands through Host.Show and Host.Execute, and
 * by direct EngineHost calls that click, step frames and report quit requests. The tests follow
 * the title to a moving run. They check that the settings and exit popups block the title until
 * closed, and that rate, like and remove-ads stay off after a reboot.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TypedCommandsPlayFromTheTitleToARunWhoseDistanceGrows()
    {
        Assert.StartsWith("[TitleScreen]", Host.Show());
        Assert.Contains("PlayButton_TitleScreen*", Host.Show());
        // A click that works returns an empty string, while the closing asserts show that a
        // missing button and an unknown command return messages instead.
        Assert.Equal("", Host.Execute("click PlayButton_TitleScreen"));
        Host.Execute("wait 3");
        Assert.Contains("[Upgrade]", Host.Show());
        Host.Execute("click PlayButton_Upgrade");
        Host.Execute("wait 5");
        int before = int.Parse(Regex.Match(Host.Show(), @"DIST:(\d+)").Groups[1].Value);
        Host.Execute("keydown Space");
        Host.Execute("wait 1");
        int after = int.Parse(Regex.Match(Host.Show(), @"DIST:(\d+)").Groups[1].Value);
        // before > 0 shows the run already covered distance during the five-second wait, and after
        // > before shows it kept moving in the second after Space; both values go into the failure
        // message.
        Assert.True(after > before && before > 0, before + " then " + after);
        Assert.StartsWith("no button named Nothing", Host.Execute("click Nothing"));
        Assert.StartsWith("unknown command", Host.Execute("jump"));
    }

    [Fact]
    public void PlayLoadsTheCharacterScreenWhichTakesNoClickBeforeItHasLoaded()
    {
        Click("PlayButton_TitleScreen");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        // Right after the scene switch the upgrade screen's play button refuses the click, and 0.1
        // s of running makes it interactable.
        Assert.False(EngineHost.Click("PlayButton_Upgrade"));
        EngineHost.Run(0.1f);
        Assert.True(EngineHost.FindButton("PlayButton_Upgrade").IsInteractable());
    }

    [Fact]
    public void SettingsPopupTurnsTheTitleOffUntilItCloses()
    {
        Click("SettingsButton_TitleScreen");
        Assert.NotNull(GameObject.Find("SettingsPopup(Clone)"));
        Assert.False(EngineHost.Click("PlayButton_TitleScreen"));
        Click("CloseButton_SettingsPopup");
        // Closing takes a frame to show, so one runs before the popup is expected gone.
        EngineHost.Frame();
        Assert.Null(GameObject.Find("SettingsPopup(Clone)"));
        Assert.True(EngineHost.FindButton("PlayButton_TitleScreen").IsInteractable());
    }

    [Fact]
    public void ExitPopupClosesOnNoAndQuitsOnYes()
    {
        Click("BackButton_TitleScreen");
        Click("NoButton_ExitPopup");
        EngineHost.Frame();
        Assert.Null(GameObject.Find("ExitPopup(Clone)"));
        Assert.False(EngineHost.QuitRequested);
        Click("BackButton_TitleScreen");
        Click("YesButton_ExitPopup");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void RateAndLikeTurnThemselvesOffForGoodAndRemovedAdsHideItsButton()
    {
        Click("rateButton_TitleScreen");
        Click("likeButton_TitleScreen");
        Assert.Contains("rateButton", Analytics.events);
        Assert.Equal(2, Application.openedURLs.Count);
        Assert.False(EngineHost.FindButton("rateButton_TitleScreen").interactable);
        // The rate and like buttons stay off after Host.Boot, and with adsRemoved set to 1 the
        // remove-ads button is off too.
        PlayerPrefs.SetInt("adsRemoved", 1);
        Host.Boot(saves);
        foreach (string name in new[] { "rateButton_TitleScreen", "likeButton_TitleScreen", "removeAds_TitleScreen" })
        {
            Assert.False(EngineHost.FindButton(name).interactable, name);
        }
    }
}
