/*
 * Each builder runs when EngineHost loads its scene and lays out that scene's objects and screens,
 * which the scripts then bind to by name, tag or the fields set here. Title guards its controllers
 * with existence checks and adds the title screen. Menus builds the upgrade screen with five
 * character slots and its stats, skin, social and shop panels, then the level select screen. Game
 * builds the level and rocket controllers, chaser, camera, platform spawner, HUD and tutorial
 * triggers from the prefabs that MakePrefabs stored. Buttons made without an action reach the
 * scripts through ButtonTrigger by their names; those with one call a method of UpgradeController,
 * Purchaser or RatingScript directly.
 */
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;

/// <summary>
/// The three scenes, with the objects, names, tags and references that the scripts look up or bind.
/// Objects that a script keeps across scenes are built the first time their scene loads.
/// </summary>
public static partial class Host
{
    static void Title()
    {
        // GameController.current is checked instead of searching, so a return to Title keeps the
        // first controller rather than adding a second.
        if (GameController.current == null)
        {
            GameObject controller = Make("GameController");
            GameObject holder = Make("SoundHolder", controller.transform);
            // Both clips sit on one holder as two AudioSources, the menu clip first and the game
            // clip second.
            holder.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/mainMenu");
            holder.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/gameMusic");
            controller.AddComponent<GameController>();
        }
        // The ad controller is made only if none exists, so reloading Title does not stack them.
        if (Object.FindObjectOfType<AdmobControllerScript>() == null) Make("AdmobController").AddComponent<AdmobControllerScript>();
        TitleScreenController title = Screen<TitleScreenController>("TitleScreen");
        Label("Title", title.transform, "ENDLESS RUNNER");
        // None of these get an action, so each reaches TitleScreenController through its
        // ButtonTrigger and name.
        foreach (string name in new[] { "PlayButton_TitleScreen", "SettingsButton_TitleScreen", "BackButton_TitleScreen", "rateButton_TitleScreen", "likeButton_TitleScreen", "removeAds_TitleScreen" })
        {
            MakeButton(name, title.transform);
        }
    }

