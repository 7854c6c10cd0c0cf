using UnityEngine;

/// <summary>
/// The screens ask GameController for it; none of its members is called.
/// </summary>
public class TweenController : MonoBehaviour
{
}
