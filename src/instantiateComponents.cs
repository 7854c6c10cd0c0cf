/*
 * Connects to the Google Play game service and starts the ad manager when the scene starts. It
 * also refreshes the upgrade screen's player picture and name once a player connects. The static
 * connect and disconnect events are subscribed in Awake and released in OnDestroy. Because of
 * that, they are already hooked up before Start calls Connect.
 */
using GoogleMobileAds.Api;
using SA.Common.Pattern;
using UnityEngine;

public class instantiateComponents : MonoBehaviour {
    private InterstitialAd interstitial;
    public bool adLoaded;

    private UpgradeController upgradeController;

    // Use this for initialization
    void Awake () {
       UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
       UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
    }

    void OnDestroy()
    {
       // The events are static, so without this they would keep calling into this object after it
       // is destroyed.
       UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
       UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }

    void Start()
    {
        // This needs a scene object named Upgrade to exist when Start runs.
        upgradeController = GameObject.Find("Upgrade").GetComponent<UpgradeController>();
        Singleton<UM_GameServiceManager>.Instance.Connect(); //Connects to google play service
        UM_AdManager.Init();
    }

    void OnPlayerConnected()
    {
        Debug.Log("Player Connected");
        upgradeController.UpdateGooglePlayImageAndName();
    }

    void OnPlayerDisconnected()
    {
        Debug.Log("Player Disconnected");
    }
}
