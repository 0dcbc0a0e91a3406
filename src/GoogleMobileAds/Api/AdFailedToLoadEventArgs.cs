using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the event data for handle failed to receive an ad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message that provides details on the failure.
        /// </summary>
        public string Message { get; set; }
    }
}
