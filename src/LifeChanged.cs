/// <summary>
/// Delegate type for handlers that receive the current life as a float.
/// </summary>
public delegate void LifeChanged(float currentLife);
