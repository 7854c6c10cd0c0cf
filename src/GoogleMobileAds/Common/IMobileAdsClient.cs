/*
 * Contract for a client whose one method takes an app id string.
 */
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
