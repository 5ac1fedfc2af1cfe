using UnityEngine;
using UnityEngine.UI;

using ChartboostSDK;

/// <summary>
/// Lazily created single instance that fronts the ad networks. Only the Chartboost calls here reach
/// an SDK; the rest return fixed values.
/// </summary>
public class AdBridge
{
	
	static AdBridge bridgeInstance;
	
	
	AdBridge()
	{
		
	}
	
	/// <summary>
	/// Created on first access, with no locking.
	/// </summary>
	public static AdBridge instance
	{
		get
		{
			if (bridgeInstance == null) {
				bridgeInstance = new AdBridge();
			}
			return bridgeInstance;
		}
	}
	
	public void Init_AD_Baidu()
	{
      //do nothing for test
	}
	
	public void Init_AD_GDT()
	{
		//do nothing for test
	}
	
	public void Init_AD_Chartboost()
	{
		//do nothing for test
	}

	public void Init_AD_Vungle()
	{
		//do nothing for test
	}

	public void Init_ApplovInter()
	{
		//do nothing for test
	}

	public void Init_AdColony()
	{
		//do nothing for test
	}

	//GDT
	public void Show_Banner_GDT(int y_offset,float alpha)
	{
		//do nothing for test
	}
	
	public void Show_Inter_GDT()
	{
		//do nothing for test
	}
	
	public void Remove_Banner_GDT()
	{
		//do nothing for test
	}
	//Baidu
	public void Show_Banner_Baidu(int y_offset,float alpha)
	{
		//do nothing for test
	}
	
	public void Show_Inter_Baidu()
	{
		//do nothing for test
	}
	
	public void Remove_Banner_Baidu()
	{
		//do nothing for test
	}
	
	/// <summary>
	/// Uses the same convention as Common.isChineseLanguge, 1 for Chinese and 0 otherwise. This one
	/// always reports Chinese.
	/// </summary>
	public int isChineseLanguge()
	{
		//do nothing for test
		return 1;
	}

	public bool _baiduInterReady()
	{
		//do nothing for test
		return true;
	}

	public bool _gdtInterReady()
	{
		//do nothing for test
		return true;
	}

	/// <summary>
	/// Always false, so Vungle never counts as ready.
	/// </summary>
	public bool VungleReady()
	{
        //do nothing for test
        return false;
	}

	public bool _ApplovInterReady()
	{
		//do nothing for test
		return true;
	}

	public void ShowVungle()
	{
        //do nothing for test
	}

	public void ShowApplovInter()
	{
		//do nothing for test
	}

	/// <summary>
	/// Caching is asynchronous, so the check right after a cache request can still be false. A
	/// later call can then find the video ready.
	/// </summary>
	public bool ChartboostVideoReady()
	{
		if(!Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
		{
			Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
		}
		return Chartboost.hasRewardedVideo(CBLocation.HomeScreen);
	}

	public void ShowChartboostVideo()
	{
		Chartboost.showRewardedVideo (CBLocation.HomeScreen);
	}

	/// <summary>
	/// Same cache-then-check pattern as ChartboostVideoReady, for interstitials at the HomeScreen
	/// location.
	/// </summary>
	public bool ChartboostInterReady()
	{
		if(!Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
		}
		return Chartboost.hasInterstitial(CBLocation.HomeScreen);
	}

	public void ShowChartboostInter()
	{
		Chartboost.showInterstitial (CBLocation.HomeScreen);
	}

	public void ChartboostCacheInter()
	{
		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	public bool AdColonyVideoReady()
	{
		//do nothing for test
	    return true;
	}
	
	public void ShowAdColonyVideo()
	{
		//do nothing for test
	}

	public bool AdColonyInterReady()
	{
		//do nothing for test
		return true;
	}

	public void ShowAdColonyInter()
	{
		//do nothing for test
	}
	
	public int DeviceBannerSizeWidth()
	{
		//do nothing for test
		return 0;
	}

}
