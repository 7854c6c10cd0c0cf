/*
 * Builds, inside one EngineHost.MakeAsset call, every object that scripts clone or that the scene
 * builders hand out, keeping the shared ones in static fields. Popups and the loading screen are
 * registered as resources under the "Popups/" and "Interfaces/" paths that AssetsController loads
 * from. The five players differ only in controller type and share one set of explosion and bullet
 * prefabs. Level pieces come from Piece, which lays a 30-wide solid ground on GroundLayer and a
 * respawn point, then runs the content actions that Coins and inline lambdas supply; stagePieces
 * lists the pieces per stage and transitions holds one piece per stage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs, made as assets: popups and the loading screen for Resources, the five players,
/// rockets, bullets, explosions, power-ups, the skin button and the level pieces. Art is blank.
/// </summary>
public static partial class Host
{
    /// <summary>
    /// Pieces put their ground on this layer and players test against 1 &lt;&lt; 8, that is 256, so
    /// the two must stay in step.
    /// </summary>
    const int GroundLayer = 8;

    static GameObject[] players;
    static GameObject[][] stagePieces;
    static GameObject[] transitions;
    static GameObject rocket, skinButton;

    static void MakePrefabs()
    {
        EngineHost.MakeAsset(() =>
        {
            MakePopups();
            GameObject explosion = Make("Explosion");
            explosion.AddComponent<ParticleSystem>();
            GameObject bulletExplosion = Make("BulletExplosion");
            bulletExplosion.AddComponent<ParticleSystem>();
            // Box makes every collider 4 deep, so the bullet's size is reset to a 0.5 cube here.
            BoxCollider bullet = Box("EnemyBullet", null, 0f, 0f, 0.5f, 0.5f, "Projectile");
            bullet.size = new Vector3(0.5f, 0.5f, 0.5f);
            bullet.gameObject.AddComponent<EnemyBulletController>();
            GameObject alert = Make("RocketAlert");
            alert.tag = "RocketAlert";
            alert.AddComponent<Image>();
            rocket = Box("Rocket", null, 0f, 0f, 2f, 1f, "Rocket").gameObject;
            Make("Mesh", rocket.transform).AddComponent<MeshRenderer>();
            rocket.AddComponent<RocketMovement>().rocketAlertPrefab = alert;
            // Player index i gets controllers[i]: indexes 0, 3 and 4 use the generic controller, 1
            // and 2 their own.
            Type[] controllers = { typeof(PlayerControllerGeneric), typeof(Player2Controller), typeof(Player3Controller), typeof(PlayerControllerGeneric), typeof(PlayerControllerGeneric) };
            players = new GameObject[controllers.Length];
            // The same explosion, bullet and bullet explosion prefabs go to every player.
            for (int i = 0; i < controllers.Length; i++) players[i] = MakePlayer(i, controllers[i], explosion, bullet.gameObject, bulletExplosion);
            // Built by hand rather than with MakeButton, so the skin button has neither a
            // ButtonTrigger nor a listener; Menus hands it to the upgrade screen as skinPrefab.
            skinButton = Make("SkinButton");
            skinButton.AddComponent<Image>();
            skinButton.AddComponent<Button>();
            skinButton.AddComponent<SkinProperties>();
            MakePieces();
            return 0;
        });
    }

    static void MakePopups()
    {
        Popup<ExitPopupController>("ExitPopup", "Quit the game?", "YesButton_ExitPopup", "NoButton_ExitPopup");
        Popup<SettingsPopupController>("SettingsPopup", "Settings", "CloseButton_SettingsPopup");
        Popup<PausePopupController>("PausePopup", "Paused", "ResumeButton_PausePopup", "RestartButton_PausePopup", "MenuButton_PausePopup");
        // The revive popup's slider runs from 0 to 3, and its two texts start as empty labels.
        RevivePopupController revive = Popup<RevivePopupController>("RevivePopup", "Revive?", "YesButton_RevivePopup", "NoButton_RevivePopup");
        revive.timeSlider = Make("TimeSlider", revive.transform).AddComponent<Slider>();
        revive.timeSlider.maxValue = 3f;
        revive.totalDiamondsText = Label("TotalDiamonds", revive.transform);
        revive.revivePriceText = Label("RevivePrice", revive.transform);
        GameOverPopupController over = Popup<GameOverPopupController>("GameOverPopup", "Game over", "RestartButton_GameOverPopup", "MenuButton_GameOverPopup",
            "LeaderBoard_GameOverPopup", "Achievement_GameOverPopup");
        over.coinsText = Label("Coins", over.transform);
        over.totalCoinsText = Label("TotalCoins", over.transform);
        over.distanceText = Label("Distance", over.transform);
        over.tipsText = Label("Tip", over.transform);
        over.starForXP = Make("StarForXP", over.transform);
        over.starForDistance = Make("StarForDistance", over.transform);
        // The five tutorial popups share the continue button's name; they are told apart by the
        // popup they sit in.
        Popup<TutorialPopup>("TutorialJumpPopup", "Tap JUMP to jump over the gaps", "ContinueButton_TutorialPopup");
        Popup<TutorialPopup>("TutorialDoubleJumpPopup", "Tap JUMP again in the air to double jump", "ContinueButton_TutorialPopup");
        Popup<TutorialPopup>("TutorialFlyPopup", "Pick up the jetpack to fly; hold JUMP to climb", "ContinueButton_TutorialPopup");
        Popup<TutorialPopup>("TutorialHoldingPopup", "Hold JUMP to jump higher", "ContinueButton_TutorialPopup");
        Popup<TutorialPopup>("TutorialSustainedDoubleJumpPopup", "Hold JUMP on the double jump to fly further", "ContinueButton_TutorialPopup");
        // Unlike the popups, the loading screen gets no CanvasGroup and no buttons; it is
        // registered under the path AssetsController instantiates for autotransition.
        LoadingInterface loading = Make("LoadingInterface").AddComponent<LoadingInterface>();
        loading.tipsText = Label("Tip", loading.transform);
        EngineHost.RegisterResource("Interfaces/LoadingInterface", loading.gameObject);
    }

    static T Popup<T>(string name, string title, params string[] buttons) where T : Component
    {
        // popup is true, so this CanvasGroup ignores parent groups.
        T popup = Screen<T>(name, null, true);
        Label("Title", popup.transform, title);
        foreach (string button in buttons) MakeButton(button, popup.transform);
        // The path is "Popups/" plus the name, which is what AssetsController.LoadPopup builds
        // from a PopupNames value, so each name must match its enum member.
        EngineHost.RegisterResource("Popups/" + name, popup.gameObject);
        return popup;
    }

    static GameObject MakePlayer(int index, Type controllerType, GameObject explosion, GameObject bullet, GameObject bulletExplosion)
    {
        GameObject player = Make("Player" + index);
        player.tag = "Player";
        // Layer 9 is not in whatIsGround, so the player's own collider is never taken for ground.
        player.layer = 9;
        CharacterController body = player.AddComponent<CharacterController>();
        body.center = new Vector3(0f, 1f, 0f);
        // The Rigidbody is kinematic, so physics forces do not move the player.
        player.AddComponent<Rigidbody>().isKinematic = true;
        GameObject jets = Make("Jets", player.transform);
        GameObject model = Make("Model", player.transform);
        Animator animator = model.AddComponent<Animator>();
        model.AddComponent<AnimListener>();
        Renderer gear = Make("Gear", model.transform).AddComponent<MeshRenderer>();
        Make("Body", model.transform).AddComponent<SkinnedMeshRenderer>();
        // The cast needs every type in the controllers list to derive from
        // PlayerControllerGeneric; otherwise it throws InvalidCastException.
        PlayerControllerGeneric controller = (PlayerControllerGeneric)player.AddComponent(controllerType);
        // Check points are local to the player: ground check 0.1 above the feet, block check 0.5
        // ahead at height 1, foot check 0.5 ahead at height 0.2.
        controller.groundCheckPosition = Make("GroundCheck", player.transform, 0f, 0.1f).transform;
        controller.blockCheckPosition = Make("BlockCheck", player.transform, 0.5f, 1f).transform;
        controller.footCheckPosition = Make("FootCheck", player.transform, 0.5f, 0.2f).transform;
        GameObject boostJets = Make("BoostJets", player.transform);
        controller.jetsHolder = new[] { Make("JetLeft", jets.transform), Make("JetRight", jets.transform) };
        controller.boostJetsHolder = new[] { Make("BoostJetLeft", boostJets.transform), Make("BoostJetRight", boostJets.transform) };
        controller.anim = animator;
        controller.playerCharacterController = body;
        // playerMaterial is the Gear renderer under the model, not the SkinnedMeshRenderer on
        // Body.
        controller.playerMaterial = gear;
        controller.whatIsGround = 1 << GroundLayer;
        controller.explodeParticle = explosion;
        controller.enemyBulletPrefab = bullet;
        controller.enemyBulletExplosionPrefab = bulletExplosion;
        controller.gravity = 1f;
        controller.flyUpPower = 1.5f;
        controller.magnetTime = 8f;
        controller.flyTime = 6f;
        controller.maxHeightPowerup = 15f;
        controller.landingDistance = 4f;
        return player;
    }

    /// <summary>Pieces are 30 long with their pivot in the middle (PrefabSize.length is half of it), ground on top at y 0.</summary>
    static GameObject Piece(string name, params Action<Transform>[] contents)
    {
        GameObject piece = Make(name);
        // length is half the 30-unit width, measured from the pivot in the middle.
        piece.AddComponent<PrefabSize>().length = 15f;
        // The ground is a solid box from x -15 to 15, centred at y -0.5 and 1 high, so its top
        // sits at y 0; it is the only non-trigger box a piece gets.
        BoxCollider ground = Box("Ground", piece.transform, 0f, -0.5f, 30f, 1f, "Untagged", false);
        ground.gameObject.layer = GroundLayer;
        // The respawn point sits 1 above the ground, mid-piece.
        Box("Respawn", piece.transform, 0f, 1f, 0.1f, 0.1f, "Respawn");
        foreach (Action<Transform> add in contents) add(piece.transform);
        return piece;
    }

    /// <summary>
    /// Each x yields one trigger box, 0.8 square, named and tagged with the same string:
    /// Coins("Coin", 1f, -5f, 0f, 5f) puts three coins 5 apart at height 1.
    /// </summary>
    static Action<Transform> Coins(string tag, float y, params float[] xs)
    {
        return piece =>
        {
            foreach (float x in xs) Box(tag, piece, x, y, 0.8f, 0.8f, tag);
        };
    }

    static void MakePieces()
    {
        // Power-ups are untagged triggers with no parent; the Crossing spawner gets all three.
        GameObject[] powerUps =
        {
            Box("DiamondPowerUp", null, 0f, 0f, 1f, 1f).gameObject,
            Box("MagnetPowerUp", null, 0f, 0f, 1f, 1f).gameObject,
            Box("FlightPowerUp", null, 0f, 0f, 1f, 1f).gameObject
        };
        foreach (GameObject p in powerUps) p.AddComponent<PowerupController>();
        // The building textures are loaded once and shared by every Skyline building.
        Texture[] buildingTextures = { Resources.Load<Texture2D>("Textures/Building0"), Resources.Load<Texture2D>("Textures/Building1"), Resources.Load<Texture2D>("Textures/Building2") };
        GameObject plain = Piece("Street", Coins("Coin", 1f, -9f, -6f, -3f, 0f, 3f, 6f, 9f));
        // Crossing holds Coin5 at x -8 and -4, Coin10 at 4 and 8, and a power-up spawner 1.5 above
        // the middle.
        GameObject bonus = Piece("Crossing", Coins("Coin5", 1f, -8f, -4f), Coins("Coin10", 1f, 4f, 8f), piece =>
        {
            Make("PowerupSpawner", piece, 0f, 1.5f).AddComponent<PowerupSpawner>().powerUps = powerUps;
        });
        // Rooftop holds one Coin50 at height 3 and an Elice box at x 6, 4.5 high.
        GameObject heli = Piece("Rooftop", Coins("Coin50", 3f, 0f), piece => Box("Elice", piece, 6f, 4.5f, 3f, 1f, "Elice"));
        GameObject sky = Piece("Skyline", Coins("Coin100", 6f, 0f), piece =>
        {
            Box("DeathFly", piece, 8f, 7f, 2f, 2f, "DeathFly");
            // The building stands 6 back along z and 10 up, off the running line.
            GameObject building = Make("Building", piece, 0f, 10f, 6f);
            building.AddComponent<MeshRenderer>();
            building.AddComponent<RandomTexture>().textures = buildingTextures;
        });
        // Stage 1 uses all four pieces, stage 2 drops Street, stage 3 puts Rooftop first; the
        // stages share the same prefab objects.
        stagePieces = new[] { new[] { plain, bonus, heli, sky }, new[] { bonus, heli, sky }, new[] { heli, sky, plain } };
        transitions = new GameObject[3];
        // Transitions 1 to 3 each hold three coins at x -5, 0 and 5.
        for (int i = 0; i < 3; i++) transitions[i] = Piece("Transition" + (i + 1), Coins("Coin", 1f, -5f, 0f, 5f));
    }
}
