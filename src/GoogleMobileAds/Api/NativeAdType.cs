namespace GoogleMobileAds.Api
{
    /// <summary>
    /// CustomTemplate is the only value.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate. See https://support.google.com/dfp_premium/answer/6339574?hl=en-GB for more
        /// detail.
        /// </summary>
        CustomTemplate
    }
}
