/*
 * Handles purchase results. A successful ad removal hides banners, persists the flag, and then
 * either runs the registered BuyComplete callback or hides the IAP remove and restore buttons.
 * Messages go to popUp in English or Chinese, chosen by Common's language check.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCallback : CommonUI {

	public Text popUp;

	private BuyComplete buyCompleteCallBack;

	public static BuyCallback instance { get; private set;}

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Fires the callback for already-removed ads only if SetBuyComplete was called before this
	/// Start, for example from another object's Awake.
	/// </summary>
	void Start()
	{
		if (AdsManager.instance.ad_removed) {
			if (buyCompleteCallBack != null) {
				buyCompleteCallBack.Invoke ();
			}
		}
	}

	public void SetBuyComplete(BuyComplete callback)
	{
		buyCompleteCallBack = callback;
	}

	public void remove_ads_success(){
        // Must come before SaveAdRemove, because RemoveADBanner does nothing once ad_removed is
        // true.
        AdsManager.instance.RemoveADBanner();
        AdsManager.instance.SaveAdRemove ();
		if (buyCompleteCallBack != null) {
			Debug.Log("--buy complete callback not null");
			buyCompleteCallBack.Invoke ();
		} else {
			if (IAP.instance.removeADButton != null) {
				Debug.Log("IAP remove button ");
				IAP.instance.removeADButton.gameObject.SetActive (false);
				
			}
			if (IAP.instance.restoreButton != null) {
				IAP.instance.restoreButton.gameObject.SetActive (false);
				
			}
			Debug.Log ("--buy complete callback null");
		}



        // isChineseLanguge returns 1 for Chinese and 0 otherwise, so only 0 selects English.
        if (Common.instance.isChineseLanguge() == 0) {
            popUp.text = "success";
        } else {
            popUp.text = "成功";
        }


	}
	
	public void remove_ads_fail(){
        if (Common.instance.isChineseLanguge() == 0) {
            popUp.text = "Fail";
        } else {
            popUp.text = "失败";
        }


	}

	public void BuySuccess(){

		if (Common.instance.isChineseLanguge() == 0) {
			popUp.text = "Get 10 Items";
		} else {
			popUp.text = "获得10个道具";
		}

		// Unlike the removal messages, this also activates popUp's parent so the message becomes
		// visible.
		popUp.transform.parent.gameObject.SetActive (true);
	}

	public void BuyFail(){

		remove_ads_fail ();
	}


}
