using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewarded-video front: shows the Chartboost video and hands its reward or failure to the callbacks
/// set for it; popTip is the Text that PopTip writes to.
/// </summary>
public class VideoAD : CommonUI {

	public Text popTip;

	private System.Action rewardCallback;
	private System.Action failCallback;

	public static VideoAD instance { get; private set;}

	void Awake ()
	{
		instance = this;
	}

	public bool VideoReady()
	{
		return AdBridge.instance.ChartboostVideoReady ();
	}

	public void SetRewardCallback(System.Action callback)
	{
		rewardCallback = callback;
	}

	public void SetFailCallback(System.Action callback)
	{
		failCallback = callback;
	}

	public void ShowADVideo()
	{
		LoadingActive ();
		if (VideoReady ()) {
			AdBridge.instance.ShowChartboostVideo ();
		} else if (failCallback != null) {
			failCallback ();
		}
	}

	// ChartboostSetup calls this when the video closes.
	public void RewardedVideoCallback()
	{
		if (rewardCallback != null) {
			rewardCallback ();
		}
	}

	public void PopTip(string text)
	{
		popTip.text = text;
		popTip.gameObject.SetActive (true);
	}
}
