/*
 * Stops the game at a hold trigger zone until the player gives the special input. Entering the
 * zone sets the time scale to zero and shows the panel. After 0.4 seconds of real time, Update
 * starts polling the input. The special input resumes time, hides the panel and stores the
 * tutorial key that TutorialPanels reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoldTutorial : MonoBehaviour {

    PlayerInputController playerInputController;
    public GameObject holdTutorialPanel;

    [SerializeField]
    private bool triggered = false;

    private void Awake()
    {
        holdTutorialPanel = GameObject.Find("HoldTutorialPanel");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The player adds its input controller in its Start, after this object's Awake.
            playerInputController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInputController>();
            holdTutorialPanel.transform.GetChild(0).gameObject.SetActive(true);
            Time.timeScale = 0;
            StartCoroutine(TriggerActiveTutorial());
        }
    }

    private IEnumerator TriggerActiveTutorial()
    {
        // Realtime waiting is needed because scaled time stands still at a time scale of zero. It
        // also makes the special input count only from 0.4 s after the panel opens.
        yield return new WaitForSecondsRealtime(.4f);
        triggered = true;
    }

    void Update()
    {
        // The check on triggered comes first, so the input controller is never read before
        // OnTriggerEnter has found it.
        if (triggered && playerInputController.GetInput().special)
        {
            Time.timeScale = 1;
            triggered = false;
            holdTutorialPanel.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetInt("tutorial", 1);

        }
    }
}
