/*
 * Tests for smaller parts of a run and of the menus: the speed and rocket alerts, the landing
 * animation event, power-up spawning, random building textures, the jump boosts of characters one
 * and two, and touch turning. RunPartsTests starts inside a run. BoostTests starts on the title
 * screen and picks a character in the saves before entering a run, then checks which player
 * component that choice gives.
 */
using UnityEngine;
using Xunit;

public class RunPartsTests : RunningGameTest
{
    [Fact]
    public void TheSpeedAlertSlidesInWaitsSlidesOutAndTurnsOff()
    {
        // After one second the speed alert has slid to the centre of its parent, and 2.2 seconds
        // later it is turned off, so Find no longer sees it.
        EngineHost.Run(1f);
        Assert.Equal(Vector3.zero, GameObject.Find("SpeedAlert").transform.localPosition);
        EngineHost.Run(2.2f);
        Assert.Null(GameObject.Find("SpeedAlert"));
    }

    [Fact]
    public void ARocketsAlertStaysOnTheEdgeUntilTheRocketIsSeenAndBothGoAfterTenSeconds()
    {
        GameObject prefab = Find<RocketController>("LevelController").rocketPrefab;
        // A rocket far ahead of and above the player, given speed 1, out of view at first.
        GameObject far = Object.Instantiate(prefab, new Vector3(200f, 30f, 0f), Quaternion.identity);
        far.GetComponent<RocketMovement>().GetSpeed(1f);
        EngineHost.Run(0.1f);
        GameObject alert = GameObject.Find("RocketAlert(Clone)");
        Assert.Equal(Camera.main.pixelWidth, alert.transform.position.x);
        Assert.Equal(GameObject.Find("InGame").transform, alert.transform.parent);
        // A second rocket beside the player is in view, so it brings no second alert.
        Object.Instantiate(prefab, new Vector3(0f, 5f, 0f), Quaternion.identity);
        EngineHost.Run(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("RocketAlert"));
        EngineHost.Run(10f);
        // Unity's overloaded == reports destroyed objects as null, so both the far rocket and its
        // alert are gone ten seconds on.
        Assert.True(far == null && alert == null);
    }

    [Fact]
    public void TheLandingAnimationEventHoldsTheSpeedAtZero()
    {
        Player.transform.GetChild(1).gameObject.SendMessage("LandingEvent", 1);
        EngineHost.Frame();
        Assert.Equal(0f, Player.maxSpeed);
    }

    [Fact]
    public void APowerUpSpawnerGivesItsPowerUpItsIndexAsId()
    {
        GameObject[] powerUps = EngineHost.MakeAsset(() => new[] { new GameObject("P0"), new GameObject("P1"), new GameObject("P2") });
        foreach (GameObject p in powerUps) EngineHost.MakeAsset(() => p.AddComponent<PowerupController>());
        GameObject spawner = new GameObject("Spawner");
        spawner.AddComponent<PowerupSpawner>().powerUps = powerUps;
        EngineHost.Frame();
        PowerupController made = spawner.transform.GetChild(0).GetComponent<PowerupController>();
        // A clone's name carries the name of the prefab it came from, so P{id}(Clone) holds only
        // if id equals that prefab's index in the array.
        Assert.Equal("P" + made.id + "(Clone)", made.name);
    }

    [Fact]
    public void RandomTexturePicksOneOfItsTextures()
    {
        Texture[] textures = { new Texture2D(1, 1), new Texture2D(2, 2) };
        GameObject building = new GameObject("Building");
        building.AddComponent<MeshRenderer>();
        building.AddComponent<RandomTexture>().textures = textures;
        EngineHost.Frame();
        Assert.Contains(building.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"), textures);
    }
}

public class BoostTests : GameTest
{
    void RunWith(int character)
    {
        Saves.tutorial = 4;
        Saves.currentPlayer = character;
        ToRun();
    }

    [Fact]
    public void CharacterOneClimbsByItsJumpBoostUntilTheJumpIsReleased()
    {
        RunWith(1);
        Assert.IsType<Player2Controller>(Player);
        EngineHost.Press("JumpButton_InGameInterface");
        EngineHost.Frame();
        // Character one's held jump is 13 × 1.2 = 15.6. Releasing it divides the 1.2 back out, and
        // a later press brings no double jump.
        Assert.Equal(13f * 1.2f, Player.moveDirection.y, 3);
        float climb = Player.moveDirection.y;
        EngineHost.Release("JumpButton_InGameInterface");
        Assert.Equal(climb / 1.2f, Player.moveDirection.y, 3);
        EngineHost.Run(0.1f);
        EngineHost.Press("JumpButton_InGameInterface");
        EngineHost.Frame();
        Assert.False(Player.anim.GetBool("Double Jump"));
    }

    [Fact]
    public void CharacterTwoClimbsByItsDoubleJumpBoostUntilTheJumpIsReleased()
    {
        RunWith(2);
        Assert.IsType<Player3Controller>(Player);
        EngineHost.Press("JumpButton_InGameInterface");
        EngineHost.Frame();
        Assert.Equal(11f, Player.moveDirection.y);
        EngineHost.Release("JumpButton_InGameInterface");
        EngineHost.Frame();
        EngineHost.Press("JumpButton_InGameInterface");
        EngineHost.Frame();
        // Character two jumps 11, then the held double jump gives 11 × 1.5 × 1.1 − 1 = 17.15.
        // Releasing it divides the 1.1 back out.
        Assert.Equal(11f * 1.5f * 1.1f - 1f, Player.moveDirection.y, 3);
        float climb = Player.moveDirection.y;
        EngineHost.Release("JumpButton_InGameInterface");
        Assert.Equal(climb / 1.1f, Player.moveDirection.y, 3);
    }

    [Fact]
    public void InputWaitsForTheHudToLoad()
    {
        Saves.tutorial = 4;
        ToMenus();
        Click("PlayButton_Upgrade");
        // Space is pressed before any time passes after Play, while the HUD has not loaded, and it
        // must not lift the player.
        EngineHost.KeyDown(KeyCode.Space);
        EngineHost.Run(0.1f);
        Assert.True(Player.moveDirection.y <= 0f);
    }

    [Fact]
    public void TouchDragTurnsTheMenuCharacter()
    {
        ToMenus();
        // A 30-unit touch drag on the menus turns Character0 to 30 degrees of yaw.
        EngineHost.Touch(30f);
        EngineHost.Frame();
        Assert.Equal(30f, GameObject.Find("Character0").transform.eulerAngles.y, 2);
    }
}
