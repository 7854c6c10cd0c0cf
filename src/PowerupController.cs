/*
 * Holds the index of the prefab that PowerupSpawner chose for this power-up.
 */
using UnityEngine;

public class PowerupController : MonoBehaviour {

    public int id;
}
