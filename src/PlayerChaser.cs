/*
 * Places the chaser at x = -distanceForPlayer on Awake. On every physics step it then sets its x
 * velocity to the shared static maxSpeedForChaser, leaving y and z to physics.
 */
using UnityEngine;

public class PlayerChaser : MonoBehaviour {

    public int distanceForPlayer;

    Rigidbody chaserRigidbody;

    public static float maxSpeedForChaser;

    void Awake()
    { 

        chaserRigidbody = transform.GetComponent<Rigidbody>();
        transform.position = new Vector3(-distanceForPlayer,transform.position.y,transform.position.z)	;
    }
    void FixedUpdate()
    {

        chaserRigidbody.velocity = new Vector3(maxSpeedForChaser, chaserRigidbody.velocity.y, chaserRigidbody.velocity.z);

    }
}
