/*
 * Opens an external game page when the rate button is used, then hides the rating prompt.
 */
using UnityEngine;

public class RatingScript : MonoBehaviour {

    public UpgradeController UpgradeController;

	// Use this for initialization
	void Start () {
		
	}
	

    public void RateUs()
    {
        Application.OpenURL("https://social.example/gamepage");
        this.gameObject.SetActive(false);
    }
}
