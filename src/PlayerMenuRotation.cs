using UnityEngine;

public class PlayerMenuRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.touchCount > 0)
        {
            // Horizontal finger movement since the last frame, in pixels, is applied as degrees of
            // yaw.
            float rotation = Input.GetTouch(0).deltaPosition.x;
            transform.Rotate(0f, rotation, 0f);
        }
    }
}
