/// <summary>
/// Delegate type for handlers that receive the current distance as a float.
/// </summary>
public delegate void DistanceChanged(float currentDistance);
