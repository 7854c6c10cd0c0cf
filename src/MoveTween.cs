/*
 * Seven tween kinds covering move, scale and rotate, valued 0 to 6.
 */
using UnityEngine;

public enum MoveTween
{
    MoveTo,
    ScaleTo,
    MoveFrom,
    ScaleFrom,
    RotateTo,
    RotateFrom,
    RotateBy
}
