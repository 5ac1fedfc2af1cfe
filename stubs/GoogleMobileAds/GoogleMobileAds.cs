// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads load at once and print what they
// show; showing or destroying an interstitial uses it up.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static AdSize Banner { get { return new AdSize(); } }
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		/// <summary>
		/// OnAdLoaded fires inside this call and OnAdFailedToLoad never fires here; the real SDK
		/// reports one or the other later, once its request ends.
		/// </summary>
		public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public void Show() { Console.WriteLine("admob banner shown"); }
		public void Hide() { Console.WriteLine("admob banner hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			Console.WriteLine("admob interstitial shown");
			loaded = false;
		}
		public void Destroy() { loaded = false; }
	}
}
