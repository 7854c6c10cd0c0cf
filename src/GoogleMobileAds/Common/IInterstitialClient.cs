using GoogleMobileAds.Api;
using System;
namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        // Ad event fired when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when the ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates the ad for one ad unit id; LoadAd then requests its content.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);
        /// <summary>
        /// Loading is reported through events, so check IsLoaded before showing.
        /// </summary>
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
