using UnityEngine;

public class AnimListener : MonoBehaviour {
    /// <summary>
    /// Animation event target; passes the event's integer on to the static player handler.
    /// </summary>
    void LandingEvent(int value)
    {
       
        Debug.Log("landing events");
        PlayerControllerGeneric.LandingEvent(value);
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
