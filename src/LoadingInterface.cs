/*
 * Shows one tip, picked at random from the loading tips, when the loading screen wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingInterface : MonoBehaviour {
    public Text tipsText;
	// Use this for initialization
	void Awake () {

        tipsText.text = LevelsSettings.tipsOnLoading[Random.Range(0, LevelsSettings.tipsOnLoading.Length)];

	}
}
