/// <summary>
/// Six in-game interface button identifiers, valued 0 to 5 in declaration order.
/// </summary>
public enum Buttons
{
	UpButton_InGameInterface,
	DownButton_InGameInterface,
	LeftButton_InGameInterface,
	RightButton_InGameInterface,
	JumpButton_InGameInterface,
	SpecialButton_InGameInterface
}
