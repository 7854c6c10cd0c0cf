/// <summary>
/// The save file's schema. A new game owns character 0 and the first skin of each character, and
/// starts at stage 1 and tutorial stage 1.
/// </summary>
public class GameSaves
{
    public int currentPlayer = 0;
    public int currentLevel = 1;
    public int money = 0;
    public int hardCurrency = 0;
    public int collectedMoney = 0;
    public int tutorial = 1;
    public int[] characterOwned = { 1, 0, 0, 0, 0 };
    public PlayerSaves[] playerProperties = { new PlayerSaves(), new PlayerSaves(), new PlayerSaves(), new PlayerSaves(), new PlayerSaves() };
}

/// <summary>
/// What is saved for one character: armour level, equipped skin, owned skins and best results.
/// </summary>
public class PlayerSaves
{
    public SaveLevel armorLevel = new SaveLevel();
    public SaveLevel currentSkin = new SaveLevel();
    public int[] skinOwned = { 1, 0, 0, 0 };
    public long bestScore = 0;
    public float bestDistance = 0f;
}

public class SaveLevel
{
    public int level = 0;
}
