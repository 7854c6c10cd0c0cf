// Plain stand-ins for the render setting, analytics, ads and game-service plugins (not their
// code). Nothing leaves the machine: each records what it was asked, so the host and the tests
// can see it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AUXSummer
{
    public static class ShadowUtil
    {
        public static float strength, distance;
        public static Vector3 direction;

        public static void SetGlobalShadow(float shadowStrength, Vector3 lightDirection, float shadowDistance)
        {
            strength = shadowStrength;
            direction = lightDirection;
            distance = shadowDistance;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static List<string> events = new List<string>();

        public static void CustomEvent(string customEventName) { CustomEvent(customEventName, null); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(customEventName);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;

        public static void Show()
        {
            shown++;
            Debug.Log("[ads] video ad shown");
        }
    }
}

namespace SA.Common.Pattern
{
    /// <summary>Instance is the live T, else a new object kept across scenes with a T.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                T live = FindObjectOfType<T>();
                if (live != null) return live;
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                return go.AddComponent<T>();
            }
        }
    }
}

public static class UM_AdManager
{
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialLoadFail;
    public static bool initialized;
    public static int interstitialsShown;

    public static void Init() { initialized = true; }

    /// <summary>Loads once the ads were initialised, else fails.</summary>
    public static void LoadInterstitialAd()
    {
        Action done = initialized ? OnInterstitialLoaded : OnInterstitialLoadFail;
        if (done != null) done();
    }

    public static void ShowInterstitialAd()
    {
        interstitialsShown++;
        Debug.Log("[ads] interstitial shown");
    }
}

public class UM_ServicePlayer
{
    public string Name { get; internal set; }
    public Texture2D SmallPhoto { get; internal set; }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;
    /// <summary>Stand-in records: achievement ids unlocked and the service screens opened.</summary>
    public static List<string> unlockedAchievements = new List<string>();
    public static List<string> shownScreens = new List<string>();

    public bool IsConnected { get; private set; }
    public UM_ServicePlayer Player { get; private set; }

    /// <summary>Signs in a local player at once; there is no account behind it.</summary>
    public void Connect()
    {
        if (IsConnected) return;
        IsConnected = true;
        Player = new UM_ServicePlayer { Name = "Local Player", SmallPhoto = new Texture2D(96, 96) };
        if (OnPlayerConnected != null) OnPlayerConnected();
    }

    public void Disconnect()
    {
        if (!IsConnected) return;
        IsConnected = false;
        Player = null;
        if (OnPlayerDisconnected != null) OnPlayerDisconnected();
    }

    public void UnlockAchievement(string id) { unlockedAchievements.Add(id); }

    public void ShowAchievementsUI() { shownScreens.Add("achievements"); }

    public void ShowLeaderBoardUI(string id) { shownScreens.Add("leaderboard " + id); }
}

namespace GoogleMobileAds.Api
{
    // Bare types: only the plugin's own interfaces in the game's scripts name them.
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
    public class InterstitialAd { }
}
