/*
 * Checks the staged tutorial and the in-run tutorial panels. TutorialTests sets the stage and
 * character in Saves, enters a run, teleports the player with MoveTo to reach each trigger, waits
 * in RunUntil for a popup that pauses time, and dismisses it with Continue, which must restore
 * time. TutorialPanelTests starts every test in a run at tutorial 4 and walks the player into
 * triggers, checking what each panel freezes and what closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
    static void StartRun(int tutorial, int character)
    {
        Saves.tutorial = tutorial;
        Saves.currentPlayer = character;
        Saves.characterOwned[character] = 1;
        ToRun();
        EngineHost.Run(0.5f);
    }

    static void MoveTo(float x)
    {
        Player.transform.position = new Vector3(x, 0.05f, 0f);
        // Zeroing vertical speed keeps motion from before the teleport from carrying into the next
        // frames.
        Player.moveDirection.y = 0f;
    }

    /// <summary>Runs until a popup of that name opens, for at most two seconds.</summary>
    static void RunUntil(string popup)
    {
        // The loop stops on the first frame the clone exists or after 100 frames, and the assert
        // below then reports a popup that never came.
        for (int frame = 0; frame < 100 && GameObject.Find(popup + "(Clone)") == null; frame++) EngineHost.Frame();
        Assert.NotNull(GameObject.Find(popup + "(Clone)"));
        Assert.Equal(0f, Time.timeScale);
    }

    static void Continue()
    {
        EngineHost.Frame();
        Click("ContinueButton_TutorialPopup");
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 0, "Tutorial_1")]
    [InlineData(2, 1, "Tutorial_2")]
    [InlineData(3, 2, "Tutorial_3")]
    public void EachRunShowsOnlyTheCurrentStagesGroup(int stage, int character, string group)
    {
        Saves.tutorial = stage;
        Saves.currentPlayer = character;
        ToMenus();
        GameObject kept = GameObject.Find("TutorialController");
        Click("PlayButton_Upgrade");
        EngineHost.Run(0.8f);
        Assert.Same(kept, GameObject.Find("TutorialController"));
        // Exactly the expected group must exist: for stage 2 only Tutorial_2 is found, and the
        // other two must be absent.
        foreach (string name in new[] { "Tutorial_1", "Tutorial_2", "Tutorial_3" }) Assert.Equal(name == group, GameObject.Find(name) != null);
    }

    [Fact]
    public void StageOneJumpsDoubleJumpsAndExplainsFlyingThenMovesOn()
    {
        StartRun(1, 0);
        EngineHost.KeyDown(KeyCode.Space);
        EngineHost.Run(0.1f);
        Assert.True(Player.moveDirection.y <= 0f, "the player's own input waits");
        EngineHost.KeyUp(KeyCode.Space);
        MoveTo(49f);
        RunUntil("TutorialJumpPopup");
        // The tutorial makes the jump itself, so the Jump animator flag is set when this popup
        // opens, and Double Jump is set at the next one.
        Assert.True(Player.anim.GetBool("Jump"));
        Continue();
        RunUntil("TutorialDoubleJumpPopup");
        Assert.True(Player.anim.GetBool("Double Jump"));
        Continue();
        MoveTo(57f);
        EngineHost.Run(0.1f);
        EngineHost.KeyDown(KeyCode.Space);
        EngineHost.Run(0.04f);
        // After both popups the player's own Space works again and gives a vertical speed of
        // exactly 12 within 0.04 s.
        Assert.Equal(12f, Player.moveDirection.y);
        MoveTo(69f);
        RunUntil("TutorialFlyPopup");
        // Stage two is already saved when the fly popup opens, before Continue is clicked.
        Assert.Equal(2, SavedGame.Read().tutorial);
        Continue();
    }

    [Theory]
    [InlineData(2, 1, "TutorialHoldingPopup")]
    [InlineData(3, 2, "TutorialSustainedDoubleJumpPopup")]
    public void LaterStagesExplainTheirJumpAndMoveOn(int stage, int character, string popup)
    {
        StartRun(stage, character);
        MoveTo(49f);
        RunUntil(popup);
        // Each stage saves the next one when its popup opens; for example, stage 3 saves 4.
        Assert.Equal(stage + 1, SavedGame.Read().tutorial);
        Continue();
    }

    [Fact]
    public void StageTwoGuidesTowardsBuyingCharacterOneAlsoAfterTheMenusReload()
    {
        Saves.tutorial = 2;
        // 1001 coins exceed the 1000 price the upgrade tests read for character 1. Once that
        // character is shown, the highlight moves from the right arrow to the buy button, and
        // after Back reloads the menus the arrow is yellow again.
        Saves.money = 1001;
        ToMenus();
        EngineHost.Frame();
        Assert.Equal(Color.yellow, Find<Image>("RightArrow").color);
        Click("RightArrow");
        EngineHost.Run(0.6f);
        Assert.Equal(Color.yellow, Find<Image>("BuyPlayerButton").color);
        Assert.Equal(Color.white, Find<Image>("RightArrow").color);
        Click("BackButton_Upgrade");
        EngineHost.Run(0.2f);
        Assert.Equal(Color.yellow, Find<Image>("RightArrow").color);
    }
}

public class TutorialPanelTests : GameTest
{
    public TutorialPanelTests()
    {
        Saves.tutorial = 4;
        ToRun();
    }

    static GameObject Panel(string name) { return GameObject.Find(name).transform.GetChild(0).gameObject; }

    static void Enter(string trigger)
    {
        // The player is placed 0.6 units left of the trigger, and one frame runs before the panel
        // is checked.
        Player.transform.position = GameObject.Find(trigger).transform.position + new Vector3(-0.6f, 0f, 0f);
        EngineHost.Frame();
    }

    [Fact]
    public void TheJumpPanelFreezesThePlayerAndTheChaserUntilTheJump()
    {
        // Panels start at x 210, and after the hold panel finishes and the run restarts they are
        // expected at 220.
        Assert.Equal(210f, GameObject.Find("TutorialPanels").transform.position.x);
        Enter("JumpTutorialTrigger");
        Assert.True(Panel("JumpTutorialPanel").activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezePositionY, Player.GetComponent<Rigidbody>().constraints);
        Assert.Equal(RigidbodyConstraints.FreezePositionY, Find<Rigidbody>("PlayerChaser").constraints);
        // While the panel is up, the player and the chaser are locked vertically and the animator
        // is in Playback; the jump button restores None and Offline.
        Assert.Equal(AnimatorRecorderMode.Playback, Player.anim.recorderMode);
        EngineHost.Press("JumpButton_InGameInterface");
        EngineHost.Frame();
        Assert.False(Panel("JumpTutorialPanel").activeSelf);
        Assert.Equal(RigidbodyConstraints.None, Player.GetComponent<Rigidbody>().constraints);
        Assert.Equal(AnimatorRecorderMode.Offline, Player.anim.recorderMode);
    }

    [Fact]
    public void TheDoubleJumpPanelClosesOnATouch()
    {
        Enter("DJumpTutorialTrigger");
        Assert.True(Panel("DJumpTutorialPanel").activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX, Player.GetComponent<Rigidbody>().constraints);
        EngineHost.Touch(0f);
        EngineHost.Frame();
        Assert.False(Panel("DJumpTutorialPanel").activeSelf);
        Assert.Equal(RigidbodyConstraints.None, Find<Rigidbody>("PlayerChaser").constraints);
    }

    [Fact]
    public void TheHoldPanelStopsTimeUntilTheSpecialInputAfterFourTenthsOfASecond()
    {
        Enter("HoldTutorialTrigger");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Panel("HoldTutorialPanel").activeSelf);
        EngineHost.Press("SpecialButton_InGameInterface");
        EngineHost.Frame();
        // One frame after the special button is not enough, and 0.4 s more closes the panel and
        // brings time back to 1.
        Assert.True(Panel("HoldTutorialPanel").activeSelf);
        EngineHost.Run(0.4f);
        Assert.False(Panel("HoldTutorialPanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // Finishing the hold panel writes tutorial 1 to PlayerPrefs, and after a restart no
        // Tutorial object is found.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Click("PauseButton_InGame");
        Click("RestartButton_PausePopup");
        EngineHost.Run(0.1f);
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal(220f, GameObject.Find("TutorialPanels").transform.position.x);
    }
}
