// Stand-in for the EZCameraShake plugin (not its code): ShakeOnce moves the camera's object about
// its rest position, growing over the fade-in and dying away over the fade-out.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        float magnitude, fadeIn, fadeOut, elapsed = -1f;
        Vector3 rest;

        void Awake() { Instance = this; }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (elapsed < 0f) rest = transform.localPosition;
            this.magnitude = magnitude;
            fadeIn = fadeInTime;
            fadeOut = fadeOutTime;
            elapsed = 0f;
        }

        void Update()
        {
            if (elapsed < 0f) return;
            elapsed += Time.deltaTime;
            if (elapsed >= fadeIn + fadeOut)
            {
                transform.localPosition = rest;
                elapsed = -1f;
                return;
            }
            float strength = elapsed < fadeIn ? elapsed / fadeIn : (fadeIn + fadeOut - elapsed) / fadeOut;
            transform.localPosition = rest + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * magnitude * strength;
        }
    }
}
