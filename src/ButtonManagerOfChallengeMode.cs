/*
 * Runs the challenge-mode screen's buttons: pausing and resuming, loading the main menu or a
 * replay, moving between levels, muting sound, and the cross and reset tools with their paid and
 * free-video purchase panels. Pausing sets CountTime.Instance.isStopGame, disables the game
 * controller's Collider2D and locks the pause or tool buttons, and each resume path undoes those
 * same steps. Panels animate by getting a fresh Animator when opened and losing it when closed, so
 * each reopen replays from the start. Every frame, Update refreshes the video cooldown labels,
 * applies the shared mute flag to all audio sources and charges a cross tool once the game
 * controller reports one used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class ButtonManagerOfChallengeMode : MonoBehaviour
{
    /// <summary>
    /// Cooldown in seconds between free-video tool rewards. ShowVideoTime adds it to the stored
    /// reward time, so 300 means a five-minute wait.
    /// </summary>
    private int videoTime = 300;

    public Button pauseButton;
    public Button ResetButton;
    public Button CrossButton;

    private int currentLevel;
    public AudioSource ButtonSource;

    public RuntimeAnimatorController levelChoiceUIController;
    public RuntimeAnimatorController LevelUiController;
    public RuntimeAnimatorController commentController;
    public RuntimeAnimatorController pauseController;
    public RuntimeAnimatorController purchaseResetToolUIController;
    public RuntimeAnimatorController purchaseCrossToolUIController;
    public Text crossVideoTimeText;
    public GameObject crossFreeBtn;
    public Text resetVideoTimeText;
    public GameObject resetFreeBtn;

    public GameObject countTime;
    public GameObject congratulationUI; 
    public GameObject purchaseResetBlockButtonUI;
    public GameObject purchaseCrossButton;
    public GameObject pauseForFirstUI;

    public GameObject pauseUI;
    public GameObject gameUI;
    public GameObject gameOverUI;
    public GameObject backGround;
    public GameObject commentUI;
    public GameObject levelChoiceUI;
    public GameObject gameOn;
    public GameObject levelUI;
    public GameObject levelManager;
    public GameObject gameController;
    public GameObject gridCenter;

    public Text crossToolCountText;
    public Text resetToolCountText;

    /// <summary>
    /// Armed state of each tool. The tool buttons and OnMouseDown set and clear these flags.
    /// </summary>
    public bool activeResetTool = false;
    public bool activeCorssTool = false;

    /// <summary>
    /// Set to true whenever a paid tool purchase is started from this screen; nothing in this class
    /// sets it back to false.
    /// </summary>
    public static bool isChallengeMode = false;
    private static ButtonManagerOfChallengeMode mInstance = null;
    /// <summary>
    /// Holds the instance assigned in Awake, so other scripts reach these handlers without a scene
    /// lookup.
    /// </summary>
    public static ButtonManagerOfChallengeMode Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
        crossToolCountText = crossToolCountText.GetComponent<Text>();
        resetToolCountText = resetToolCountText.GetComponent<Text>();
        // Seeds both count labels from the shared totals so they are right before the first
        // Update.
        crossToolCountText.text = StaticVariable.crossToolCount.ToString();
        resetToolCountText.text = StaticVariable.resetToolCount.ToString();
    }

    
    // Use this for initialization
    public void Start()
    {
        // A stored value of 3 shows the first-play pause panel; writing 1 makes the continue button
        // take the tutorial-closing branch later. A 1 found here was left by a game quit on that
        // panel, so the panel shows again.
        if (PlayerPrefs.GetInt("showHowToPlay") == 3 || PlayerPrefs.GetInt("showHowToPlay") == 1)
        {
            pauseForFirstUI.SetActive(true);
            CountTime.Instance.isStopGame = true;
            PlayerPrefs.SetInt("showHowToPlay", 1);
        }
        // Requests an interstitial ad load at scene start; the pause button shows an ad later
        // through AdsManager.
        Admob.instance.LoadInterstitial();
    }

    /// <summary>
    /// Adds an Animator only when none exists, which starts the controller from its entry state.
    /// UnscaledTime keeps it playing even when Time.timeScale is 0.
    /// </summary>
    public void PlayLevelChoiceUIAnimator()
    {
        Animator animator = levelChoiceUI.GetComponent<Animator>();

        if (animator == null)
        {
            levelChoiceUI.AddComponent<Animator>().runtimeAnimatorController = levelChoiceUIController;
            levelChoiceUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    /// <summary>
    /// Destroying the component is what lets the matching Play method attach a fresh one and replay
    /// the animation.
    /// </summary>
    public void DeleteLevelChoiceUIAnimator()
    {
        Animator animator = levelChoiceUI.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }
    }

    /// <summary>
    /// Same add-once pattern for the level detail panel, using LevelUiController.
    /// </summary>
    public void PlayLevelUIAnimator()
    {
        Animator animator = levelUI.GetComponent<Animator>();

        if (animator == null)
        {
            levelUI.AddComponent<Animator>().runtimeAnimatorController = LevelUiController;
            levelUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    public void DeleteLevelUIAnimator()
    {
        Animator animator = levelUI.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }

    }

    public void PlayCommentAnimator()
    {
        Animator animator = commentUI.GetComponent<Animator>();

        if (animator == null)
        {
            commentUI.AddComponent<Animator>().runtimeAnimatorController = commentController;
            commentUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    public void DeleteCommentAnimator()
    {
        Animator animator = commentUI.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }

    }
    /// <summary>
    /// The purchase and pause panels use the same pattern: a Play method adds the Animator on open
    /// and a Delete method destroys it on close.
    /// </summary>
    public void DeletepurchaseCrossToolUIAnimator()
    {
        Animator animator = purchaseCrossButton.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }

    }
    public void DeletepurchaseResetToolUIAnimator()
    {
        Animator animator = purchaseResetBlockButtonUI.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }

    }
    public void DeletePauseAnimator()
    {
        Animator animator = pauseUI.GetComponent<Animator>();

        if (animator != null)
        {
            Destroy(animator);
        }

    }
    public void PlaypurchaseCrossToolUIAnimator()
    {
        Animator animator = purchaseCrossButton.GetComponent<Animator>();

        if (animator == null)
        {
            purchaseCrossButton.AddComponent<Animator>().runtimeAnimatorController = purchaseCrossToolUIController;
            purchaseCrossButton.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    public void PlaypurchaseResetToolUIAnimator()
    {
        Animator animator = purchaseResetBlockButtonUI.GetComponent<Animator>();

        if (animator == null)
        {
            purchaseResetBlockButtonUI.AddComponent<Animator>().runtimeAnimatorController = purchaseResetToolUIController;
            purchaseResetBlockButtonUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
    public void PlayPauseAnimator()
    {
        Animator animator = pauseUI.GetComponent<Animator>();

        if (animator == null)
        {
            pauseUI.AddComponent<Animator>().runtimeAnimatorController = pauseController;
            pauseUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }

    //***声音开关 * *
    public void OnClickedOfSoundButton()
    {
        // The flag is read by Update every frame, which mutes every source; the stored 0 keeps the
        // choice for later sessions.
        ButtonManager.isClickSoundOff = true;
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void OnClickedOfSoundOffButton()
    {
        ButtonSource.Play();
        // Clearing the flag lets the next Update unmute all sources; the stored 1 records sound as
        // on.
        ButtonManager.isClickSoundOff = false;
        PlayerPrefs.SetInt("Sound", 1);
    }
    //***声音开关 * *

    //***BackButtonInLevelUI * *
    public void ClickBackButtonInLevelChoice()
    {
        ButtonSource.Play();
        SceneManager.LoadScene("Main");
    }
    //***BackButtonInLevelUI * *



    //** *PlayButtonInLevelUI * *
    public void ClickPlayButtonInLevelUI()
    {
        ButtonSource.Play();

        SceneManager.LoadScene("ChallengeMode");
    }
    //** *Play * *

    //***Back * *

    public void ClickBackButtonInLevel()
    {
        // Swaps animators so the choice panel animates in now, and the level panel replays when it
        // next opens.
        DeleteLevelUIAnimator();
        PlayLevelChoiceUIAnimator();

        ButtonSource.Play();

        // Only one block-type set is on screen. This checks which panel is active and hides its 8
        // double or 7 single sprites, so those arrays must hold at least that many entries.
        if(ShowDetailInLevelUI.Instance.blockTypeForDouble.active)
        for (int i = 0; i < 8; i++)
        {
            SpriteManager.Instance._typesOfDouble[i].SetActive(false);
        }
        else
        for(int i = 0; i < 7; i++)
        {
            SpriteManager.Instance._typesOfSingle[i].SetActive(false);
        }


        levelChoiceUI.SetActive(true);
        levelUI.SetActive(false);
    }
    //***Back * *

    //***ReplayButtonInGameOverUI**
    public void ClickReplayButtonInGameOverUI()
    {
        ButtonSource.Play();
        // Time.timeScale is global and survives scene loads, so it is set back to 1 before
        // reloading.
        Time.timeScale = 1f;
        SceneManager.LoadScene("ChallengeMode");
    }
    //***ReplayButtonInGameOverUI**

    //***LevelChoicrButtonInGameOverUI**
    public void ClickLevelChoiceButtonInGameOverUI()
    {
        ButtonSource.Play();

        // Hides the game-over and game-on layers without loading any scene.
        gameOverUI.SetActive(false);
        gameOn.SetActive(false);
    }
    //***LevelChoicrButtonInGameOverUI**

    public void ShowADInter()
    {
        // Pause calls this by name through Invoke, so renaming it breaks that delayed call.
        AdsManager.instance.ShowADInter();
    }
    //***PauseButtonInGameOnUI***
    public void ClickPauseButtonInGameOnUI()
    {
        ButtonSource.Play();

        // Tool buttons and the controller collider are turned off so no move or tool use lands
        // while paused; ClickContinueButtonInPauseUI turns them back on.
        ResetButton.interactable = false;
        CrossButton.interactable = false;

        CountTime.Instance.isStopGame = true;
        gameOn.GetComponent<Image>().enabled = true;

        gameController.GetComponent<Collider2D>().enabled = false;  

        pauseUI.SetActive(true);

        PlayPauseAnimator();
        // Shows the interstitial one second after pausing. Invoke counts scaled time.
        Invoke("ShowADInter", 1f);

    }
    //***PauseButtonInGameOnUI***
    public void ClickCloseBtnInCommentUI()
    {
        DeleteCommentAnimator();
        ButtonSource.Play();
        commentUI.SetActive(false);
    }
    public void ClickYesBtnInCommentUI()
    {
        // Records -1 before starting the rating flow. This closes the panel without removing its
        // Animator, unlike the close button.
        PlayerPrefs.SetInt("ShowCommentUICount", -1);
        Rate.instance.RateStar();
        commentUI.SetActive(false);
    }

    /// <summary>
    /// Keeps one tool's cooldown label or free button up to date. The stored time is read from key
    /// "videoTime" plus the tool name, so the reward callbacks must write "videoTimereset" and
    /// "videoTimecross".
    /// </summary>
    private void ShowVideoTime(string toolTypeName)
    {

        // A stored 0 means no reward has been recorded yet, so the label and button are left as
        // they are.
        if(PlayerPrefs.GetInt("videoTime" + toolTypeName) == 0)
        {
            return;
        }
        if (toolTypeName == "reset")
        {


            // Once more than videoTime seconds have passed, the free button replaces the
            // countdown. Both objects are toggled only when the state changes.
            if (GetSecFrom2015() > PlayerPrefs.GetInt("videoTime" + toolTypeName) + videoTime)
            {
                if (!resetFreeBtn.gameObject.activeSelf)
                {
                    resetFreeBtn.SetActive(true);
                    resetVideoTimeText.gameObject.SetActive(false);
                }

            }
            else
            {
                // Example: stored 1000 and now 1100 gives relativeTime 100. The remaining 200
                // seconds give minute 3 and second 20, shown as "03:20".
                int relativeTime = GetSecFrom2015() - PlayerPrefs.GetInt("videoTime" + toolTypeName);
                int minute = (videoTime - relativeTime) / 60;
                int second = videoTime - relativeTime - minute * 60;

                if (!resetVideoTimeText.gameObject.activeSelf)
                {
                    resetVideoTimeText.gameObject.SetActive(true);
                    resetFreeBtn.SetActive(false);
                }
                resetVideoTimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);
            }


        }
        // Same logic for the cross tool, with its own key and widgets.
        if (toolTypeName == "cross")
        {
            if (GetSecFrom2015() > PlayerPrefs.GetInt("videoTime" + toolTypeName) + videoTime)
            {
                if (!crossFreeBtn.gameObject.activeSelf)
                {
                    crossFreeBtn.SetActive(true);
                    crossVideoTimeText.gameObject.SetActive(false);
                }

            }
            else
            {
                int relativeTime = GetSecFrom2015() - PlayerPrefs.GetInt("videoTime" + toolTypeName);
                int minute = (videoTime - relativeTime) / 60;
                int second = videoTime - relativeTime - minute * 60;

                if (!crossVideoTimeText.gameObject.activeSelf)
                {
                    crossVideoTimeText.gameObject.SetActive(true);
                    crossFreeBtn.SetActive(false);
                }
                crossVideoTimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);
            }
        }
    }
    /// <summary>
    /// Converts DateTime.Now ticks into whole seconds measured from a fixed reference moment. Ticks
    /// are 100 ns, so dividing by 10000 gives milliseconds, and then by 1000 gives seconds, which
    /// are truncated to int.
    /// </summary>
    private int GetSecFrom2015()
    {
        int total = 0;

        DateTime fromTime = new DateTime(2015, 1, 1, 0, 0, 0);
        long ltime = ((System.DateTime.Now.Ticks - fromTime.Ticks) / 10000);
        total = (int)(ltime / 1000);

        return total;
    }

    /// <summary>
    /// Fail callback shared by both free-tool buttons. It shows a localized tip and hides the
    /// loading indicator, and tool counts stay unchanged.
    /// </summary>
    public void addFreeToolFaildCallBack()
    {
        if (LanguageManager.isChineseLanguage)
        {
            VideoAD.instance.PopTip("暂无视频资源");
        }
        else
        {
            VideoAD.instance.PopTip("No resources");
        }
        VideoAD.instance.LoadingInactive();
    }
    /// <summary>
    /// Reward callback for the cross tool. It grants 3, saves the count, stamps the cooldown start,
    /// closes the purchase panel and resumes the timer and input that opening the panel stopped.
    /// </summary>
    private void addCrossToolButtonForFreeCount()
    {
        if (LanguageManager.isChineseLanguage)
        {
            VideoAD.instance.PopTip("获得3个道具");
        }
        else
        {
            VideoAD.instance.PopTip("Get 3 Items");
        }
        StaticVariable.crossToolCount += 3;
        PlayerPrefs.SetInt("CrossToolCount", StaticVariable.crossToolCount);
        gameController.transform.GetComponent<Collider2D>().enabled = true;
        PlayerPrefs.SetInt("videoTimecross", GetSecFrom2015());

        purchaseCrossButton.SetActive(false);
        this.pauseButton.interactable = true;
        CountTime.Instance.isStopGame = false;
    }
    /// <summary>
    /// Reset-tool version of the reward callback: grants 3, saves to ResetToolCount and stamps
    /// videoTimereset.
    /// </summary>
    private void addResetToolButtonForFreeCount()
    {
        if (LanguageManager.isChineseLanguage)
        {
            VideoAD.instance.PopTip("获得3个道具");
        }
        else
        {
            VideoAD.instance.PopTip("Get 3 Items");
        }
        StaticVariable.resetToolCount += 3;
        PlayerPrefs.SetInt("ResetToolCount", StaticVariable.resetToolCount);
        gameController.transform.GetComponent<Collider2D>().enabled = true;
        PlayerPrefs.SetInt("videoTimereset", GetSecFrom2015());

        purchaseResetBlockButtonUI.SetActive(false);
        this.pauseButton.interactable = true;
        CountTime.Instance.isStopGame = false;
    }

    //***GameControllButtonInPauseUI***
    public void ClickContinueButtonInPauseUI()
    {
        ButtonSource.Play();

        ResetButton.interactable = true;
        CrossButton.interactable = true;

        CountTime.Instance.isStopGame = false;
        gameOn.GetComponent<Image>().enabled = false;

        // A value of 1 means the first-play panel is showing. It is destroyed for good, 2 stops
        // Start from showing it again, and the grid creator is told to close its teaching UI. In
        // this branch the collider and pauseUI are not touched.
        if (PlayerPrefs.GetInt("showHowToPlay") == 1)
        {
            //*************for first playGame
            Destroy(pauseForFirstUI);
            //***************for first playGame
            PlayerPrefs.SetInt("showHowToPlay", 2);
            GridCreaterOfChallengeMode.Instance.isCloseTeachUI = true;
        }
        else {

            // Normal resume turns input back on through LevelManagerOfChallengeMode's controller
            // reference and hides the pause panel.
            LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = true;

            pauseUI.SetActive(false);
        }

        // Removing the Animator makes the next pause replay the panel animation.
        DeletePauseAnimator();
    }
    //***PauseButtonInPauseUI***

    //***HomeButtonInPauseUI***
    public void ClickHomeButtonInPauseUI()
    {
        ButtonSource.Play();
        // Restores the global time scale before leaving, the same as the other scene-changing
        // buttons.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
    //***HomeButtonInPauseUI***

    //***HomeButtonInGameOverUI***
    public void ClickHomeButtonInGameOverUI()
    {
        ButtonSource.Play();
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
    //***HomeButtonInGameOverUI***


    //***HomeButtonIncongratulationUI***
    public void ClickHomeButtonIncongratulationUI()
    {
        ButtonSource.Play();
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
    //***HomeButtonInGameOverUI***


    //***ReplayButtonIncongratulationUI***
    public void ClickReplayButtonIncongratulationUI()
    {
        ButtonSource.Play();
        SceneManager.LoadScene("ChallengeMode");
    }
    //***ReplayButtonIncongratulationUI***
    
    //***NextButtonInPauseUI**
    public void ClickNextButtonIncongratulationUI()
    {

        ButtonSource.Play();

        // The level index stops at 99. For example, 98 becomes 99, and a click at 99 requests the
        // Main scene. No return follows, so the lines below still run for that click.
        if (StaticVariableInChallengeMode.levelCountOfChallengeMode == 99)
        {
            SceneManager.LoadScene("Main");
        }
        if (StaticVariableInChallengeMode.levelCountOfChallengeMode < 99)
        {
            StaticVariableInChallengeMode.levelCountOfChallengeMode++;
        }

        // Flags ShowDetailInLevelUI before the level panel is reopened with a fresh Animator.
        ShowDetailInLevelUI.isClickNextButton = true;
        congratulationUI.SetActive(false);
        PlayLevelUIAnimator();
        levelUI.SetActive(true);
    }
    //***NextButtonInPauseUI**

    //***ClickCrossToolInGameOn***
    public void ClickCrossToolButton()
    {

        // Three-way toggle: arms the tool if one is owned, disarms it if already armed, or opens
        // the purchase panel when none are left. Arming spends nothing; Update charges the tool
        // after use.
        if (!activeCorssTool && StaticVariable.crossToolCount > 0)
        {
            ButtonSource.Play();

            activeCorssTool = true;
            CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else if (activeCorssTool)
        {
            activeCorssTool = false;
            CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        else if(StaticVariable.crossToolCount == 0)
        {
            ButtonSource.Play();

            CountTime.Instance.isStopGame = true;
            pauseButton.GetComponent<Button>().interactable = false;
            LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = false;
            PlaypurchaseCrossToolUIAnimator();
            purchaseCrossButton.SetActive(true);
        }
        
    }
    //***ClickCrossToolInGameOn***

    //***ClickResetToolInGameOn***
    public void ClickResetToolButton()
    {
        // A reset tool is spent as soon as it is armed, and arming it disarms the cross tool.
        // Clicking while already armed with tools left does nothing.
        if (!activeResetTool && StaticVariable.resetToolCount > 0)
        {
            if (activeCorssTool)
            {
                activeCorssTool = false;
                CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }
            StaticVariable.resetToolCount--;
            PlayerPrefs.SetInt("ResetToolCount", StaticVariable.resetToolCount);

            activeResetTool = true;

        }
        else if (StaticVariable.resetToolCount == 0)
        {
            ButtonSource.Play();

            CountTime.Instance.isStopGame = true;
            pauseButton.GetComponent<Button>().interactable = false;
            LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = false;
            PlaypurchaseResetToolUIAnimator();
            purchaseResetBlockButtonUI.SetActive(true);
        }
    }
    //***ClickResetToolInGameOn***


    //***BackButtonInPurchaseResetToolUI***
    public void ClickBackButtonInPurchaseResetToolUI()
    {
        // Leaving without buying undoes everything that opening the purchase panel did and removes
        // its Animator for the next opening.
        DeletepurchaseResetToolUIAnimator();

            ButtonSource.Play();

            CountTime.Instance.isStopGame = false;
            pauseButton.GetComponent<Button>().interactable = true;
            LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = true;
            purchaseResetBlockButtonUI.SetActive(false);       
    }
    //***BackButtonInPurchaseResetToolUI***

    //***BackButtonInPurchaseCrossToolButton***
    public void ClickBackButtonInPurchaseCrossToolUI()
    {
        DeletepurchaseCrossToolUIAnimator();

        ButtonSource.Play();

        CountTime.Instance.isStopGame = false;
        pauseButton.GetComponent<Button>().interactable = true;
        LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = true;
        purchaseCrossButton.SetActive(false);
    }
    //***BackButtonInPurchaseCrossToolButton***
    void Update()
    {
        // Both cooldown displays are recomputed every frame so the countdown ticks live.
        ShowVideoTime("cross");
        ShowVideoTime("reset");



        // Mute state is pushed to every source each frame from the shared flag.
        // SoundControllerOfChallengeMode.Instance must exist while this runs.
        if (ButtonManager.isClickSoundOff)
        {
            ButtonSource.mute = true;
            ButtonManager.bgSource.mute = true;

            SoundControllerOfChallengeMode.Instance.congratulation1Source.mute = true;
            SoundControllerOfChallengeMode.Instance.crossToolSource.mute = true;
            SoundControllerOfChallengeMode.Instance.clickSource.mute = true;
            SoundControllerOfChallengeMode.Instance.falseSource.mute = true;
            SoundControllerOfChallengeMode.Instance.gameOverSource.mute = true;
            SoundControllerOfChallengeMode.Instance.addPointSource.mute = true;
            SoundControllerOfChallengeMode.Instance.resetToolSource.mute = true;
            SoundControllerOfChallengeMode.Instance.congratulationSource.mute = true;
        }
        else
        {
            ButtonSource.mute = false;
            ButtonManager.bgSource.mute = false;

            SoundControllerOfChallengeMode.Instance.congratulation1Source.mute = false;
            SoundControllerOfChallengeMode.Instance.crossToolSource.mute = false;
            SoundControllerOfChallengeMode.Instance.clickSource.mute = false;
            SoundControllerOfChallengeMode.Instance.falseSource.mute = false;
            SoundControllerOfChallengeMode.Instance.gameOverSource.mute = false;
            SoundControllerOfChallengeMode.Instance.addPointSource.mute = false;
            SoundControllerOfChallengeMode.Instance.resetToolSource.mute = false;
            SoundControllerOfChallengeMode.Instance.congratulationSource.mute = false;
        }
        // Charges one cross tool per use reported by the game controller. Clearing the flag stops
        // the same use from being charged again next frame.
        if (GameControllerOfChallengeMode.Instance.isUseCorssTool)
        {
            StaticVariable.crossToolCount--;
            PlayerPrefs.SetInt("CrossToolCount", StaticVariable.crossToolCount);
            GameControllerOfChallengeMode.Instance.isUseCorssTool = false;
        }
        // Labels are rewritten every frame, so any change from rewards, purchases or tool use
        // shows within a frame.
        resetToolCountText.text = StaticVariable.resetToolCount.ToString();
        crossToolCountText.text = StaticVariable.crossToolCount.ToString();
    }

    public void ClickPurchaseResetToolButtonForFree()
    {
        ButtonSource.Play();
        // Callbacks are registered before the video starts so the reward goes to the right tool.
        // Both tools share the same fail handler.
        VideoAD.instance.SetRewardCallback(addResetToolButtonForFreeCount);
        VideoAD.instance.SetFailCallback(addFreeToolFaildCallBack);
        VideoAD.instance.ShowADVideo();
    }
    public void ClickPurchaseCrossToolButtonForFree()
    {
        ButtonSource.Play();
        VideoAD.instance.SetRewardCallback(addCrossToolButtonForFreeCount);
        VideoAD.instance.SetFailCallback(addFreeToolFaildCallBack);
        VideoAD.instance.ShowADVideo();
    }
    //***PurchaseResetToolButton***
    public void ClickPurchaseResetToolButton()
    {
        ButtonSource.Play();

        // Starts a store purchase; this method grants nothing itself.
        IAP.instance.BuyRefreshItem();
        isChallengeMode = true;

 
    }
    //***PurchaseResetToolButton***

    //***PurchaseCrossToolButton***
    public void ClickPurchaseCrossToolButton()
    {
        ButtonSource.Play();

        IAP.instance.BuyCrossMatchItem();
        isChallengeMode = true;
  
    }
    //***PurchaseCrossToolButton***
    //***AddResetToolButtonCount***
    public void AddResetToolButtonCount()
    {
        // Grants 10 reset tools, saves the count, closes the purchase panel and resumes the timer
        // and input.
        Debug.Log("--AddResetToolButtonCount");
        StaticVariable.resetToolCount += 10;
        PlayerPrefs.SetInt("ResetToolCount", StaticVariable.resetToolCount);
        purchaseResetBlockButtonUI.SetActive(false);
        pauseButton.interactable = true;

        CountTime.Instance.isStopGame = false;

        LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = true;

    }
    //***AddResetToolButtonCount***

    //***AddCrossToolBtnCount***
    public void AddCrossToolBtnCount()
    {
        Debug.Log("--AddCrossToolBtnCount");
        // Cross-tool version: grants 10, saves the count, closes the purchase panel and resumes.
        StaticVariable.crossToolCount += 10;
        PlayerPrefs.SetInt("CrossToolCount", StaticVariable.crossToolCount);
        pauseButton.interactable = true;

        CountTime.Instance.isStopGame = false;
        purchaseCrossButton.SetActive(false);
        LevelManagerOfChallengeMode.Instance.gameController.transform.GetComponent<Collider2D>().enabled = true;
    }
    //***AddCrossToolBtnCount***


    private void OnMouseDown()
    {
        // A click on this object's collider disarms the cross tool without charging it.
        if (activeCorssTool)
        {
            activeCorssTool = false;
            CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
