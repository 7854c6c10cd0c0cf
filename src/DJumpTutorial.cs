/*
 * Pauses the player at a double-jump trigger zone until the player double-jumps or touches the
 * screen. Entering the zone shows the panel's first child and freezes vertical motion on the
 * player and the chaser. It also freezes the player's X rotation and switches the animator on the
 * player's second child into playback mode. The triggered flag links the open step in
 * OnTriggerEnter to the close step in OnJumpDetected. Both the OnDJump event and any touch in
 * Update lead to that close step. The close only runs while a pause is open.
 */
using UnityEngine;


public class DJumpTutorial : MonoBehaviour {

    PlayerControllerGeneric playerController;
    GameObject playerChaser;
    public GameObject dJumpTutorialPanel;

    [SerializeField]
    private bool triggered = false;

    private void Awake()
    {
        playerChaser = GameObject.Find("PlayerChaser");
        dJumpTutorialPanel = GameObject.Find("DJumpTutorialPanel");
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>();
        if (playerController != null)
        {
            // Subscribing here and unsubscribing in OnDestroy keeps the player's event from
            // calling into this object after it is destroyed.
            playerController.OnDJump += OnJumpDetected;
        }
    }

    private void Update()
    {
        // Any touch counts as the jump, so the panel closes even if the event is never raised.
        if (Input.touchCount > 0)
        {
            OnJumpDetected();
        }
    }

    private void OnJumpDetected()
    {
        if (triggered)
        {
            // CLOSE PANEL
            playerController.gameObject.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
            playerController.gameObject.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezeRotationX;
            playerController.gameObject.transform.GetChild(1).GetComponent<Animator>().StopPlayback();

            playerChaser.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
            dJumpTutorialPanel.transform.GetChild(0).gameObject.SetActive(false);

            triggered = false;
        }
    }

    private void OnDestroy()
    {
        if (playerController != null)
        {
            playerController.OnDJump -= OnJumpDetected;
            playerController = null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // OPEN PANEL
            dJumpTutorialPanel.transform.GetChild(0).gameObject.SetActive(true);

            // OR adds the freeze flags on top of whatever constraints the rigidbody already has.
            playerController.gameObject.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
            playerController.gameObject.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationX;

            playerChaser.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
            playerController.gameObject.transform.GetChild(1).GetComponent<Animator>().StartPlayback();

            triggered = true;
        }
    }
}
