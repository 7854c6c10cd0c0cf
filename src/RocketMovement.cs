using UnityEngine;

/// <summary>
/// Rocket movement.
/// </summary>
public class RocketMovement : MonoBehaviour {
    // The reference to the rocketAlert prefab
    public GameObject rocketAlertPrefab;

    private GameObject rocketAlert;

    // Movement speed
    private float speed;
    // rocketAlert Position
    private Vector3 alertPos;
    private Transform inGame;

    // The renderer of the rocket's mesh
    private Renderer renderer;

    private void Start() {
        inGame = GameObject.Find("InGame").transform;
        renderer = transform.GetChild(0).GetComponent<MeshRenderer>();

        // Invoke the destroy method after 10 seconds
        Invoke("Destroy", 10f);

        alertPos = Camera.main.WorldToScreenPoint(transform.position);
        rocketAlert = Instantiate(rocketAlertPrefab, new Vector3(Camera.main.pixelWidth, alertPos.y, alertPos.z), Quaternion.identity, inGame);

        // Add the sound to the pool
        GameController.current.GetSoundController().AddFxSound(GameObject.Find("SoundHolder"), "WarningBeep", false);
    }

    public void GetSpeed(float value) {
        speed = value;
    }

    /// <summary>
    /// Moves the object using the speed vaule
    /// </summary>
    private void FixedUpdate() {
        // Speed is subtracted, so a positive value moves the rocket left; it stays still until
        // GetSpeed is called.
        transform.position -= new Vector3(speed, 0, 0) * Time.fixedDeltaTime;

        alertPos = Camera.main.WorldToScreenPoint(transform.position);

        if(rocketAlert != null) {
            // Pinned to the screen's right edge (x = pixelWidth) so the marker only follows the
            // rocket's height; z is forced to 0 here, unlike the spawn position.
            rocketAlert.transform.position = new Vector3(Camera.main.pixelWidth, alertPos.y, 0);
        }

        // Checked every step, so after the first Destroy the call repeats on a null reference,
        // which Unity ignores.
        if (renderer.isVisible) {
            Destroy(rocketAlert);
        }
    }

    /// <summary>
    /// Called by name from Invoke in Start; renaming it breaks the timed removal without a compile
    /// error.
    /// </summary>
    private void Destroy() {
        Destroy(rocketAlert);
        Destroy(gameObject);
    }
}
