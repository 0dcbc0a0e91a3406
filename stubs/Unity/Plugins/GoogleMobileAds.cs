// Stand-in for the Google Mobile Ads plugin: the parts src/GoogleMobileAds/Api does not already
// hold. An interstitial loads at once; Show logs "Interstitial ad shown" and closes it.
// OnAdFailedToLoad is left out: its AdFailedToLoadEventArgs lives in the game's own assembly.
using System;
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

        private readonly string unitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            unitId = adUnitId;
        }

        public string AdUnitId
        {
            get { return unitId; }
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            EventHandler<EventArgs> handler = OnAdLoaded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            EventHandler<EventArgs> closed = OnAdClosed;
            if (closed != null)
            {
                closed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
