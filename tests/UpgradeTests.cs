/*
 * Checks the upgrade screen, where characters, upgrades and skins are browsed and bought. Each
 * test opens the menus first. Upgrade looks up the controller, and Arrow clicks an arrow and runs
 * 0.6 s so the camera tween ends. Purchases are checked both in Saves and in the saved game read
 * back with SavedGame.Read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UpgradeTests : GameTest
{
    public UpgradeTests()
    {
        ToMenus();
    }

    static UpgradeController Upgrade { get { return Find<UpgradeController>("Upgrade"); } }

    static void Arrow(string name)
    {
        Click(name);
        EngineHost.Run(0.6f);
    }

    [Fact]
    public void ArrowsBrowseToAnUnownedCharacterShowingItsLockAndPrice()
    {
        // At character 0 the left arrow is not found, and at character 4 the right arrow is gone
        // too.
        Assert.Null(EngineHost.FindButton("LeftArrow"));
        Click("RightArrow");
        Click("RightArrow");
        // The second click comes before any frame runs and does not advance, so actualPlayer is 1.
        Assert.Equal(1, Upgrade.actualPlayer);
        EngineHost.Run(0.6f);
        Assert.Equal(Upgrade.cameraPoints[1].position, Upgrade.cameraTransform.position);
        Assert.True(GameObject.Find("Lock") != null && GameObject.Find("BuyPlayerButton") != null);
        Assert.Equal("1000", TextOf("PlayerPrice"));
        Assert.Null(GameObject.Find("SkinHolder"));
        Assert.Null(GameObject.Find("UpgradePrice"));
        // Showing an unowned character leaves currentPlayer at 0.
        Assert.Equal(0, Saves.currentPlayer);
        for (int i = 0; i < 3; i++) Arrow("RightArrow");
        Assert.Equal(4, Upgrade.actualPlayer);
        Assert.Null(EngineHost.FindButton("RightArrow"));
    }

    [Fact]
    public void AnOwnedCharacterBecomesCurrentAndIsSavedWhenTheTweenEnds()
    {
        Saves.characterOwned[1] = 1;
        Arrow("RightArrow");
        Assert.Equal(1, Saves.currentPlayer);
        Assert.Equal(1, SavedGame.Read().currentPlayer);
        Assert.Null(GameObject.Find("Lock"));
    }

    [Fact]
    public void BuyingACharacterChargesItsPriceOnlyWhenTheCoinsSuffice()
    {
        Arrow("RightArrow");
        Arrow("RightArrow");
        Click("BuyPlayerButton");
        Assert.Equal(0, Saves.characterOwned[2]);
        Saves.money = 3000;
        Click("BuyPlayerButton");
        // 3000 minus 2500 leaves 500, so character 2 costs 2500; the first click, made before
        // coins were set, bought nothing.
        Assert.Equal(500, Saves.money);
        Assert.Equal(2, SavedGame.Read().currentPlayer);
        Assert.Equal(1, SavedGame.Read().characterOwned[2]);
        Assert.Equal("500", TextOf("Coins"));
        Assert.Equal(new[] { "reconMission" }, UM_GameServiceManager.unlockedAchievements);
    }

    [Fact]
    public void UpgradeChargesTheShownPriceAndStopsAtMax()
    {
        Assert.Equal("200", TextOf("UpgradePrice"));
        // 150 coins are below the 200 price, so the level stays 0.
        Saves.money = 150;
        Click("BuyUpgradeButton");
        Assert.Equal(0, Saves.playerProperties[0].armorLevel.level);
        Saves.money = 10000;
        Click("BuyUpgradeButton");
        Assert.Equal(9800, Saves.money);
        Assert.Equal(1, SavedGame.Read().playerProperties[0].armorLevel.level);
        Assert.Equal("400", TextOf("UpgradePrice"));
        // At armor level 1 the jump indicator fills 12.5/25 and its next-level image 13/25,
        // compared to three decimal places.
        Assert.Equal(12.5f / 25f, Upgrade.jumpIndicator.indicatorImage.fillAmount, 3);
        Assert.Equal(13f / 25f, Upgrade.jumpIndicator.indicatorNextImage.fillAmount, 3);
        for (int i = 0; i < 4; i++) Click("BuyUpgradeButton");
        // Prices double per level: 200, 400, 800, 1600 and 3200 sum to 6200, leaving 3800 after
        // the fifth buy, where the level shows MAX and the buy button is gone.
        Assert.Equal(10000 - 200 - 400 - 800 - 1600 - 3200, Saves.money);
        Assert.Equal("MAX", TextOf("ArmorLevel"));
        Assert.Null(EngineHost.FindButton("BuyUpgradeButton"));
        Assert.Contains("maxOutAssault", UM_GameServiceManager.unlockedAchievements);
    }

    [Fact]
    public void SkinsPreviewUntilBoughtWithDiamondsAndOwnedOnesAreEquipped()
    {
        Renderer model = Upgrade.playerProperties[0].material;
        Click("SkinButton(Clone)", 2);
        // Picking an unowned skin previews its material on the model before any purchase.
        Assert.Equal("Materials/Skin0_2", model.sharedMaterial.name);
        Assert.Equal("25", TextOf("SkinPrice"));
        Saves.hardCurrency = 20;
        Click("BuySkinButton");
        Assert.Equal(0, Saves.playerProperties[0].skinOwned[2]);
        Saves.hardCurrency = 30;
        Click("BuySkinButton");
        // The skin costs 25 diamonds, so 20 is refused and 30 leaves 5.
        Assert.Equal(5, Saves.hardCurrency);
        Assert.Equal(2, SavedGame.Read().playerProperties[0].currentSkin.level);
        Assert.Contains("beautifull", UM_GameServiceManager.unlockedAchievements);
        // Picking the owned skin 0 equips it at once and saves it without a charge.
        Click("SkinButton(Clone)", 0);
        Assert.Equal(0, SavedGame.Read().playerProperties[0].currentSkin.level);
        Assert.Equal("Materials/Skin0_0", model.sharedMaterial.name);
    }

    [Fact]
    public void PlayStartsARunAndBackReloadsTheMenus()
    {
        Click("BackButton_Upgrade");
        EngineHost.Run(0.1f);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Click("PlayButton_Upgrade");
        // Play switches to 2_Game within the click, while Back needs 0.1 s before the Menus scene
        // is active.
        Assert.Equal("2_Game", SceneManager.GetActiveScene().name);
    }
}
