/// <summary>
/// Four interface screen identifiers, from TitleScreen (0) to InGameInterface (3).
/// </summary>
public enum InterfacesName
{
	TitleScreen,
	LevelSelect,
	Upgrade,
	InGameInterface
}
