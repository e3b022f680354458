// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api).
// It opens no connection: an ad "loads" at once when the network is reachable, and each action prints one line.
using System;
using UnityEngine;

#pragma warning disable CS0067 // the events a user's tap would raise are never raised here

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        AdSize() { }

        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    // What a banner and an interstitial share: the events AdManager listens to, and the load.
    public abstract class AdView
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        // Loads at once when the network is reachable; says whether it did.
        protected bool Load(string kind)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Player.Print("ads: " + kind + " failed");
                if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No network" });
                return false;
            }
            Player.Print("ads: " + kind + " loaded");
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
            return true;
        }

        // The ad is seen at once and closed.
        protected void Seen()
        {
            if (AdOpened != null) AdOpened(this, EventArgs.Empty);
            if (AdClosing != null) AdClosing(this, EventArgs.Empty);
            if (AdClosed != null) AdClosed(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { Load("banner"); }
        public void Show() { Player.Print("ads: banner shown"); }
        public void Hide() { Player.Print("ads: banner hidden"); }
        public void Destroy() { Player.Print("ads: banner destroyed"); }
    }

    public class InterstitialAd : AdView
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { if (Load("interstitial")) loaded = true; }

        public bool IsLoaded() { return loaded; }

        /// <summary>Shows the ad; it is seen at once and closed, so it has to be loaded again.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Player.Print("ads: interstitial shown");
            Seen();
        }

        public void Destroy()
        {
            loaded = false;
            Player.Print("ads: interstitial destroyed");
        }
    }
}
