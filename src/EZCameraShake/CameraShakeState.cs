/*
 * Four camera shake states, from FadingIn (0) to Inactive (3).
 */
namespace EZCameraShake
{
    public enum CameraShakeState
    {
        FadingIn,
        FadingOut,
        Sustained,
        Inactive
    }
}
