/*
 * Holds the Unity and AdMob unit identifiers as constants; AdsManager passes the banner and
 * interstitial IDs to Admob.Init.
 */
using System;

public class AdUnitCode
{
	//unity official
	public const String UNITY_VIDEO_ID = "UNITY_GAME_ID";
    //admob cn
    public const String ADMOB_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
    public const String ADMOB_INTER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTER_UNIT_ID";
    public const String ADMOB_VIDEO_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/VIDEO_UNIT_ID";
}
