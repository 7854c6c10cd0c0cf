/*
 * Fires rockets toward the player on a random timer for as long as this object exists.
 */
using UnityEngine;

public class RocketController : MonoBehaviour {

    public GameObject rocketPrefab;
    public float rocketSpeed;
    public Vector2 timeBetweenLaunches;
    public bool readyToShoot = false;

    private Transform playerPos;

    // Use this for initialization
    void Start () {
        playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        LaunchRocket();
    }

    void LaunchRocket()
    {
        if (readyToShoot)
        {
            // Rockets appear 40 units ahead of the player on x, at the player's height.
            GameObject rocket = Instantiate(rocketPrefab, playerPos.position + new Vector3(40f, 0f, 0f), Quaternion.identity);
            rocket.GetComponent<RocketMovement>().GetSpeed(rocketSpeed);
        }
        // The call reschedules itself every time, even while readyToShoot is false. Setting the
        // flag later starts launches at the next tick. For example, a range of 2 to 5 gives a gap
        // of 2 to 5 seconds.
        Invoke("LaunchRocket", Random.Range(timeBetweenLaunches.x, timeBetweenLaunches.y));
    }

	
}
