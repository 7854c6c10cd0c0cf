/*
 * Gives this mesh one of the listed textures at random when it starts.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour {

    public Texture[] textures;

	// Use this for initialization
	void Start ()
    {
        int randomValue = Random.Range(0, textures.Length);
        // Reading material gives this renderer its own material copy, so other objects that share
        // the material keep their texture.
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", textures[randomValue]);
    }

}
