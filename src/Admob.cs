using System;
using UnityEngine;

using GoogleMobileAds.Api;

/// <summary>
/// Lazily created singleton holding one AdMob banner and one interstitial. Init must run before the
/// interstitial methods, which use the ad without a null check.
/// </summary>
public class Admob 
{
	static Admob _instance = null;
	BannerView bannerView;
    InterstitialAd interstitial;
    string _bannerId;
    string _interId;
    public Admob()
    {
    }

	public static Admob instance{
		get
		{
			if(_instance==null)
			{
				_instance = new Admob();
			}
			return _instance;
		}
	}

	public void ShowBanner()
	{
		Debug.Log ("--admob bannber show");
		// If Init has not created the banner yet, BannerInit creates it and starts its load before
		// Show is called.
		if (bannerView == null) {
			BannerInit ();
		}
		bannerView.Show ();
	}

	public void HideBanner()
	{
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	public void LoadInterstitial()
	{
		// Every new request replaces the interstitial object with a new one built from _interId.
		if (!interstitial.IsLoaded ())
        {
			InterRequest ();
		}
	}
	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} 
	}

    public bool IsInsterstitialReady()
    {
		return interstitial.IsLoaded ();
    }

    /// <summary>
    /// Reads _interId, so Init must have set it first.
    /// </summary>
    void InterRequest()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(_interId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnInterLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnInterFailedToLoad;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        interstitial.LoadAd(request);
    }
	void BannerInit()
	{


        // The banner always sits at the bottom edge in the standard banner size.
        bannerView = new BannerView(_bannerId , AdSize.Banner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnBannerLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleOnBannerFailedToLoad;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }


    /// <summary>
    /// The ids are stored before BannerInit and InterRequest run, because both of them read the
    /// ids.
    /// </summary>
    public void Init(string bannerId,string interId)
    {
        _bannerId = bannerId;
        _interId = interId;
		Debug.LogFormat ("--banner {0},inter {1}",bannerId,interId);
        BannerInit();
        InterRequest();
    }



    public void HandleOnBannerLoaded(object sender, EventArgs args)
    {
		Debug.Log("--Admob OnAdLoaded event received.");
    }

    public void HandleOnBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		Debug.Log("-- Admob banner Failed to load: " + args.Message);
    }

    public void HandleOnInterLoaded(object sender, EventArgs args)
    {
		Debug.Log("--Admob Inter OnAdLoaded event received.");
    }

    /// <summary>
    /// Failures are only logged. A failed interstitial is requested again only when
    /// LoadInterstitial is called.
    /// </summary>
    public void HandleOnInterFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		Debug.Log("--Admob Interstitial Failed to load: " + args.Message);
    }
}
