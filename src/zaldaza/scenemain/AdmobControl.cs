/*
 * Loads an interstitial ad in Awake and publishes itself through the static instance.
 * showInterstitial shows the ad only if it has finished loading, then loads the next one.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// Keeps an interstitial ad loaded and shows it when asked.
    /// </summary>
    public class AdmobControl : MonoBehaviour
    {
        public static AdmobControl instance;

        [SerializeField]
        private string adUnitId;

        private InterstitialAd interstitial;

        void Awake()
        {
            instance = this;
            RequestInterstitial();
        }

        void RequestInterstitial()
        {
            interstitial = new InterstitialAd(adUnitId);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        public void showInterstitial()
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // Once an interstitial has been shown it is used up, so a new one is requested
                // right away. When the ad is not loaded, nothing is shown and no new request is
                // made.
                RequestInterstitial();
            }
        }
    }
}
