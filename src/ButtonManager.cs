/*
 * Runs the title screen: it switches between an endless-mode panel and a challenge-mode panel,
 * animates each switch, and sends button presses to scenes, settings, sound and leaderboards. Each
 * intro animation is an Animator that a Play method adds to gameStartUI and that the matching
 * Delete method destroys later through Invoke. Update watches for that Animator, disables the menu
 * buttons while it exists and enables them again once it is gone. The sound setting is kept in
 * PlayerPrefs key "Sound" and in the static isClickSoundOff, and Update applies it to both audio
 * sources every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class ButtonManager : MonoBehaviour
{
	public 	 RuntimeAnimatorController 	settingController;
	public	 RuntimeAnimatorController  challengeModeController;
	public	 RuntimeAnimatorController  challengeButtonController;
	public	 RuntimeAnimatorController  endlessModeController;
	public	 RuntimeAnimatorController  endlessButtonController;


	/// <summary>
	/// Records whether Update has currently disabled the buttons, so the disable and enable passes
	/// each run once per animation rather than every frame.
	/// </summary>
	public   bool enableToTouchBtn;
	/// <summary>
	/// Static, so the mute state carries across scene loads; Update reads it every frame.
	/// </summary>
	public 	 static bool isClickSoundOff;

	/// <summary>
	/// Seconds before an added intro Animator is destroyed; Awake waits this plus 0.25.
	/// </summary>
	public   float deleteTime=1.3f;
	/// <summary>
	/// Static, so coming back to this scene reopens whichever mode panel was last shown; it starts
	/// as endless.
	/// </summary>
	public   static bool isShowEndlessMode=true;

	public 	 Button  	leaderboards_Btn;
	public   Button 	setting_Btn;
	public   Button  	comment_Btn;
	public   Button  	moregames_Btn;
	public 	 GameObject SoundOnButton;
	public 	 GameObject SoundOffButton;
	public 	 AudioSource buttonSource;
	public	 AudioSource BGSource;
	/// <summary>
	/// Static copy of the background music, created once from BGSource and kept alive across
	/// scenes.
	/// </summary>
	public 	 static AudioSource bgSource;
	public 	 GameObject removeBtn;
	public 	 GameObject restoreBtn;


	public GameObject commentUI;

	public GameObject gameStartUI;
	public GameObject settingUI;

	public GameObject challengeMode;
	public GameObject endlessModeButton;
	public GameObject endlessMode;
	public GameObject challengeModeButton;
	public Text text;

	public void PlaySettingAnimator()
	{
		// Adds an Animator only if none exists, so repeated calls never stack controllers;
		// DeleteSettingAnimator removes it again.
		Animator PlayUIAnimator=settingUI.GetComponent<Animator>();
		if(PlayUIAnimator == null)
		{
			settingUI.AddComponent<Animator>().runtimeAnimatorController=settingController;
		}
	}
	public void DeleteSettingAnimator()
	{
		Animator PlayUIAnimator=settingUI.GetComponent<Animator>();
		if(PlayUIAnimator!=null)
		{
			Destroy(PlayUIAnimator);
		}
	}
	public void DeleteGameStartAnimatorOfChallengeMode()
	{
		Animator DeleteUIAnimator=gameStartUI.GetComponent<Animator>();
		if(DeleteUIAnimator!=null)
		{
			Destroy(DeleteUIAnimator);
		}
	}
	/// <summary>
	/// All Play and Delete pairs share the one Animator slot on gameStartUI, so a Play does nothing
	/// until the previous Delete has run; callers delete first for that reason.
	/// </summary>
	public void PlayGameStartAnimatorOfChallengeMode()
	{
		Animator PlayUIAnimator=gameStartUI.GetComponent<Animator>();
		if(PlayUIAnimator == null)
		{
			gameStartUI.AddComponent<Animator>().runtimeAnimatorController=challengeModeController;
		}
	}
	public void DeleteGameStartAnimatorOfEndlessMode()
	{
		Animator DeleteUIAnimator=gameStartUI.GetComponent<Animator>();
		if(DeleteUIAnimator!=null)
		{
			Destroy(DeleteUIAnimator);
		}
	}
	public void PlayGameStartAnimatorOfEndlessMode()
	{
		Animator PlayUIAnimator=gameStartUI.GetComponent<Animator>();
		if(PlayUIAnimator == null)
		{
			gameStartUI.AddComponent<Animator>().runtimeAnimatorController=endlessModeController;
		}
	}
	public void DeleteGameStartAnimatorOfEndlessBtn()
	{
		Animator DeleteUIAnimator=gameStartUI.GetComponent<Animator>();
		if(DeleteUIAnimator!=null)
		{
			Destroy(DeleteUIAnimator);
		}
	}
	public void PlayGameStartAnimatorOfEndlessBtn()
	{
		Animator PlayUIAnimator=gameStartUI.GetComponent<Animator>();
		if(PlayUIAnimator == null)
		{
			gameStartUI.AddComponent<Animator>().runtimeAnimatorController=endlessButtonController;
		}
	}
	public void DeleteGameStartAnimatorOfChallengeBtn()
	{
		Animator DeleteUIAnimator=gameStartUI.GetComponent<Animator>();
		if(DeleteUIAnimator!=null)
		{
			Destroy(DeleteUIAnimator);
		}
	}
	public void PlayGameStartAnimatorOfChallengeBtn()
	{
		Animator PlayUIAnimator=gameStartUI.GetComponent<Animator>();
		if(PlayUIAnimator == null)
		{
			gameStartUI.AddComponent<Animator>().runtimeAnimatorController=challengeButtonController;
		}
	}
	void Awake()
	{
		// Invoke runs on scaled time, so the delayed Delete calls below would never fire if an
		// earlier scene had left timeScale at 0.
		Time.timeScale=1;
		// Defaults are written only on first launch; later launches keep the stored values.
		if(!PlayerPrefs.HasKey("showHowToPlay"))
		{
			PlayerPrefs.SetInt("showHowToPlay",3);
		}
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound",1);
		}
		if(!PlayerPrefs.HasKey("ShowCommentUICount"))
		{
			PlayerPrefs.SetInt("ShowCommentUICount",0);
		}
		if(!PlayerPrefs.HasKey("ResetToolCount"))
		{
			PlayerPrefs.SetInt("ResetToolCount",10);
		}
		if(!PlayerPrefs.HasKey("CrossToolCount"))
		{
			PlayerPrefs.SetInt("CrossToolCount",10);
		}
		// On first run these read the 10 tools set just above.
		StaticVariable.resetToolCount=PlayerPrefs.GetInt("ResetToolCount");
		StaticVariable.crossToolCount=PlayerPrefs.GetInt("CrossToolCount");

		print("adsmanager ad_removed   :" + AdsManager.instance.ad_removed);
		// Both purchase buttons are hidden once ads are removed.
		if(AdsManager.instance.ad_removed )
		{	
			removeBtn.SetActive(false);
			restoreBtn.SetActive(false);

		}
		else
		{
			removeBtn.SetActive(true);
			restoreBtn.SetActive(true);

		}	
		
		if(isShowEndlessMode)
		{
			DeleteGameStartAnimatorOfChallengeMode();
			PlayGameStartAnimatorOfEndlessMode();
			endlessMode.SetActive(true);
			challengeMode.SetActive(false);

			// With the default deleteTime of 1.3 the Animator is destroyed after 1.55 seconds, and
			// Update then enables the buttons.
			Invoke("DeleteGameStartAnimatorOfEndlessMode",deleteTime+0.25f);	
		}
		else
		{
			DeleteGameStartAnimatorOfEndlessMode();
			PlayGameStartAnimatorOfChallengeMode();
			endlessMode.SetActive(false);
			challengeMode.SetActive(true);

			Invoke("DeleteGameStartAnimatorOfChallengeMode",deleteTime+0.25f);			
		}

		if(PlayerPrefs.GetInt("Sound")==0)
		{
			isClickSoundOff=true;
		}
		else
		{
			isClickSoundOff=false;
		}
		// Resets shared game state so a new run starts from level 0, a zero score and a 5 second
		// grid timer.
		LevelManager.levelCount=0;
		StaticVariable.savedScorePoint=0;
		GridCreater.updateCount=0;
		GridCreater.resetTimer=5f;
		GridCreater.updateLevel=1;
		// Checked because bgSource is static: on a later visit to this scene the existing copy is
		// reused instead of starting a second music track.
		if(bgSource==null)
		{
			bgSource=Instantiate(BGSource);
		}
		DontDestroyOnLoad(bgSource);

		LevelManager.isShowRebornUI=false;
	}

	public void ClickLeaderBoardBtn()
	{
		int allScore=0;
		// Sums keys "0Score" to "99Score"; a level with no stored key adds 0.
		for(int i=0;i<100;i++)
		{
			allScore+=PlayerPrefs.GetInt(i+"Score");
		}
		Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Score"), Leaderboard.ENDLESS_BEST_SCORE);
		Leaderboard.instance.ReportScore(allScore, Leaderboard.LEVEL_TAOTAL_SCORE);

		Leaderboard.instance.ShowLeaderboard();

	}

	public void OnClickedOfChallengeButtonInEndlessMode()
	{
		// The endless intro Animator has to be gone before the challenge button Animator can be
		// added to the same object.
		DeleteGameStartAnimatorOfEndlessMode();//删除无尽模式的界面旋转动画
		buttonSource.Play();
		isShowEndlessMode=false;
		challengeMode.SetActive(true);
		endlessMode.SetActive(false);
		PlayGameStartAnimatorOfChallengeBtn();

		// Uses plain deleteTime here, without the extra 0.25 that Awake adds.
		Invoke("DeleteGameStartAnimatorOfChallengeBtn",deleteTime);
	}
	public void OnClickedOfEndlessButtonInChallengeMode()
	{		
		DeleteGameStartAnimatorOfChallengeMode();//删除计时模式的界面旋转动画
		buttonSource.Play();
		isShowEndlessMode=true;
		challengeMode.SetActive(false);
		endlessMode.SetActive(true);
		PlayGameStartAnimatorOfEndlessBtn();

		Invoke("DeleteGameStartAnimatorOfEndlessBtn",deleteTime);
	}
	public void OnClickedOfChallengeModeButton()
	{
		buttonSource.Play();
		SceneManager.LoadScene("LevelChoice");
	}
	public void OnClickedOfEndlessModeButton()
	{
		buttonSource.Play();
		SceneManager.LoadScene("EndlessMode");
	}
	public void OnClickedOfSettingButton()
	{
		buttonSource.Play();
		gameStartUI.SetActive(false);
		settingUI.SetActive(true);
		PlaySettingAnimator();
		// The setting animation is removed after a fixed 1 second.
		Invoke("DeleteSettingAnimator",1);
	}
	public void OnClickedOfSoundButton()
	{
		// Turns sound off and plays no click; Update mutes both sources and swaps the sound
		// buttons on the next frame.
		isClickSoundOff=true;
		PlayerPrefs.SetInt("Sound",0);
	}
	public void OnClickedOfSoundOffButton()
	{
		buttonSource.Play();
		// Turns sound on again; Update unmutes both sources and swaps the sound buttons on the
		// next frame.
		isClickSoundOff=false;
		PlayerPrefs.SetInt("Sound",1);
	}
	public void OnClickedOfHomeButton()
	{
		buttonSource.Play();
		gameStartUI.SetActive(true);
		settingUI.SetActive(false);
		
		// Rebuilds the same panel and intro animation as Awake, but removes it after deleteTime
		// rather than deleteTime plus 0.25.
		if(isShowEndlessMode)
		{
			DeleteGameStartAnimatorOfChallengeMode();
			PlayGameStartAnimatorOfEndlessMode();
			endlessMode.SetActive(true);
			challengeMode.SetActive(false);		
			Invoke("DeleteGameStartAnimatorOfEndlessMode",deleteTime);

		}
		else
		{			
			DeleteGameStartAnimatorOfEndlessMode();
			PlayGameStartAnimatorOfChallengeMode();
			endlessMode.SetActive(false);
			challengeMode.SetActive(true);		
			Invoke("DeleteGameStartAnimatorOfChallengeMode",deleteTime);
		}
	}
	void Start()
	{
		// Requests an interstitial ad ahead of time when the scene starts.
		Admob.instance.LoadInterstitial();
	}
	void Update()
	{
		// Only the Button components are disabled, not their objects, so the menu stays visible
		// during the animation.
		if(gameStartUI.GetComponent<Animator>()!=null && enableToTouchBtn==false)
		{
			endlessModeButton.GetComponent<Button>().enabled=false;
			challengeModeButton.GetComponent<Button>().enabled=false;

			leaderboards_Btn.GetComponent<Button>().enabled=false;
			setting_Btn.GetComponent<Button>().enabled=false;
			comment_Btn.GetComponent<Button>().enabled=false;
			moregames_Btn.GetComponent<Button>().enabled=false;
			enableToTouchBtn=true;
		}
		else if(gameStartUI.GetComponent<Animator>()==null && enableToTouchBtn==true)
		{
			endlessModeButton.GetComponent<Button>().enabled=true;
			challengeModeButton.GetComponent<Button>().enabled=true;

			leaderboards_Btn.GetComponent<Button>().enabled=true;
			setting_Btn.GetComponent<Button>().enabled=true;
			comment_Btn.GetComponent<Button>().enabled=true;
			moregames_Btn.GetComponent<Button>().enabled=true;
			enableToTouchBtn=false;
		}		

		// Applied every frame, so a change to isClickSoundOff from any code shows here on the next
		// frame.
		if(isClickSoundOff==true)
		{
			buttonSource.mute=true;
			bgSource.mute=true;
			SoundOnButton.SetActive(false);
			SoundOffButton.SetActive(true);
		}
		else
		{
			buttonSource.mute=false;
			bgSource.mute=false;
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);
		}
	}
}
