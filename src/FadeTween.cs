/// <summary>
/// Two fade tween directions, FadeTo (0) and FadeFrom (1).
/// </summary>
public enum FadeTween
{
    FadeTo,
    FadeFrom
}
