// Stand-in for the Chartboost SDK (ChartboostSDK): interstitials and rewarded videos are always
// cached, as with the SDK's auto-caching. A rewarded video completes and closes at once. The no-fill
// and close-early switches are for tests only.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string location;
		CBLocation(string location) { this.location = location; }
		public static CBLocation HomeScreen { get { return new CBLocation("Home Screen"); } }
		public override string ToString() { return location; }
	}

	public enum CBImpressionError { NoAdFound }

	public class Chartboost : MonoBehaviour
	{
		/// <summary>Tests only: no ad is cached, and a rewarded video fails to load.</summary>
		public static bool noFill;
		/// <summary>Tests only: the player closes a rewarded video before its end.</summary>
		public static bool closeEarly;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static bool hasInterstitial(CBLocation location) { return !noFill; }
		public static bool hasRewardedVideo(CBLocation location) { return !noFill; }
		public static void cacheInterstitial(CBLocation location) { }
		public static void cacheRewardedVideo(CBLocation location) { }

		public static void showInterstitial(CBLocation location)
		{
			if (!noFill)
				Console.WriteLine("chartboost interstitial shown");
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (noFill)
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Console.WriteLine("chartboost rewarded video shown");
			if (closeEarly)
				didDismissRewardedVideo?.Invoke(location);
			else
				didCompleteRewardedVideo?.Invoke(location, 1);
			didCloseRewardedVideo?.Invoke(location);
		}
	}
}
