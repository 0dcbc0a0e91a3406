namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Custom native event data.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the ad associated with this event data.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
