// Stand-in for the Google Mobile Ads plugin: the parts src/GoogleMobileAds/Api does not already
// hold. An interstitial loads at once; Show logs "Interstitial ad shown" and closes it.
// OnAdFailedToLoad is left out: its AdFailedToLoadEventArgs lives in the game's own assembly.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        // How many interstitials were shown in this process.
        public static int ShownCount { get; private set; }

        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            ShownCount++;
            Debug.Log("Interstitial ad shown");
        }
    }
}
