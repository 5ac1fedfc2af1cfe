/*
 * Drives the endless-mode UI buttons: pause and continue, tool selection, tool purchase panels,
 * rewarded-video grants, reborn offers and game over. Tool counts live in StaticVariable and are
 * written to PlayerPrefs after each change here. Update refreshes the count labels, the free-video
 * cooldown labels, the reborn countdown and the mute state every frame. Opening a purchase panel
 * sets GridCreater.Instance.isStopGame and disables the pause button and the background collider;
 * closing the panel or receiving a reward undoes all three. Rewarded videos go through VideoAD,
 * which is given a reward callback and a fail callback before ShowADVideo is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManagerOfEndlessMode : MonoBehaviour
{
	public Button ResetButton;
	public Button CrossButton;
	public GameObject SoundOnButton;
	public AudioSource buttonSource;
	public RuntimeAnimatorController commentController = null;
	public RuntimeAnimatorController pauseController = null;
	public RuntimeAnimatorController purchaseResetToolUIController = null;
	public RuntimeAnimatorController purchaseCrossToolUIController = null;
	public GameObject purchaseResetBlockButtonUI;
	public GameObject purchaseCrossButton;
	public Text crossVideoTimeText;
	public GameObject crossFreeBtn;
	public Text resetVideoTimeText;
	public GameObject resetFreeBtn;
	public GameObject gameOnUI;
	public GameObject commentUI;
	public Button pauseButton;
	public GameObject pauseForFirstUI;
	public GameObject pauseUI;
	public GameObject gameUI;
	public GameObject rewardText;
	public Text crossToolCountText;
	public Text resetToolCountText;
	public Text countDownText;
	/// <summary>
	/// Cooldown in seconds between free rewarded videos for each tool, measured against the
	/// timestamp saved by the reward callbacks.
	/// </summary>
	private int videoTime = 300;
	public float resetPurchaseforFreeTime = 300;
	/// <summary>
	/// Reborn countdown in seconds, lowered in Update while LevelManager.readyToCountDown is set;
	/// the label shows the truncated value, so 10.5 reads "10" for the first half second.
	/// </summary>
	public float countDownTime = 10.5f;
	public bool startToCountTimeForReset;
	public bool startToCountTimeForCross;
	public bool activeResetTool = false;
	/// <summary>
	/// True while the cross tool is armed; the count is only lowered in Update once GameController
	/// reports the tool was used.
	/// </summary>
	public bool activeCorssTool = false;
	/// <summary>
	/// Static, so it keeps its value across scene loads.
	/// </summary>
	public static bool isEndlessMode = false;

	private static ButtonManagerOfEndlessMode mInstance;

	void Awake()
	{
		// The last instance to wake replaces the static reference, and Instance returns null
		// before any Awake has run.
		mInstance = this;

		// A value of 3 shows the first-time pause overlay and stops the game; it is then set to 1
		// so ClickContinueButton can close the tutorial. A 1 found here was left by a game quit on
		// the overlay, so it shows again.
		if (PlayerPrefs.GetInt("showHowToPlay") == 3 || PlayerPrefs.GetInt("showHowToPlay") == 1)  
		{   
			pauseForFirstUI.SetActive(true);
			GridCreater.Instance.isStopGame = true;
			PlayerPrefs.SetInt ("showHowToPlay", 1);
		}
    
		// 获取剩余的reset 道具与cross 道具数量   
		crossToolCountText = crossToolCountText.GetComponent<Text>();   
		resetToolCountText = resetToolCountText.GetComponent<Text>();    
		// StaticVariable already holds the counts when the scene wakes; Update rewrites these
		// labels every frame afterwards.
		crossToolCountText.text = StaticVariable.crossToolCount.ToString();   
		resetToolCountText.text = StaticVariable.resetToolCount.ToString();
	}

	public static ButtonManagerOfEndlessMode Instance
	{
		get
		{
			return mInstance;
		}

	}
    
	/// <summary>
	/// Destroying the Animator lets the matching Play method add a fresh one later, which starts
	/// the animation over from its default state.
	/// </summary>
	public void DeletepurchaseCrossToolUIAnimator()
	{
		var tempAnimator = purchaseCrossButton.GetComponent<Animator>();
		if (tempAnimator != null) {
			Destroy (tempAnimator);
		}
	}

	public void DeletepurchaseResetToolUIAnimator()
	{
		var tempAnimator = purchaseResetBlockButtonUI.GetComponent<Animator>();
		if (tempAnimator != null) {
			Destroy (tempAnimator);
		}
	}

	public void DeletePauseAnimator()
	{
		var tempAnimator = pauseUI.GetComponent<Animator>();
		if (tempAnimator != null) {
			Destroy (tempAnimator);
		}
	}

	/// <summary>
	/// The Play methods add an Animator only when none is present, so repeated calls do not restart
	/// a running animation. Destroy takes effect at the end of the frame, so a Play call made in
	/// the same frame as a Delete still finds the old component and adds nothing.
	/// </summary>
	public void PlayCommentAnimator()
	{
		var tempAnimator = commentUI.GetComponent<Animator>();
		if (tempAnimator == null) {
			var tempUIAnimator = commentUI.AddComponent<Animator> ();
			tempUIAnimator.runtimeAnimatorController = commentController;
			// Unscaled time keeps the panel animation running even if Time.timeScale is zero.
			commentUI.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}

	public void DeleteCommentAnimator()
	{
		var tempAnimator = commentUI.GetComponent<Animator>();
		if (tempAnimator != null) {
			Destroy (tempAnimator);
		}
	}

	public void PlaypurchaseCrossToolUIAnimator()
	{
		var tempAnimator = purchaseCrossButton.GetComponent<Animator>();
		if (tempAnimator == null) {
			var tempUIAnimator = purchaseCrossButton.AddComponent<Animator> ();
			tempUIAnimator.runtimeAnimatorController = purchaseCrossToolUIController;
			purchaseCrossButton.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}

	public void PlaypurchaseResetToolUIAnimator()
	{
		var tempAnimator = purchaseResetBlockButtonUI.GetComponent<Animator>();
		if (tempAnimator == null) {
			var tempUIAnimator = purchaseResetBlockButtonUI.AddComponent<Animator> ();
			tempUIAnimator.runtimeAnimatorController = purchaseResetToolUIController;
			purchaseResetBlockButtonUI.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}

	public void PlayPauseAnimator()
	{
		var tempAnimator = pauseUI.GetComponent<Animator>();
		if (tempAnimator == null) {
			var tempUIAnimator = pauseUI.AddComponent<Animator> ();
			tempUIAnimator.runtimeAnimatorController = pauseController;
			pauseUI.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}

	void Start()
	{
		// 预加载插屏广告
		Admob.instance.LoadInterstitial (); 
	}

	//////////////////////////// 插屏广告  //////////////

	public void ShowADInter()
	{
		AdsManager.instance.ShowADInter();
	}
    
	///////  视频广告 ////////////
	private void addCrossToolButtonForFreeCount()
	{
		if (LanguageManager.isChineseLanguage) {
			VideoAD.instance.PopTip ("获得3个道具");   
		} else {
			VideoAD.instance.PopTip ("Get 3 Items");   
		}
		VideoAD.instance.LoadingInactive ();   
		StaticVariable.crossToolCount += 3;   
		PlayerPrefs.SetInt ("CrossToolCount", StaticVariable.crossToolCount);   
		purchaseCrossButton.SetActive (false);   
		pauseButton.GetComponent<Button> ().interactable = true;   
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
		// The key "videoTimecross" is what ShowVideoTime("cross") reads by joining "videoTime" and
		// the tool name, which starts the cooldown.
		PlayerPrefs.SetInt ("videoTimecross", GetSecFrom2015 ());   
		GridCreater.Instance.isStopGame = false;
	}

	/// <summary>
	/// Same as the cross reward, but for the reset tool and its panel. It writes "videoTimereset",
	/// the key ShowVideoTime("reset") reads.
	/// </summary>
	private void addResetToolButtonForFreeCount()
	{
		if (LanguageManager.isChineseLanguage) {
			VideoAD.instance.PopTip ("获得3个道具");   
		} else {
			VideoAD.instance.PopTip ("Get 3 Items");   
		}
		VideoAD.instance.LoadingInactive ();   
		StaticVariable.resetToolCount += 3;   
		PlayerPrefs.SetInt ("ResetToolCount", StaticVariable.resetToolCount);
		purchaseResetBlockButtonUI.SetActive (false);   
		pauseButton.GetComponent<Button> ().interactable = true;   
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
		PlayerPrefs.SetInt ("videoTimereset", GetSecFrom2015 ());   
		GridCreater.Instance.isStopGame = false;
	}

	// 显示视频广告剩余倒计时
	private void ShowVideoTime(string toolTypeName)
	{
		if (PlayerPrefs.GetInt ("videoTime" + toolTypeName) == 0) {
			return;
		}
         
		if (toolTypeName == "reset") {
			if (GetSecFrom2015 () > PlayerPrefs.GetInt ("videoTime" + toolTypeName) + videoTime) {
				// The activeSelf checks make SetActive run only when the state actually changes.
				if (!resetFreeBtn.gameObject.activeSelf) {
					resetFreeBtn.SetActive (true);
					resetVideoTimeText.gameObject.SetActive (false);
				} 
			} else {
				int tempSec = GetSecFrom2015 () - PlayerPrefs.GetInt ("videoTime" + toolTypeName);
				int tempMinutes = (videoTime - tempSec) / 60;
				int tempSeconds = videoTime - tempSec - tempMinutes * 60;
				if (!resetVideoTimeText.gameObject.activeSelf) {
					resetVideoTimeText.gameObject.SetActive (true);
					resetFreeBtn.SetActive (false);
				}
				resetVideoTimeText.text = string.Format ("{0:D2}:{1:D2}", tempMinutes, tempSeconds);
			}
		}
		if (toolTypeName == "cross") {
			if (GetSecFrom2015 () > PlayerPrefs.GetInt ("videoTime" + toolTypeName) + videoTime) {
				if (!crossFreeBtn.gameObject.activeSelf) {
					crossFreeBtn.SetActive (true);
					crossVideoTimeText.gameObject.SetActive (false);
				}
			} else {
				int tempSec = GetSecFrom2015 () - PlayerPrefs.GetInt ("videoTime" + toolTypeName);
				int tempMinutes = (videoTime - tempSec) / 60;
				int tempSeconds = videoTime - tempSec - tempMinutes * 60;
				if (!crossVideoTimeText.gameObject.activeSelf) {
					crossVideoTimeText.gameObject.SetActive (true);
					crossFreeBtn.SetActive (false);
				}
				crossVideoTimeText.text = string.Format ("{0:D2}:{1:D2}", tempMinutes, tempSeconds);
			}
		}
	}

	//获取2015年到现在的秒数
	private int GetSecFrom2015()
	{
		int tempSec = 0;
		System.DateTime tempTime = new System.DateTime (2015, 1, 1, 0, 0, 0);
		long tempTick = (System.DateTime.Now.Ticks - tempTime.Ticks) / 10000;
		tempSec = (int)(tempTick / 1000);
		return tempSec; 
	}

	public void ClickPurchaseResetToolButtonForFree()
	{
		buttonSource.Play();
		// The callbacks must be registered before ShowADVideo, because VideoAD calls whichever
		// pair was set last.
		VideoAD.instance.SetRewardCallback (addResetToolButtonForFreeCount); 
		VideoAD.instance.SetFailCallback (addFreeToolFaildCallBack);
		VideoAD.instance.ShowADVideo (); // 视频广告
	}

	/// <summary>
	/// Shared fail callback for both free-tool videos; the purchase panel stays open.
	/// </summary>
	public void addFreeToolFaildCallBack()
	{
		VideoAD.instance.LoadingInactive (); 
		if (LanguageManager.isChineseLanguage) {
			VideoAD.instance.PopTip ("暂无视频资源");   
		} else {
			VideoAD.instance.PopTip ("No resources");   
		}
	}

	public void ClickPurchaseCrossToolButtonForFree()
	{
		buttonSource.Play();
		VideoAD.instance.SetRewardCallback (addCrossToolButtonForFreeCount); 
		VideoAD.instance.SetFailCallback (addFreeToolFaildCallBack);
		VideoAD.instance.ShowADVideo (); 
	}

	// 内购购买reset工具
	public void ClickPurchaseResetToolButton()
	{
		buttonSource.Play();
		// Static flag set with the purchase request.
		isEndlessMode = true; // 无尽模式内购
		IAP.instance.BuyRefreshItem ();
	}

	// 内购购买cross工具
	public void ClickPurchaseCrossToolButton()
	{
		buttonSource.Play();
		IAP.instance.BuyCrossMatchItem ();
		isEndlessMode = true;
	}

	/// <summary>
	/// Declines reborn. It follows the same steps as the countdown timeout in Update: end the game,
	/// hide the grid after 0.8 s and show game over after 1 s. Invoke looks the methods up by name,
	/// so renaming them breaks these calls.
	/// </summary>
	public void ClickNoBtnInRebornUI()
	{
		LevelManager.Instance.EndGame ();
		Invoke ("DisableTheGridCenter", 0.8f);
		// Clearing the flag stops Update from running its own timeout path as well.
		LevelManager.Instance.readyToCountDown = false;
		buttonSource.Play();
		LevelManager.Instance.rebornUI.SetActive (false);
		Invoke ("ShowGameOverUI", 1f);
	}

	// 重生 call back
	public void RebornCallBack()
	{
		VideoAD.instance.LoadingInactive();   
		Debug.Log ("reborn call back successed");
		LevelManager.isShowRebornUI = true;
		// Blocks are looked up by grid index 0..gridCount-1, and missing keys are skipped.
		for (int i = 0; i < GridCreater.Instance.gridCount; i++) {
			if (BlockCreater.Instance.IdDic.ContainsKey (i)) {
				Destroy (BlockCreater.Instance.IdDic[i]);
			}
		}
		// Restores the grid timer and level statics from the snapshot in StaticVariable, and
		// carries the current score through the scene reload in savedScorePoint.
		GridCreater.resetTimer = StaticVariable.awakeResetTimer;
		GridCreater.updateLevel = StaticVariable.awakeUpdateLevel;
		GridCreater.updateCount = StaticVariable.awakeUpdateCount;
		StaticVariable.savedScorePoint = GameController.Instance.totalPoint;
		SceneManager.LoadScene ("EndlessMode");
	}

	/// <summary>
	/// ClickYesBtnInRebornUI paused the countdown; setting the flag again resumes it from where it
	/// stopped, because countDownTime is not reset.
	/// </summary>
	public void RebornFailCallBack()
	{
		if (LanguageManager.isChineseLanguage) {
			VideoAD.instance.PopTip("暂无视频资源");           
		} else {
			VideoAD.instance.PopTip("No resources");           
		}
		VideoAD.instance.LoadingInactive();   
		LevelManager.Instance.readyToCountDown = true;
	}

	public void ClickYesBtnInRebornUI()
	{
		LevelManager.Instance.readyToCountDown = false;
		buttonSource.Play();
		VideoAD.instance.SetRewardCallback (RebornCallBack); 
		VideoAD.instance.SetFailCallback (RebornFailCallBack);
		VideoAD.instance.ShowADVideo (); 
	}

	/// <summary>
	/// Grants 10 reset tools and closes the reset purchase panel, undoing the pause that
	/// ClickResetToolButton applied when the count reached zero.
	/// </summary>
	public void AddResetToolButtonCount()
	{
		StaticVariable.resetToolCount += 10;
		PlayerPrefs.SetInt ("ResetToolCount", StaticVariable.resetToolCount);
		purchaseResetBlockButtonUI.SetActive (false);
		pauseButton.interactable = true;
		GridCreater.Instance.isStopGame = false;
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
	}

	/// <summary>
	/// Cross-tool counterpart of AddResetToolButtonCount.
	/// </summary>
	public void AddCrossToolBtnCount()
	{
		StaticVariable.crossToolCount += 10;
		PlayerPrefs.SetInt ("CrossToolCount", StaticVariable.crossToolCount);
		purchaseCrossButton.SetActive (false);
		pauseButton.interactable = true;
		GridCreater.Instance.isStopGame = false;
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
	}

	public void ClickReplayButton()
	{
		buttonSource.Play();
		// Puts the static progress back to first-level values before reloading; without this, the
		// reloaded scene would keep the previous run's timer, level and score.
		StaticVariable.savedScorePoint = 0;
		GridCreater.resetTimer = float.Parse (GridCreater.listRefreshTime[0]);
		GridCreater.updateLevel = 1;
		GridCreater.updateCount = 0;
		LevelManager.levelCount = 0;
		LevelManager.isShowRebornUI = false;
		// Time.timeScale is global and survives scene loads, so it is set back to 1 here.
		Time.timeScale = 1;   
		SceneManager.LoadScene ("EndlessMode");
	}

	public void ClickHomeButton()
	{
		buttonSource.Play();
		SceneManager.LoadScene ("Main");
	}

	public void ClickContinueButton()
	{
		buttonSource.Play();
		ResetButton.interactable = true;
		CrossButton.interactable = true;
		gameOnUI.GetComponent<Image>().enabled = false;
		GridCreater.Instance.isStopGame = false;

		// 首次学习提示条 关闭进入游戏
		if (PlayerPrefs.GetInt ("showHowToPlay") == 1)  

		{      
			Destroy (pauseForFirstUI);
			PlayerPrefs.SetInt ("showHowToPlay", 2);
			GridCreater.Instance.isCloseTeachUI = true;
		} 
		else  
		{   
			// Only this branch re-enables the background collider, which ClickPauseButton
			// disabled; the tutorial overlay never disabled it.
			pauseUI.SetActive (false);
			LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
		} 

		// 关闭ui动画
		DeletePauseAnimator();
	}

	public void ClickPauseButton()
	{
		// 播放ui动画
		PlayPauseAnimator();
		buttonSource.Play ();
		// Disabling the tool buttons and the background collider keeps taps from reaching the
		// board while paused. isStopGame is set last, after the interstitial request.
		ResetButton.interactable = false;
		CrossButton.interactable = false;
		gameOnUI.GetComponent<Image>().enabled = true;
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = false;
		pauseUI.SetActive (true);
		ShowADInter ();
		GridCreater.Instance.isStopGame = true;
	}

	public void ClickCloseBtnInCommentUI()
	{
		DeleteCommentAnimator ();
		commentUI.SetActive (false);
	}

	public void ClickYesBtnInCommentUI()
	{
		PlayerPrefs.SetInt ("ShowCommentUICount", -1);
		Rate.instance.RateStar();
		commentUI.SetActive (false);
	}

	public void ClickCrossToolButton()
	{
		// Three cases: arm when unarmed with stock; disarm (silently) when armed; open the
		// purchase panel when unarmed at zero. A negative count matches none of them.
		if (!activeCorssTool && StaticVariable.crossToolCount > 0) 
		{
			buttonSource.Play();
			activeCorssTool = true;
			CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1);
		} 
		else if (activeCorssTool) 
		{
			activeCorssTool = false;
			CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		} 
		else if (StaticVariable.crossToolCount == 0) 
		{
			buttonSource.Play();
			GridCreater.Instance.isStopGame = true;
			pauseButton.GetComponent<Button>().interactable = false;
			LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = false;
			PlaypurchaseCrossToolUIAnimator();
			purchaseCrossButton.SetActive (true);
		}
	}

	public void ClickResetToolButton()
	{
		// Unlike the cross tool, a reset is paid for on the press itself, and any armed cross tool
		// is disarmed first. While activeResetTool is true and stock remains, the press does
		// nothing.
		if (!activeResetTool && StaticVariable.resetToolCount > 0) 
		{
			if (activeCorssTool) 
			{
				activeCorssTool = false;
				CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			}
      
			StaticVariable.resetToolCount--;
			PlayerPrefs.SetInt ("ResetToolCount", StaticVariable.resetToolCount);
			activeResetTool = true;
		} 
		else if (StaticVariable.resetToolCount == 0) 
		{
			buttonSource.Play();
			GridCreater.Instance.isStopGame = true;
			pauseButton.GetComponent<Button>().interactable = false;
			LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = false;
			PlaypurchaseResetToolUIAnimator();
			purchaseResetBlockButtonUI.SetActive (true);
		}
	}

	public void ClickBackButtonInPurchaseResetToolUI()
	{
		DeletepurchaseResetToolUIAnimator ();
		buttonSource.Play();
		GridCreater.Instance.isStopGame = false;
		pauseButton.GetComponent<Button>().interactable = true;
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
		purchaseResetBlockButtonUI.SetActive (false);
	}

	/// <summary>
	/// Unity calls this only when a collider on this GameObject is clicked; the click disarms the
	/// cross tool.
	/// </summary>
	void OnMouseDown()
	{
		if (activeCorssTool) 
		{
			activeCorssTool = false;
			CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		}
	}

	public void ClickBackButtonInPurchaseCrossToolUI()
	{
		DeletepurchaseCrossToolUIAnimator ();
		buttonSource.Play();
		GridCreater.Instance.isStopGame = false;
		pauseButton.GetComponent<Button>().interactable = true;
		LevelManager.Instance.backGround.transform.GetComponent<Collider2D> ().enabled = true;
		purchaseCrossButton.SetActive (false);
	}

	void Update()   
	{    
		ShowVideoTime("cross");    
		ShowVideoTime("reset");    
		// 如果玩家此时死亡的话 启动复活倒计时    
		if (LevelManager.Instance.readyToCountDown && countDownTime > 0)    
		{
			countDownTime -= Time.deltaTime;     
			countDownText.text = ((int)countDownTime).ToString();    
		}    
		// 若10秒内没有看广告复活 则进入游戏结束界面    
		if (LevelManager.Instance.readyToCountDown && countDownTime <= 0)    
		{      
			LevelManager.Instance.EndGame ();      
			Invoke ("DisableTheGridCenter", 0.8f);     
			LevelManager.Instance.rebornUI.SetActive (false);     
			Invoke ("ShowGameOverUI", 1f);     
			LevelManager.Instance.readyToCountDown = false;   
		}    
		// The mute state of every listed source is forced each frame to follow
		// ButtonManager.isClickSoundOff, so a change made elsewhere shows up by the next frame.
		if (ButtonManager.isClickSoundOff) 
		{    
			buttonSource.mute = true;    
			SoundController.Instance.clickSource.mute = true;    
			ButtonManager.bgSource.mute = true;    
			SoundController.Instance.CrossToolSource.mute = true;    
			SoundController.Instance.falseSource.mute = true;    
			SoundController.Instance.gameOverSource.mute = true;    
			SoundController.Instance.guoDuLanSource.mute = true;    
			SoundController.Instance.resetToolSource.mute = true;   
		} 
		else 
		{   
			buttonSource.mute = false;    
			SoundController.Instance.clickSource.mute = false;    
			SoundController.Instance.CrossToolSource.mute = false;    
			ButtonManager.bgSource.mute = false;    
			SoundController.Instance.falseSource.mute = false;    
			SoundController.Instance.gameOverSource.mute = false;    
			SoundController.Instance.guoDuLanSource.mute = false;    
			SoundController.Instance.resetToolSource.mute = false;   
		}    
		// GameController raises this flag after a cross tool is used; consuming it here removes
		// exactly one tool per use and clears the flag so the next frame does not subtract again.
		if (GameController.Instance.isUseCorssTool)    
		{    
			StaticVariable.crossToolCount -= 1; 
			PlayerPrefs.SetInt ("CrossToolCount", StaticVariable.crossToolCount);    
			GameController.Instance.isUseCorssTool = false;   
		}    
		resetToolCountText.text = StaticVariable.resetToolCount.ToString();    
		crossToolCountText.text = StaticVariable.crossToolCount.ToString();   
	}

	public void DisableTheGridCenter()
	{
		LevelManager.Instance.gridCenter.SetActive (false);
	}

	public void ShowGameOverUI()
	{
		// Runs 1 s after the game ends (via Invoke). It shows the comment prompt and the game-over
		// panel, adds the new-record background when LevelManager reports one, and then requests
		// LevelManager's ads.
		LevelManager.Instance.ShowCommentUI();
		SoundController.Instance.gameOverSource.Play ();
		LevelManager.Instance.toolButton.SetActive (false);
		gameOnUI.SetActive (false);
		LevelManager.Instance.gameOverUI.SetActive (true);
		if (LevelManager.Instance.isCreateNewRecord)
		{
			LevelManager.Instance.newBG.SetActive (true);
		}
        
		LevelManager.Instance.ShowAds ();
	}
}
