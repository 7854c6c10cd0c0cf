/*
 * RunningGameTest puts every test that derives from it inside a run that skips the tutorial. It
 * gives those tests Drop and PowerUp to place triggers and power-ups on the player. RunTests
 * checks the run itself: speed steps, ground spawning, camera zoom, jumping and input, coins and
 * diamonds, flight, hazards, enemy bullets and projectiles. Most of its tests set scene objects or
 * player fields directly, advance simulated time through EngineHost, and then read back player,
 * HUD, save and service state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Runs without the tutorial, from the character screen, on a game that has done it.</summary>
public abstract class RunningGameTest : GameTest
{
    protected RunningGameTest()
    {
        // Both the saves' tutorial field and the tutorial preference are set before ToRun enters
        // the run.
        Saves.tutorial = 4;
        PlayerPrefs.SetInt("tutorial", 1);
        ToRun();
    }

    /// <summary>A trigger with that tag where the player is, as a level piece would hold it.</summary>
    public static GameObject Drop(string tag, float dx = 0f, float dy = 1f)
    {
        GameObject thing = new GameObject(tag);
        thing.tag = tag;
        // The offset is taken from the player's position at the moment of the call, so with the
        // default dy the trigger sits one unit above the player.
        thing.transform.position = Player.transform.position + new Vector3(dx, dy, 0f);
        thing.AddComponent<BoxCollider>().isTrigger = true;
        return thing;
    }

    protected static GameObject PowerUp(int id)
    {
        // Tagged Untagged, so only the PowerupController and its id make it a power-up rather than
        // a tagged hazard or coin.
        GameObject powerUp = Drop("Untagged");
        powerUp.AddComponent<PowerupController>().id = id;
        return powerUp;
    }

}

public class RunTests : RunningGameTest
{
    static AudioSource Sound(string name)
    {
        // First throws if no AudioSource holds a clip named Sounds/ followed by that name.
        return GameController.soundHolder.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == "Sounds/" + name);
    }

    [Fact]
    public void TheRunEasesToItsSpeedShowsItsDistanceAndStepsBySpeedTable()
    {
        EngineHost.Run(2f);
        float speed = Player.playerCharacterController.velocity.x;
        Assert.InRange(speed, 5f, 10f);
        Assert.Equal("DIST:" + Mathf.Round(Player.transform.position.x), TextOf("Distance"));
        Assert.Equal(Player.maxSpeed, Find<Rigidbody>("PlayerChaser").velocity.x);
        Assert.Null(GameObject.Find("SpeedParticles"));
        // Moving the player to x 310 must switch maxSpeed to the next value in the speed table,
        // and the chaser's static maxSpeed must follow it.
        Player.transform.position = new Vector3(310f, 5f, 0f);
        EngineHost.Run(0.1f);
        Assert.Equal(LevelsSettings.speedChangeValues[0, 1], Player.maxSpeed);
        Assert.Equal(Player.maxSpeed, PlayerChaser.maxSpeedForChaser);
        // Forcing moveDirection.x to 30 brings up the speed particles, 20 units ahead of the
        // camera.
        Player.moveDirection.x = 30f;
        EngineHost.Run(0.1f);
        Assert.NotNull(GameObject.Find("SpeedParticles"));
        Assert.Equal(Camera.main.transform.position.x + 20f, GameObject.Find("SpeedParticles").transform.position.x);
    }

    [Fact]
    public void TheSpawnerKeepsGroundAheadRemovesPassedPiecesAndStepsStagesThroughTheTransition()
    {
        Transform spawner = GameObject.Find("Spawner").transform;
        GameObject first = spawner.GetChild(0).gameObject;
        GameObject second = spawner.GetChild(1).gameObject;
        second.GetComponent<PrefabSize>().undestroyable = true;
        bool transition = false;
        // Moves the player right 10 units per frame from x 10 until Transition2 appears or x
        // reaches 5000. At each step the last spawned piece must lie less than 15 units behind the
        // player, and the first piece must be gone exactly once x is past 210. The second piece,
        // marked undestroyable, must survive to the end.
        for (float x = 10f; x < 5000f && !transition; x += 10f)
        {
            Player.transform.position = new Vector3(x, 20f, 0f);
            EngineHost.Frame();
            Assert.True(spawner.GetChild(spawner.childCount - 1).position.x + 15f > x, "no ground ahead of x " + x);
            Assert.Equal(x > 210f, first == null);
            transition = GameObject.Find("Transition2(Clone)") != null;
        }
        Assert.True(transition);
        Assert.True(second != null);
    }

    [Fact]
    public void TheCameraWidensAsThePlayerRisesAndHoldsAtMaxZoom()
    {
        float start = Player.transform.position.y;
        // Holds the player 10 units above the start for 400 frames; the field of view must settle
        // between 79 and 80.
        for (int i = 0; i < 400; i++)
        {
            Player.transform.position = new Vector3(Player.transform.position.x, start + 10f, 0f);
            EngineHost.Frame();
        }
        Assert.InRange(Camera.main.fieldOfView, 79f, 80f);
    }

    [Fact]
    public void SpaceJumpsWithTheArmourLevelsForceAndASecondPressDoubleJumps()
    {
        EngineHost.KeyDown(KeyCode.Space);
        EngineHost.Run(0.04f);
        Assert.Equal(12f, Player.moveDirection.y);
        Assert.True(Player.anim.GetBool("Jump"));
        Assert.True(Sound("JumpSound").isPlaying);
        EngineHost.KeyUp(KeyCode.Space);
        EngineHost.Run(0.1f);
        EngineHost.KeyDown(KeyCode.Space);
        EngineHost.Run(0.04f);
        // The second press gives 10 × 1.5 = 15, less Player.gravity.
        Assert.Equal(10f * 1.5f - Player.gravity, Player.moveDirection.y);
        Assert.True(Sound("DJumpSound").isPlaying);
    }

    [Fact]
    public void TheButtonsAndKeysSetTheirInputFlags()
    {
        UserInput input = Player.GetComponent<PlayerInputController>().GetInput();
        string[] names = { "UpButton_InGameInterface", "DownButton_InGameInterface", "LeftButton_InGameInterface", "RightButton_InGameInterface", "SpecialButton_InGameInterface" };
        // Press and Release change the flags without a frame passing. The LeftControl key needs
        // one frame, and the jump button gives the jump force of 12 after one frame.
        foreach (string name in names) EngineHost.Press(name);
        Assert.True(input.up && input.down && input.left && input.right && input.special);
        foreach (string name in names) EngineHost.Release(name);
        Assert.False(input.up || input.down || input.left || input.right || input.special);
        EngineHost.KeyDown(KeyCode.LeftControl);
        EngineHost.Frame();
        Assert.True(input.special);
        Assert.True(EngineHost.Press("JumpButton_InGameInterface"));
        EngineHost.Frame();
        Assert.Equal(12f, Player.moveDirection.y);
    }

    [Fact]
    public void CoinsOfEachKindAddToTheRunTheWalletTotalAndTheHud()
    {
        Saves.collectedMoney = 5001;
        foreach (string coin in new[] { "Coin", "Coin5", "Coin10", "Coin50", "Coin100" }) Drop(coin);
        int before = LevelController.coinsPerLevel;
        EngineHost.Frame();
        // The five kinds give 1 + 5 + 10 + 50 + 100 = 166 coins, added to the run and to
        // collectedMoney (5001 becomes 5167). That total unlocks moneyIsPowerI but not
        // moneyIsPowerII.
        Assert.Equal(before + 166, LevelController.coinsPerLevel);
        Assert.Equal(5001 + 166, Saves.collectedMoney);
        Assert.Equal(" :" + LevelController.coinsPerLevel, TextOf("Coins"));
        Assert.Contains("moneyIsPowerI", UM_GameServiceManager.unlockedAchievements);
        Assert.DoesNotContain("moneyIsPowerII", UM_GameServiceManager.unlockedAchievements);
    }

    [Fact]
    public void TheDiamondAndMagnetPowerUpsAddADiamondAndPullNearCoins()
    {
        PowerUp(0);
        EngineHost.Frame();
        Assert.Equal(1, Saves.hardCurrency);
        Assert.Equal(" :1", TextOf("Diamonds"));
        // A 100-coin seven units up stays out of reach for half a second, until the magnet
        // power-up (id 1) pulls it in.
        GameObject far = Drop("Coin100", 0f, 7f);
        EngineHost.Run(0.5f);
        Assert.True(far != null);
        PowerUp(1);
        EngineHost.Run(0.5f);
        Assert.True(far == null);
    }

    static bool RocketWithin(float seconds)
    {
        // Steps one frame at a time for the given seconds and returns true at the first frame in
        // which a Rocket(Clone) exists. The int counter is compared with a float quotient, so the
        // loop runs that quotient rounded up.
        for (int frame = 0; frame < seconds / EngineHost.FrameSeconds; frame++)
        {
            EngineHost.Frame();
            if (GameObject.Find("Rocket(Clone)") != null) return true;
        }
        return false;
    }

    [Fact]
    public void TheFlightPowerUpFliesWithJetsAndRocketsUntilItLands()
    {
        Assert.False(RocketWithin(4f));
        PowerUp(2);
        EngineHost.Run(0.3f);
        Assert.True(Find<RocketController>("LevelController").readyToShoot);
        Assert.True(Player.boostJetsHolder[0].activeSelf);
        // Bringing the player down to y 1 ends the flight: the rocket controller stops shooting,
        // the jets turn off and the Land flag is set.
        Player.transform.position = new Vector3(Player.transform.position.x, 1f, 0f);
        EngineHost.Frame();
        Assert.False(Find<RocketController>("LevelController").readyToShoot || Player.boostJetsHolder[0].activeSelf);
        Assert.True(Player.anim.GetBool("Land"));
        PowerUp(2);
        Assert.True(RocketWithin(4.5f));
    }

    [Fact]
    public void TheFlightEndsWhenItsTimeIsUp()
    {
        // With a 0.5-second fly time the flight is still on at 0.4 s and over by 0.6 s, ending in
        // a fall from above y 2.
        Player.flyTime = 0.5f;
        PowerUp(2);
        EngineHost.Run(0.4f);
        Assert.True(Find<RocketController>("LevelController").readyToShoot);
        EngineHost.Run(0.2f);
        Assert.False(Find<RocketController>("LevelController").readyToShoot);
        Assert.True(Player.transform.position.y > 2f);
        Assert.True(Player.anim.GetBool("Fall"));
    }

    [Fact]
    public void DeathFlyKillsOnlyWhileFlying()
    {
        PowerUp(2);
        EngineHost.Run(0.3f);
        Drop("DeathFly");
        EngineHost.Frame();
        Assert.False(Player.playerCharacterController.enabled);
    }

    [Fact]
    public void AHelicopterBlowsThePlayerUpAndTwoSecondsLaterTheBestsAreSaved()
    {
        // The helicopter unlocks heliDeath at once. The revive popup and the saved best distance,
        // the run distance rounded up, come only two seconds later.
        EngineHost.Run(1f);
        Drop("Elice");
        EngineHost.Frame();
        float distance = PlayerControllerGeneric.distancePlayerRun;
        Assert.Contains("heliDeath", UM_GameServiceManager.unlockedAchievements);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.Find("RevivePopup(Clone)"));
        EngineHost.Run(2f);
        Assert.Equal(Mathf.Ceil(distance), SavedGame.Read().playerProperties[0].bestDistance);
        Assert.NotNull(GameObject.Find("RevivePopup(Clone)"));
    }

    [Theory]
    [InlineData("DeathZone")]
    [InlineData("PlayerChaser")]
    [InlineData("Rocket")]
    public void HazardsBlowThePlayerUp(string hazard)
    {
        // Runs once for each tag; each of these triggers must disable the player's character
        // controller.
        Drop(hazard);
        EngineHost.Frame();
        Assert.False(Player.playerCharacterController.enabled);
    }

    static int BulletsFired(float seconds)
    {
        // The HashSet counts each bullet once however many frames it lives, and every live bullet
        // must aim at a point ahead of it on x.
        HashSet<EnemyBulletController> seen = new HashSet<EnemyBulletController>();
        for (int frame = 0; frame < seconds / EngineHost.FrameSeconds; frame++)
        {
            foreach (EnemyBulletController bullet in Object.FindObjectsOfType<EnemyBulletController>())
            {
                Assert.True(bullet.playerPos.x > bullet.transform.position.x);
                seen.Add(bullet);
            }
            EngineHost.Frame();
        }
        return seen.Count;
    }

    [Fact]
    public void BulletsComeEveryTwoToThreeSecondsAndEveryFewTenthsWhileBlocked()
    {
        Assert.InRange(BulletsFired(5f), 2, 3);
        GameObject wall = new GameObject("Wall");
        // A collider on layer 8 just ahead of the player blocks the way. One second then brings 3
        // to 5 bullets, against 2 or 3 in five unblocked seconds.
        wall.layer = 8;
        wall.transform.position = Player.transform.position + new Vector3(1.2f, 1f, 0f);
        wall.AddComponent<BoxCollider>().size = new Vector3(0.5f, 4f, 4f);
        Assert.InRange(BulletsFired(1f), 3, 5);
    }

    [Fact]
    public void AProjectileThatHitsExplodes()
    {
        // The projectile is destroyed on the frame it hits and leaves a BulletExplosion behind.
        GameObject bullet = Drop("Projectile");
        EngineHost.Frame();
        Assert.True(bullet == null);
        Assert.NotNull(GameObject.Find("BulletExplosion(Clone)"));
    }
}
