/// <summary>
/// Delegate type for handlers with no parameters and no return value.
/// </summary>
public delegate void JumpButtonReleased();