    static void Menus()
    {
        if (Object.FindObjectOfType<TutorialController>() == null) Make("TutorialController").AddComponent<TutorialController>();
        // The MainCamera tag lets Camera.main find it.
        GameObject camera = Make("MenuCamera", null, 0f, 1.5f, -6f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        UpgradeController upgrade = Screen<UpgradeController>("Upgrade");
        Transform screen = upgrade.transform;
        upgrade.cameraTransform = camera.transform;
        upgrade.cameraPoints = new Transform[5];
        upgrade.playerProperties = new UpgradeController.PlayerProperties[5];
        for (int i = 0; i < 5; i++)
        {
            // Slot i puts its character at x 6i and its camera point at the same x, 1.5 up and 6
            // back, the offset the menu camera starts with for slot 0; slot 2 has the character at
            // 12, 0, 0 and the point at 12, 1.5, -6.
            upgrade.cameraPoints[i] = Make("CameraPoint" + i, null, i * 6f, 1.5f, -6f).transform;
            GameObject model = Make("Character" + i, null, i * 6f, 0f, 0f);
            model.AddComponent<PlayerMenuRotation>();
            upgrade.playerProperties[i] = new UpgradeController.PlayerProperties
            {
                trans = model.transform, animator = model.AddComponent<Animator>(), material = model.AddComponent<MeshRenderer>()
            };
        }
        upgrade.totalCoinsText = Label("Coins", screen);
        upgrade.totalDiamondsText = Label("Diamonds", screen);
        upgrade.leftArrowButton = MakeButton("LeftArrow", screen);
        upgrade.rightArrowButton = MakeButton("RightArrow", screen);
        MakeButton("PlayButton_Upgrade", screen);
        MakeButton("BackButton_Upgrade", screen);
        // ShopButton is wired straight to UpgradeController.ShopButton; a listener for
        // Purchaser.UpdatePriceText is added further down, so one click runs both, in that order.
        upgrade.shopButton = MakeButton("ShopButton", screen, upgrade.ShopButton);
        MakeButton("SocialButton", screen, upgrade.SocialButton);
        upgrade.backButton = MakeButton("BackButton", screen, upgrade.BackButton);

        upgrade.leftPanel = Make("LeftPanel", screen, -6f, 0f);
        Transform left = upgrade.leftPanel.transform;
        upgrade.infos = new UpgradeController.Infos
        {
            armorName = Label("ArmorName", left), armorLevel = Label("ArmorLevel", left), bestDistance = Label("BestDistance", left),
            bestScore = Label("BestScore", left), upgradePrice = Label("UpgradePrice", left)
        };
        upgrade.jumpIndicator = Indicator("JumpBar", left);
        upgrade.doubleJumpIndicator = Indicator("DoubleJumpBar", left);
        upgrade.speedIndicator = Indicator("SpeedBar", left);
        upgrade.boostIndicator = Indicator("BoostBar", left);
        upgrade.buyUpgradeButton = MakeButton("BuyUpgradeButton", left);
        upgrade.buyCharacterButton = MakeButton("BuyPlayerButton", screen);
        upgrade.lockPlayer = Make("Lock", screen);
        upgrade.playerPrice = Label("PlayerPrice", upgrade.lockPlayer.transform);
        upgrade.skinHolder = Make("SkinHolder", screen).transform;
        upgrade.skinPrefab = skinButton;
        // An empty action keeps ButtonTrigger off this button, so from here a click on it does
        // nothing.
        upgrade.buySkinButton = MakeButton("BuySkinButton", screen, () => { });
        upgrade.skinPriceText = Label("SkinPrice", screen);

        upgrade.leftSocialPanel = Make("SocialPanel", screen);
        Transform social = upgrade.leftSocialPanel.transform;
        // These two fields are private, so Serialized sets them by reflection; the strings must
        // match the field names exactly.
        Serialized(upgrade, "googlePlayImage", Picture("PlayerPhoto", social));
        Serialized(upgrade, "playerNameText", Label("PlayerName", social));
        MakeButton("SignInButton", social, upgrade.SignInButton);
        MakeButton("SignOutButton", social, upgrade.SignOutButton);
        MakeButton("AchievementsButton", social, upgrade.AchievementsButton);
        MakeButton("LeaderboardButton", social, upgrade.LeaderboardButton);
        MakeButton("LikeButton", social, upgrade.LikeButton);
        MakeButton("RateButton", social, upgrade.RateButton);
        RatingScript rating = Make("RatingPanel", social).AddComponent<RatingScript>();
        rating.UpgradeController = upgrade;
        MakeButton("RateUsButton", rating.transform, rating.RateUs);

        Purchaser purchaser = Make("iAP").AddComponent<Purchaser>();
        upgrade.shopPanel = Make("ShopPanel", screen, 0f, -2f);
        Transform shop = upgrade.shopPanel.transform;
        // The upgrade screen and the purchaser hold the same two Text objects, so a price written
        // by either shows for both.
        upgrade.price1Text = purchaser.Price1Text = Label("Price1", shop);
        upgrade.price2Text = purchaser.Price2Text = Label("Price2", shop);
        // This is the Button that MakeButton built for ShopButton above, which already has the
        // upgrade screen's listener.
        upgrade.shopButton.GetComponent<Button>().onClick.AddListener(purchaser.UpdatePriceText);
        MakeButton("ShopBuyCoins1", shop, upgrade.ShopBuyCoins1);
        MakeButton("ShopBuyCoins2", shop, upgrade.ShopBuyCoins2);
        MakeButton("ShopBuyCoins3", shop, upgrade.ShopBuyCoins3);
        MakeButton("ShopBuyDiamond1Button", shop, upgrade.ShopBuyDiamond1Button);
        MakeButton("ShopBuyDiamond2Button", shop, upgrade.ShopBuyDiamond2Button);
        MakeButton("RestoreButton", shop, purchaser.RestorePurchases);

        LevelSelectController select = Screen<LevelSelectController>("LevelSelect");
        select.levelsHolder = Make("LevelsHolder", select.transform);
        for (int i = 1; i <= 3; i++)
        {
            // Cards are 292 apart on x from 0, so Stage3 sits at 584; they get an Image and a
            // Button but no ButtonTrigger or listener.
            GameObject card = Make("Stage" + i, select.levelsHolder.transform, (i - 1) * 292f, 0f);
            card.AddComponent<Image>();
            card.AddComponent<Button>();
        }
        select.unlockLevelHolder = Make("UnlockLevelHolder", select.transform);
        // The back and level buttons go through ButtonTrigger by name.
        MakeButton("BackButton_Select", select.transform);
        MakeButton("Level01", select.transform);
        MakeButton("Level02", select.transform);
        MakeButton("Level03", select.transform);
        select.highScoreXPText = Label("HighScoreXP", select.transform);
        select.highScoreDistanceText = Label("HighScoreDistance", select.transform);
        select.levelDescriptionText = Label("LevelDescription", select.transform);
        select.totalXP = Label("TotalXP", select.transform);

        Make("instantiateComponents").AddComponent<instantiateComponents>();
    }

    static UpgradeController.StatsIndicator Indicator(string name, Transform parent)
    {
        GameObject bar = Make(name, parent);
        // Each bar keeps its object plus two images, Value and NextValue, created under it.
        return new UpgradeController.StatsIndicator
        {
            indicatorObject = bar, indicatorImage = Picture("Value", bar.transform), indicatorNextImage = Picture("NextValue", bar.transform)
        };
    }

    static void Game()
    {
        GameObject level = Make("LevelController");
        // LevelController gets the five player prefabs in the order MakePrefabs built them.
        level.AddComponent<LevelController>().playerPrefabs = players;
        RocketController rockets = level.AddComponent<RocketController>();
        rockets.rocketPrefab = rocket;
        rockets.rocketSpeed = 25f;
        rockets.timeBetweenLaunches = new Vector2(2f, 4f);

        BoxCollider chaser = Box("PlayerChaser", null, 0f, 1.5f, 2f, 2f, "PlayerChaser");
        chaser.gameObject.AddComponent<Rigidbody>();
        // The chaser is a trigger box tagged PlayerChaser with its own Rigidbody and
        // distanceForPlayer 30.
        chaser.gameObject.AddComponent<PlayerChaser>().distanceForPlayer = 30;

        GameObject camera = Make("Main Camera", null, 0f, 5f, -25f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().fieldOfView = 50f;
        camera.AddComponent<CameraPerspectiveZom>().timeBeforeZoomIn = 60f;
        camera.AddComponent<EZCameraShake.CameraShaker>();
        GameObject particles = Make("SpeedParticles", null, 20f, 5f);
        particles.tag = "SpeedParticles";
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<SpeedParticlesController>();

        SpawnPlatforms spawner = Make("Spawner").AddComponent<SpawnPlatforms>();
        // Both starting slots use stage 1's Street piece.
        spawner.first = stagePieces[0][0].transform;
        spawner.second = stagePieces[0][0].transform;
        // A piece goes only once the player is 200 past it, and only then comes a new one: eight pieces
        // (each 30 long, gaps up to 5) reach 44 or more beyond that point, so there is always ground ahead.
        spawner.activePartsNumber = 8;
        spawner.levelManager = new SpawnPlatforms.LevelManager[3];
        for (int i = 0; i < 3; i++)
        {
            // Stage i gets its piece list as transforms and Transition i+1 as tranzitie, so
            // stagePieces and transitions must each keep three entries.
            spawner.levelManager[i] = new SpawnPlatforms.LevelManager { levelPieces = System.Array.ConvertAll(stagePieces[i], p => p.transform), tranzitie = transitions[i].transform };
        }
        // The death zone is a trigger 2,000,000 wide centred at x 0 with its top at y -2, 2 below
        // the ground tops, so a fall off any piece reaches it.
        Box("DeathZone", null, 0f, -2.5f, 2000000f, 1f, "DeathZone");

        InGameController hud = Screen<InGameController>("InGame");
        hud.distanceRunText = Label("Distance", hud.transform);
        hud.coinsText = Label("Coins", hud.transform);
        hud.diamondsText = Label("Diamonds", hud.transform);
        hud.coinsMultiplicatorText = Label("Multiplier", hud.transform);
        MakeButton("PauseButton_InGame", hud.transform);
        // The jump button is the only ButtonTrigger flagged with jumpButton.
        MakeButton("JumpButton_InGameInterface", hud.transform).GetComponent<ButtonTrigger>().jumpButton = true;
        // specialButton takes the Button component, not the object, unlike the upgrade screen's
        // button fields.
        hud.specialButton = MakeButton("SpecialButton_InGameInterface", hud.transform).GetComponent<Button>();
        foreach (string name in new[] { "UpButton_InGameInterface", "DownButton_InGameInterface", "LeftButton_InGameInterface", "RightButton_InGameInterface" })
        {
            MakeButton(name, hud.transform);
        }
        TutorialPanel("JumpTutorialPanel", hud.transform, "Jump!");
        TutorialPanel("DJumpTutorialPanel", hud.transform, "Jump again in the air!");
        TutorialPanel("HoldTutorialPanel", hud.transform, "Press SPECIAL to go on");
        GameObject alert = Make("SpeedAlert", hud.transform, 0f, -150f);
        Label("Text", alert.transform, "SPEED UP!");
        // The alert sits 150 below the HUD's origin and gets alertTime 2.
        alert.AddComponent<speedAlertController>().alertTime = 2f;

        // Stage 1 takes the player's input until ActivateInputPlayer1, so it all lies before the first gap (x 75).
        Transform stage1 = Make("Tutorial_1").transform;
        Box("JumpTutorial_1", stage1, 50f, 5f, 1f, 10f, "Tutorial");
        Box("DoubleJumpTutorial_1", stage1, 53f, 5f, 1f, 10f, "Tutorial");
        Box("ActivateInputPlayer1", stage1, 58f, 5f, 1f, 10f, "ActivateInputPlayer1");
        Box("FlyTutorial_1", stage1, 70f, 5f, 1f, 10f, "Tutorial");
        Transform stage2 = Make("Tutorial_2").transform;
        // Stages 2 and 3 give input back at x 20 and place their tutorial box at 50.
        Box("ActivateInput", stage2, 20f, 5f, 1f, 10f, "ActivateInput");
        Box("HoldingJump_2", stage2, 50f, 5f, 1f, 10f, "Tutorial");
        Transform stage3 = Make("Tutorial_3").transform;
        Box("ActivateInput", stage3, 20f, 5f, 1f, 10f, "ActivateInput");
        Box("SustJump_3", stage3, 50f, 5f, 1f, 10f, "Tutorial");
        // The panel triggers sit at local x 0, 12 and 24 under a parent at 220, so at 220, 232 and
        // 244 in the world; unlike the stage boxes they are untagged and carry their own scripts.
        GameObject panels = Make("TutorialPanels", null, 220f, 0f);
        panels.AddComponent<TutorialPanels>();
        Transform tutorial = Make("Tutorial", panels.transform).transform;
        Box("JumpTutorialTrigger", tutorial, 0f, 5f, 1f, 10f).gameObject.AddComponent<JumpTutorial>();
        Box("DJumpTutorialTrigger", tutorial, 12f, 5f, 1f, 10f).gameObject.AddComponent<DJumpTutorial>();
        Box("HoldTutorialTrigger", tutorial, 24f, 5f, 1f, 10f).gameObject.AddComponent<HoldTutorial>();
    }

    static void TutorialPanel(string name, Transform hud, string message)
    {
        GameObject panel = Make(name, hud);
        GameObject shown = Make("Panel", panel.transform);
        Label("Text", shown.transform, message);
        // The inner panel starts inactive, so Show skips its text until a script activates it; the
        // outer object stays active.
        shown.SetActive(false);
    }
}
