/*
 * Marks its game object in Awake so that it survives every later scene load.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdmobControllerScript : MonoBehaviour {

    int bannerID;

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(transform.gameObject);
    }
	
}
