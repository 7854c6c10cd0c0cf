/*
 * Hides the tutorial once it has been finished. Before that, it shifts the panels back along x.
 */
using UnityEngine;

public class TutorialPanels : MonoBehaviour {

    public float distance = 10.0f;

	// Use this for initialization
	void Start () {
        // HoldTutorial writes 1 under this key. A missing key reads as 0, so a first run takes the
        // else branch.
        if (PlayerPrefs.GetInt("tutorial") == 1)
        {
            transform.Find("Tutorial").gameObject.SetActive(false);
        }
        else
        {
            // For example, a distance of 10 moves the panels 10 units toward negative x.
            gameObject.transform.position -= new Vector3(distance, 0, 0);
        }
	}
}
