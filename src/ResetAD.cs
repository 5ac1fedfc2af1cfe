/*
 * Helpers for the ad state. ResetRemoveAd undoes ad removal, showing the banner and the remove and
 * restore buttons again. AdLogSwitch toggles the log flag, shows or hides the build date, and then
 * also resets ad removal.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ResetAD:MonoBehaviour
{
	public Button removeADButton;
	public Button restoreButton;

	public void ResetRemoveAd()
	{  
		if(AdsManager.instance.ad_removed)
		{ 
			AdsManager.instance.ad_removed = false;
			AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
			
			if (removeADButton != null)
			{  
				removeADButton.gameObject.SetActive(true);
			}
			if (restoreButton != null)
			{
				restoreButton.gameObject.SetActive(true);
			}
		} 
	}

	public void AdLogSwitch()
	{
		Common.instance.logOpen=!Common.instance.logOpen;
		if (Common.instance.logOpen)
		{
			BuildDate.instance.OnShow();
		}
		else
		{
			BuildDate.instance.NotShow();
		}
		ResetRemoveAd();
	}
}
