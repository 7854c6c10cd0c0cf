/// <summary>
/// Six lowercase input key identifiers, from up (0) to special (5).
/// </summary>
public enum Keys
{
    up,
    down,
    left,
    right,
    jump,
    special
}
