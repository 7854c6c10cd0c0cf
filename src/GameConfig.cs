using UnityEngine;

/// <summary>
/// Fixed data of the five characters. Every per-level array is indexed by the armour level (0 to 5);
/// upgradePrice[level + 1] is the price of the next level. Character 1 has no double jump; character
/// 1 has a jump boost and character 2 a double-jump boost.
/// </summary>
public class GameConfig
{
    public PlayerConfig[] playerProperties =
    {
        new PlayerConfig("Assault", 0, 8f, new[] { 0, 200, 400, 800, 1600, 3200 },
            new[] { 12f, 12.5f, 13f, 13.5f, 14f, 15f }, new[] { 10f, 10.5f, 11f, 11.5f, 12f, 13f }, new float[0], new float[0], 0),
        new PlayerConfig("Tank", 1000, 7f, new[] { 0, 300, 600, 1200, 2400, 4800 },
            new[] { 13f, 13.5f, 14f, 14.5f, 15f, 16f }, new float[0], new[] { 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.5f }, new float[0], 1),
        new PlayerConfig("Recon", 2500, 9f, new[] { 0, 400, 800, 1600, 3200, 6400 },
            new[] { 11f, 11.5f, 12f, 12.5f, 13f, 14f }, new[] { 11f, 11.5f, 12f, 12.5f, 12.5f, 13f }, new float[0], new[] { 1.1f, 1.12f, 1.15f, 1.18f, 1.2f, 1.25f }, 2),
        new PlayerConfig("Striker", 5000, 10f, new[] { 0, 500, 1000, 2000, 4000, 8000 },
            new[] { 12.5f, 13f, 13.5f, 14f, 14.5f, 15.5f }, new[] { 10.5f, 11f, 11.5f, 12f, 12.5f, 13f }, new float[0], new float[0], 3),
        new PlayerConfig("Vanguard", 10000, 11f, new[] { 0, 600, 1200, 2400, 4800, 9600 },
            new[] { 13f, 13.5f, 14f, 14.5f, 15f, 16f }, new[] { 11f, 11.5f, 12f, 12.5f, 13f, 13f }, new float[0], new float[0], 4)
    };
}

public class PlayerConfig
{
    public string name;
    public int price;
    public float speed;
    public int[] upgradePrice;
    public float[] jumpPowerUpgrade;
    public float[] doubleJumpPowerUpgrade;
    public float[] jumpPowerBoostUpgrade;
    public float[] doubleJumpPowerBoostUpgrade;
    public SkinConfig[] skinProperties;

    public PlayerConfig(string name, int price, float speed, int[] upgradePrice, float[] jumpPowerUpgrade, float[] doubleJumpPowerUpgrade,
        float[] jumpPowerBoostUpgrade, float[] doubleJumpPowerBoostUpgrade, int character)
    {
        this.name = name;
        this.price = price;
        this.speed = speed;
        this.upgradePrice = upgradePrice;
        this.jumpPowerUpgrade = jumpPowerUpgrade;
        this.doubleJumpPowerUpgrade = doubleJumpPowerUpgrade;
        this.jumpPowerBoostUpgrade = jumpPowerBoostUpgrade;
        this.doubleJumpPowerBoostUpgrade = doubleJumpPowerBoostUpgrade;
        int[] skinPrices = { 0, 10, 25, 50 };
        skinProperties = new SkinConfig[skinPrices.Length];
        for (int i = 0; i < skinPrices.Length; i++)
        {
            skinProperties[i] = new SkinConfig
            {
                skinMaterial = Resources.Load<Material>("Materials/Skin" + character + "_" + i),
                skinSprite = Resources.Load<Sprite>("Sprites/Skin" + character + "_" + i),
                hardCurrencyPrice = skinPrices[i]
            };
        }
    }
}

public class SkinConfig
{
    public Material skinMaterial;
    public Sprite skinSprite;
    public int hardCurrencyPrice;
}
