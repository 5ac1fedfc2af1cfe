/*
 * Makes sure the AdsManager singleton exists on Awake, then shows a banner at bottom offset 0 on
 * Start.
 */
using UnityEngine;

public class BannerShow : MonoBehaviour {
	// Use this for initialization
	void Awake()
	{
		AdsManager adinst = AdsManager.instance;
	}
	void Start ()
	{
		AdsManager.instance.ShowADBanner (BannerAlign.BOTTOM_Y_0);
	
	}
	

}
