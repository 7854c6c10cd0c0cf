using GoogleMobileAds.Api;
using System;
namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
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
        /// Like the banner, the view goes either at a preset AdPosition or at explicit x and y
        /// coordinates.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
        void LoadAd(AdRequest request);
        void ShowNativeExpressAdView();
        /// <summary>
        /// Hiding keeps the view alive; DestroyNativeExpressAdView is the teardown call.
        /// </summary>
        void HideNativeExpressAdView();
        void DestroyNativeExpressAdView();
    }
}
