/*
 * Contract for loading an ad from an AdRequest, reporting failure or a loaded custom template
 * through events.
 */
using GoogleMobileAds.Api;
using System;
namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(AdRequest request);
    }
}
