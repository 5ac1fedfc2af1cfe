/*
 * Scene singleton with two button handlers: one opens a web page in the browser, the other shows
 * the bottom banner ad.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour {
	public static MoreGame instance{get ;private set ;}
 
    void Awake()
    {
        instance = this;
    }
	 
    public void MoreGameLink()
	{
		Application.OpenURL("http://zenbetix.com");
	}

	public void ShowBanner()
	{
		AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
	}

}
