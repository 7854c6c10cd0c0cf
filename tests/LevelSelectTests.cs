/*
 * Tests for the level select screen, reached from the menus: which stages can be chosen, how the
 * stage holder is offset by the saved stage, and the loading screen shown before a run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectTests : GameTest
{
    public LevelSelectTests()
    {
        ToMenus();
    }

    [Fact]
    public void StagesTwoAndThreeOpenOnceTheTutorialFlagIsSetAndAStageStartsAtItsSpeed()
    {
        // EngineHost.Click is called directly because the Click helper asserts that a click was
        // taken, and here stage 3 must refuse it.
        Assert.False(EngineHost.Click("Level03"));
        PlayerPrefs.SetInt("tutorial", 1);
        // After the select screen is left and reopened, stage 3 opens, saves currentLevel 3 and
        // starts the run at that stage's start speed.
        Click("BackButton_Select");
        EngineHost.Run(0.1f);
        Click("Level03");
        Assert.Equal(3, SavedGame.Read().currentLevel);
        Assert.Equal("2_Game", SceneManager.GetActiveScene().name);
        EngineHost.Frame();
        Assert.Equal(LevelsSettings.speedPlayerStart[3], Find<Rigidbody>("PlayerChaser").velocity.x);
    }

    [Fact]
    public void TheLevelHolderIsOffsetByTheSavedStage()
    {
        Saves.currentLevel = 3;
        Click("BackButton_Select");
        EngineHost.Run(0.1f);
        Assert.Equal(-584f, GameObject.Find("LevelsHolder").transform.localPosition.x);
        Assert.False(EngineHost.FindButton("Stage1").IsInteractable());
    }

    [Fact]
    public void TheLoadingScreenShowsATipUntilTheNewScreenHasLoaded()
    {
        Click("PlayButton_Upgrade");
        LoadingInterface loading = Object.FindObjectOfType<LoadingInterface>();
        Assert.Contains(loading.tipsText.text, LevelsSettings.tipsOnLoading);
        EngineHost.Run(0.1f);
        Assert.Null(Object.FindObjectOfType<LoadingInterface>());
        Assert.True(EngineHost.FindButton("PauseButton_InGame").IsInteractable());
    }
}
