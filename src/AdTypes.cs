/// <summary>
/// Banner networks, by the index of AdsManager's banner weight table.
/// </summary>
public enum AdBannerType
{
	AD_BANNER_ADMOB = 2
}

/// <summary>
/// Interstitial networks, in the order of AdsManager's inter_dist tables.
/// </summary>
public enum AdInterType
{
	AD_INTER_BAIDU,
	AD_INTER_GDT,
	AD_INTER_ADMOB,
	AD_INTER_CHARTBOOST,
	AD_INTER_APPLOVIN,
	AD_INTER_ADCOLONY
}

public enum BannerAlign
{
	BOTTOM_Y_0,
	BOTTOM_Y_15
}
