/// <summary>
/// Two scene identifiers, Menus (0) and Game (1).
/// </summary>
public enum SceneNames
{
    Menus,
    Game
}
