/*
 * Decides whether and which ads to show, as a lazily built singleton. Its constructor starts every
 * AdBridge network, initialises Admob with the banner and interstitial IDs, and reads the
 * ad-removed flag from PlayerPrefs. ShowADBanner, ShowADInter and RemoveADBanner each return early
 * once that flag is set. BannerActiveCheck delays the first banner until WAIT_BANNER_TIME seconds
 * after StartBannerTime. ShowADInter picks between Chartboost and Admob with a coin flip. The
 * weighted pickers draw a network from per-language weight tables and consider only networks whose
 * readiness check passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using ChartboostSDK;

public class AdsManager
{
    /// <summary>
    /// Set by StartBannerTime. If that never ran, this holds DateTime's default, so the first
    /// BannerActiveCheck already sees far more than WAIT_BANNER_TIME seconds elapsed.
    /// </summary>
    private System.DateTime bannerStartTime;
    private AdBannerType currBanner;
    private AdInterType currInter;
    public const int WAIT_BANNER_TIME = 5;
	/// <summary>
	/// In-memory copy of the AD_REMOVED PlayerPrefs value. Every show and remove path checks it
	/// first.
	/// </summary>
	public bool ad_removed;
	public const string AD_REMOVED = "AdRemoved"; 	//PlayerPrefs

	public int interAdsCnt;
	/// <summary>
	/// Compared against a draw from 0..9999 with &lt;=. For example, 2500 shows for 2501 of 10000
	/// draws, about 25%. Even at 0, a draw of exactly 0 still passes.
	/// </summary>
	public float R_inter = 0f; //100.0f=1%
	public string interLog;
	public const int INTER_AD_STEP = 10;
	public const int INTER_AD_BOUNDARY_SCORE = 20;		//add one inter ad each 20 score;
	//banner:common in both chn/global areas
	int[] banner_dist_cn = new int[]{0,0,40,0};

	//inter probability:two cases:
	//via chinese lan:admob,baidu,gdt,chartboost,applovin,
	//via english lan : admob,chartboost
	int[] inter_dist_cn = new int[]{0,20,30,30,30,0};
	/// <summary>
	/// Indexed by AdInterType value, like inter_dist_cn. GenInterEN sums only the entries of ready
	/// networks.
	/// </summary>
	int[] inter_dist_en = new int[]{0,0,30,30,30,0}; //admob chartboost applovin


	/// <summary>
	/// One character per AdInterType value 0..5, in order: "1" when ready, "0" when not. It is
	/// rebuilt on each GenInter call and read back through InterLog.
	/// </summary>
	string inter_ready_log;
	string inter_gen_log;

	static AdsManager adsInstance;
	
    /// <summary>
    /// Runs once, from the instance getter.
    /// </summary>
    AdsManager()
    {
        bannerActive = false;
		AdBridge.instance.Init_AD_GDT ();
		AdBridge.instance.Init_AD_Baidu ();
		AdBridge.instance.Init_AD_Vungle ();
		AdBridge.instance.Init_AD_Chartboost ();
		AdBridge.instance.Init_ApplovInter ();
		AdBridge.instance.Init_AdColony ();

		// Admob.Init starts loading a banner and an interstitial before the ad-removed flag below
		// is read.
		Admob.instance.Init (AdUnitCode.ADMOB_BANNER_ID, AdUnitCode.ADMOB_INTER_ID);

		// On first run, 0 is written so the key exists. Any stored value above 0 counts as
		// removed.
		if (!PlayerPrefs.HasKey (AD_REMOVED)) {
			PlayerPrefs.SetInt (AD_REMOVED, 0);
			ad_removed = false;
		} else {
			ad_removed = PlayerPrefs.GetInt (AD_REMOVED) > 0 ? true : false;
		}
		if (ad_removed) {
			return;
		}
	}

	/// <summary>
	/// Only BannerActiveCheck sets this true, and nothing shown resets it, so a banner is triggered
	/// from there at most once.
	/// </summary>
	public bool bannerActive{get; private set;}



    public static AdsManager instance
    {
        get
        {
            if (adsInstance == null)
            {
				adsInstance = new AdsManager();
				// Reading Common.instance here only forces that singleton to be built alongside
				// this one.
				Common a = Common.instance;
            }
            return adsInstance;
        }
    }

    //ad remove

    public void SaveAdRemove()
    {
		// Persisted first, so the removal survives a restart even though the in-memory flag is set
		// afterwards.
		PlayerPrefs.SetInt (AD_REMOVED, 1);
		ad_removed = true;
    }

    //--banner
    public void StartBannerTime()
    {
        bannerStartTime = System.DateTime.Now;
    }

    /// <summary>
    /// Meant to be polled. For example, with StartBannerTime at t=0, calls at 3 s and 5 s do
    /// nothing, and a call at 5.2 s shows the banner and sets bannerActive.
    /// </summary>
    public void BannerActiveCheck(BannerAlign by)
    {
    		if (ad_removed)
            {
                return;
            }
            if (!bannerActive)
            {
                if (DateTime.Now.Subtract(bannerStartTime).TotalSeconds > WAIT_BANNER_TIME)
                {
                    bannerActive = true;
                    ShowADBanner(by);
                }
            }
        
    }
    //--inter
    public bool IsInterADEnable()	//inter can show after admin panel set inter time cnt
    {
    	// The int overload excludes the max, so rand is 0..9999.
    	int rand = UnityEngine.Random.Range (0, 10000);
    	interLog = "c-"+rand+":"+R_inter;
		if(rand <= R_inter)
		{
			Debug.LogFormat("show inter rand {0},R_inter {1}",rand ,R_inter);
			// A success zeroes R_inter, so until it is raised again only a draw of 0 can pass.
			ResetInterADCnt();
			return true;
		}
		else
		{
			Debug.LogFormat("not show inter rand {0},R_inter {1}",rand ,R_inter);
			return false;
		}
    }

	
	void ResetInterADCnt()
	{
		R_inter = 0f;
		interAdsCnt = 0;
	}
    //ad generator
	AdBannerType GenBannerCN()
	{
		// Builds running totals over the first three banner weights, then picks the first index
		// whose total is >= rand. With {0,0,40}, arr is {0,0,40} and rand is 0..39: rand 0 gives
		// type 0, and 1..39 give type 2.
		int rand;
		int cnt = 3;
		int total_add=0;
		int[] arr = new int[cnt];
		for(var i =0;i<cnt;i++)
		{
			total_add += banner_dist_cn[i];
			arr[i] =  total_add;
		}
		rand = UnityEngine.Random.Range (0, total_add);
		Debug.LogFormat("banner rand ad = {0} val_add = {1}",rand,total_add);
		for(int i=0;i<cnt;i++)
		{
			if(rand<=arr[i])
			{
				Debug.LogFormat("banner gen ad type = {0}",(AdBannerType)(i));
				return (AdBannerType)(i);
			}
		}

		return AdBannerType.AD_BANNER_ADMOB;
	}

	/// <summary>
	/// Besides answering, this triggers loading. A not-ready Admob interstitial starts a new load,
	/// and ChartboostInterReady caches when empty, so a later call can return true. Unknown values
	/// count as ready.
	/// </summary>
	bool InterReady(AdInterType ad)
	{
		switch(ad)
		{
		case AdInterType.AD_INTER_BAIDU:
			return AdBridge.instance._baiduInterReady();
		case AdInterType.AD_INTER_GDT:
			return AdBridge.instance._gdtInterReady();
		case AdInterType.AD_INTER_ADMOB:
			bool ret_status = Admob.instance.IsInsterstitialReady();
			Debug.LogFormat ("--admob inter real status {0}", ret_status);
			if(!ret_status)
			{
				Admob.instance.LoadInterstitial ();
			}
			return ret_status;
		case AdInterType.AD_INTER_CHARTBOOST:
			return AdBridge.instance.ChartboostInterReady();
		case AdInterType.AD_INTER_APPLOVIN:
			return AdBridge.instance._ApplovInterReady();
		case AdInterType.AD_INTER_ADCOLONY:
			return AdBridge.instance.AdColonyInterReady();
		default:
			return true;
		}
	}

	/// <summary>
	/// Three passes: list ready types in enum order, build running totals of their inter_dist_cn
	/// weights, then return the first ready type whose total is &gt;= rand. With all ready, totals
	/// are {0,20,50,80,110,110} and rand is 0..109; rand 35 yields type 2. With none ready,
	/// Random.Range(0,0) gives 0, the loop is empty, and AD_INTER_ADMOB is returned.
	/// </summary>
	AdInterType GenInterCN()
	{
		int rand,cnt = 6,total_add = 0,cnt_ready = 0;
		int[] arr = new int[cnt];
		int[] arr_ready = new int[cnt];//ready item
		inter_ready_log = string.Empty;
		for(int i=0;i<cnt;i++)
		{
			if (InterReady ((AdInterType)(i)))
			{
				arr_ready[cnt_ready++] = i;
				inter_ready_log += "1";
			} else {
				Debug.LogFormat ("{0} NOT READY!", (AdInterType)(i));
				inter_ready_log += "0";
			}
		}
		Debug.LogFormat ("ready count = {0}",cnt_ready);
		for (int i=0;i<cnt_ready;i++)
		{
			total_add += inter_dist_cn [arr_ready [i]];
			arr [i] = total_add;
		}
		rand = UnityEngine.Random.Range(0, total_add);
		Debug.LogFormat ("inter rand ad = {0} val_add = {1}", rand, total_add);
		for(int i=0;i<cnt_ready;i++)
		{
			if (rand <= arr [i]&&arr_ready[i] < cnt) {
				Debug.LogFormat ("inter gen ad type = {0}", (AdInterType)(arr_ready[i]));
			
				return (AdInterType)(arr_ready[i]);
			}
		}
		return AdInterType.AD_INTER_ADMOB;

	}
	/// <summary>
	/// Same three passes as GenInterCN, but weighted by inter_dist_en. With all ready, totals are
	/// {0,0,30,60,90,90}: rand 0 yields type 0, and rand 45 yields type 3.
	/// </summary>
	AdInterType GenInterEN()
	{
		int rand,cnt = 6,total_add = 0,cnt_ready = 0;
		int[] arr = new int[cnt];
		int[] arr_ready = new int[cnt];//ready item
		inter_ready_log = string.Empty;
		for(int i=0;i<cnt;i++)
		{
			if (InterReady ((AdInterType)(i)))
			{
				arr_ready[cnt_ready++] = i;
				inter_ready_log += "1";
			} else {
				Debug.LogFormat ("{0} NOT READY!", (AdInterType)(i));
				inter_ready_log += "0";
			}
		}
		Debug.LogFormat ("ready count = {0}",cnt_ready);
		for (int i=0;i<cnt_ready;i++)
		{
			total_add += inter_dist_en [arr_ready [i]];
			arr [i] = total_add;
		}
		rand = UnityEngine.Random.Range(0, total_add);
		Debug.LogFormat ("inter rand ad = {0} val_add = {1}", rand, total_add);
		for(int i=0;i<cnt_ready;i++)
		{
			if (rand <= arr [i]&&arr_ready[i] < cnt) {
				Debug.LogFormat ("inter gen ad type = {0}", (AdInterType)(arr_ready[i]));

				return (AdInterType)(arr_ready[i]);
			}
		}
		return AdInterType.AD_INTER_ADMOB;

	}



	//new show banner
	public void ShowADBanner(BannerAlign by)
	{
		// When removed, it also hides an Admob banner that may already be on screen, instead of
		// only returning.
		if (ad_removed) {
			Debug.Log ("--ad removed, no banner show");
			Admob.instance.HideBanner();
			return;
		}
		Debug.Log ("--ad not removed ,banner show");
		int y_offset=0;
		if (by == BannerAlign.BOTTOM_Y_0) {
			y_offset = 0;
		} else if (by == BannerAlign.BOTTOM_Y_15) {
			y_offset = -15;
		}
		Debug.LogFormat ("--screen width {0}",Screen.width);
		// Admob.ShowBanner builds and loads the banner itself if Init has not created one.
		Admob.instance.ShowBanner ();


	}

	//new show inter
	public void ShowADInter()
	{
		if (ad_removed) {
			return;
		}
		// Draws 0..99: 0..49 go to Chartboost and 50..99 to Admob. Chartboost's show is called
		// even when nothing is cached, right after requesting a cache. Admob shows only a loaded
		// ad; otherwise it requests one and shows nothing this call.
		int type = UnityEngine.Random.Range (0, 100);
		if (type < 50) {
			if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {
				Debug.Log ("chartboost inter ready");
			} else {
				Debug.Log ("chartboost inter NOT ready");
				Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			}
			Chartboost.showInterstitial (CBLocation.HomeScreen);
		}else
		if (Admob.instance.IsInsterstitialReady ()) {
			Debug.Log ("admob inter ready to show!");
			Admob.instance.ShowInterstitial ();
		} else {
			Debug.Log ("admob inter ready to load!");
			Admob.instance.LoadInterstitial ();
		}

	}

	public void LoadADInter()
	{
	}


	/// <summary>
	/// Returns early once ads are removed. BuyCallback therefore calls this before SaveAdRemove so
	/// the banners still get hidden.
	/// </summary>
	public void RemoveADBanner()
	{
		if (ad_removed) {
			return;
		}
		AdBridge.instance.Remove_Banner_Baidu ();
		AdBridge.instance.Remove_Banner_GDT ();
		Admob.instance.HideBanner ();

	}

	/// <summary>
	/// Formatted as ready flags, a colon, then the generation log, e.g. "101111:" when the second
	/// log is empty.
	/// </summary>
	public string InterLog()
	{
		return inter_ready_log + ":" + inter_gen_log;
	}
}
