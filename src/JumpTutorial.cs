/*
 * Pauses the player at a jump trigger zone until a jump or a touch arrives. Entering the zone
 * stops the second sound on the SoundHolder object and shows the panel. It freezes vertical motion
 * on the player and the chaser, and puts the animator on the player's second child into playback
 * mode. The triggered flag links this open step to the close step in OnJumpDetected. Either the
 * OnJump event or any touch reaches that close step. It only takes effect while a pause is open.
 * Closing undoes the freezes, hides the panel and restarts the stopped sound.
 */
using UnityEngine;

public class JumpTutorial : MonoBehaviour {

   
    public GameObject jumpTutorialPanel;
    PlayerControllerGeneric playerController;
    GameObject playerChaser;

    [SerializeField]
    private bool triggered = false;

    [SerializeField]
    private AudioSource[] audio;

    private void Awake()
    {
        playerChaser = GameObject.Find("PlayerChaser");
        jumpTutorialPanel = GameObject.Find("JumpTutorialPanel");
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>();
        if (playerController != null)
        {
            // The handler is removed again in OnDestroy, so the player's event does not reach a
            // destroyed tutorial.
            playerController.OnJump += OnJumpDetected;
        }
    }
    private void Update()
    {
        // A touch closes the panel in the same way as the jump event.
        if (Input.touchCount > 0)
        {
            OnJumpDetected();
        }
    }
    void OnJumpDetected()
    {
        // The audio array is filled in OnTriggerEnter before triggered is set, so it is in place
        // by the time this branch reads it.
        if (triggered)
        {
            // CLOSE PANEL
            playerController.gameObject.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
            playerChaser.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
            playerController.gameObject.transform.GetChild(1).GetComponent<Animator>().StopPlayback();
            jumpTutorialPanel.transform.GetChild(0).gameObject.SetActive(false);
            triggered = false;
            // This restarts the same source, at index 1, that OnTriggerEnter stopped.
            audio[1].Play();
        }
    }
    private void OnDestroy()
    {
        if (playerController != null)
        {
            playerController.OnJump -= OnJumpDetected;
            playerController = null;
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // All AudioSources on SoundHolder are taken in their component order. Index 1 is the
            // second one.
            audio = GameObject.Find("SoundHolder").GetComponents<AudioSource>();
            audio[1].Stop();
            // OPEN PANEL
            jumpTutorialPanel.transform.GetChild(0).gameObject.SetActive(true);
            playerController.gameObject.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
            playerChaser.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
            playerController.gameObject.transform.GetChild(1).GetComponent<Animator>().StartPlayback();
            triggered = true;
        }
    }
}
