/// <summary>
/// Two color tween directions, ColorTo (0) and ColorFrom (1).
/// </summary>
public enum ColorTween
{
    ColorTo,
    ColorFrom
}
