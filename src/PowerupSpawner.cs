/*
 * Spawns one power-up at random under this object and records which prefab was used.
 */
using UnityEngine;

public class PowerupSpawner : MonoBehaviour {

    public GameObject[] powerUps;

	// Use this for initialization
	void Start () {
        int rand = Random.Range(0, powerUps.Length);
        // The integer Range excludes its upper bound, so the index lies between 0 and Length minus
        // one. With three prefabs it is 0, 1 or 2.
        GameObject obj = Instantiate(powerUps[rand],Vector3.zero, Quaternion.identity,transform);
        // The object was created at world origin under the parent, so its local position is reset
        // to sit on the spawner.
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<PowerupController>().id = rand;
	}

}
