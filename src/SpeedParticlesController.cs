using UnityEngine;

public class SpeedParticlesController : MonoBehaviour {

    Transform camera;

	// Use this for initialization
	void Start () {
        camera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Stays 20 units ahead of the camera on x, at a fixed height of 5.
        transform.position = new Vector3(camera.position.x + 20, 5, 0);
	}
}
