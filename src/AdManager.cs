/*
 * Manages the bottom banner ad. ShowBanner creates the banner on first use, or shows the existing
 * one, but only when the network is reachable, no ad is already on and AdBlock is 0. HideBanner
 * keeps the view for later reuse, while DestroyBanner releases it, and each keeps
 * Game.Manager.adsOn in step. When a banner loads, the ad object held by myAd is turned off.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdManager
{
	public AdCamera myAd;
	
	BannerView bannerView;
	InterstitialAd interstitial;
	
	public void CreateBanner(){
		// adsOn is set before loading finishes, so a second ShowBanner call does not build another
		// view while this one loads.
		Game.Manager.adsOn = true;
		string adUnitId = "INSERT_BANNER_AD_UNIT_ID_HERE";
		
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		//Register for ad events.
		bannerView.AdLoaded += this.HandleAdLoaded;
		bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.AdOpened += this.HandleAdOpened;
		bannerView.AdClosing += this.HandleAdClosing;
		bannerView.AdClosed += this.HandleAdClosed;
		bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		//Load a banner.
		bannerView.LoadAd(createAdRequest());
	}
	
	private void CreateInterstitial(){
		string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

	    // Create an interstitial.
	    interstitial = new InterstitialAd(adUnitId);

	    // Register for ad events.
	    interstitial.AdLoaded += this.HandleInterstitialLoaded;
	    interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
	    interstitial.AdOpened += this.HandleInterstitialOpened;
	    interstitial.AdClosing += this.HandleInterstitialClosing;
	    interstitial.AdClosed += this.HandleInterstitialClosed;
	    interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;

	    // Load an interstitial ad.
	    interstitial.LoadAd(createAdRequest());
	}
	
	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
    	// A new request is built for every load, carrying a keyword, targeting fields, a
    	// not-child-directed flag and a background colour extra.
    	return new AdRequest.Builder()
        	.AddKeyword("game")
        	.SetGender(Gender.Male)
        	.SetBirthday(new DateTime(1985, 1, 1))
        	.TagForChildDirectedTreatment(false)
        	.AddExtra("color_bg", "003300")
        	.Build();
	}
	
	public void ShowBanner() {
		if (Application.internetReachability != NetworkReachability.NotReachable && Game.Manager.adsOn == false && Game.Manager.AdBlock == 0){
			if (bannerView != null){
				bannerView.Show();
				Game.Manager.adsOn = true;
			} else {
				CreateBanner();
			}	
		}
	}
	
	public void HideBanner(){
		if (bannerView != null){
			bannerView.Hide();
			Game.Manager.adsOn = false;
		}
	}
	
	public void DestroyBanner(){
		if (bannerView != null){
			// Clearing the reference makes the next ShowBanner create and load a fresh banner
			// instead of showing a destroyed one.
			bannerView.Destroy();
			Game.Manager.adsOn = false;
			bannerView = null;
		}
	}
	
	private void ShowInterstitial()
	{
		// Show the interstitial if it's ready.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			Debug.Log("Interstitial is not ready yet.");
		}
	}
	
	// ------------------------------Ad event handlers------------------------------
    public void HandleAdLoaded(object sender, EventArgs args){
		// myAd is optional; when it is set, its own ad object is turned off once the banner has
		// loaded.
		if (myAd != null){
			myAd.theAd.SetActive(false);
		}
	}

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
	}
	
    public void HandleAdOpened(object sender, EventArgs args){
	}
	
    void HandleAdClosing(object sender, EventArgs args){
	}
	
    public void HandleAdClosed(object sender, EventArgs args){
	}

    public void HandleAdLeftApplication(object sender, EventArgs args){
	}

    public void HandleInterstitialLoaded(object sender, EventArgs args){
	}

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args){
	}

    public void HandleInterstitialOpened(object sender, EventArgs args){
	}

    void HandleInterstitialClosing(object sender, EventArgs args){
	}

    public void HandleInterstitialClosed(object sender, EventArgs args){
	}

    public void HandleInterstitialLeftApplication(object sender, EventArgs args){
	}
}
