using GoogleMobileAds.Api;
using System;
namespace GoogleMobileAds.Common
{
    public interface IBannerClient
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
        /// The overloads place the banner either at a preset AdPosition or at explicit x and y
        /// coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);
        void LoadAd(AdRequest request);
        /// <summary>
        /// Show and Hide only switch visibility; DestroyBannerView is the separate teardown call.
        /// </summary>
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
