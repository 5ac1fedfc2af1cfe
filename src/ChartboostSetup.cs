/*
 * Adds the Chartboost component and wires its rewarded-video events to this object. Complete,
 * failed-load and dismiss each hide VideoAD's loading indicator. The reward goes to VideoAD only
 * on close, and only when chartComplete shows the video was finished. Subscription happens once
 * per process through the static isSetup flag, while the component is added on every Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
public class ChartboostSetup : MonoBehaviour {

    /// <summary>
    /// Static, so later instances skip subscribing. The static events keep calling the first
    /// instance's handlers, and that instance's chartComplete is the one consulted.
    /// </summary>
    private static bool isSetup = false;

	/// <summary>
	/// Set by the complete event and consumed by the close event. A video closed without completing
	/// leaves it false, so no reward is given.
	/// </summary>
	private bool chartComplete;

	public static ChartboostSetup instance { get; private set;}

    void Awake ()
    {
        instance = this;
		Debug.Log ("--chartboost ready to setup");
        // Added before the setup check, so every ChartboostSetup object carries its own Chartboost
        // component.
        gameObject.AddComponent<Chartboost>();
        if (!isSetup) {
            chartboostSetup();
            isSetup = true;
        }

	}

	// Use this for initialization
	void Start () {
	    
	}

    void chartboostSetup()
    {
		Debug.Log ("--chartboost setup");
        // Every handler subscribed here is an instance method, so each event holds a reference to
        // this object.
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }
    //--chartboost------

    void didInitialize (bool status)
    {
        Debug.Log (string.Format ("chartboost:didInitialize: {0}", status));
    }
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
		VideoAD.instance.LoadingInactive ();
        Debug.Log(String.Format("chartboost:didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		chartComplete = true;
    }
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
		VideoAD.instance.LoadingInactive ();
        Debug.Log(String.Format("chartboost:didFailToLoadRewardedVideo: {0} at location {1}", error, location));
    }

    void didDismissRewardedVideo(CBLocation location)
    {
		VideoAD.instance.LoadingInactive ();
        Debug.Log("chartboost:didDismissRewardedVideo: " + location);
    }

    /// <summary>
    /// The reward handoff to VideoAD happens on close, not in didCompleteRewardedVideo, and only for
    /// a video that was watched to the end.
    /// </summary>
    void didCloseRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didCloseRewardedVideo: " + location);
		// Re-caches right away so a following ChartboostVideoReady has a chance to find a video.
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);

		if (chartComplete) {
			// Cleared before the callback, so one completion pays out once even if close fires
			// again.
			chartComplete = false;
			VideoAD.instance.RewardedVideoCallback ();
		}
    }

    void didClickRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didClickRewardedVideo: " + location);
    }

    void didCacheRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didCacheRewardedVideo: " + location);
    }
    //---chartboost----------
}
