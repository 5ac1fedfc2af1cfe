/*
 * Ends a challenge-mode round. Update watches for two conditions: a win, when filling is done and
 * the block dictionary has shrunk to the level's victory count or below, and a timeout, when the
 * countdown reaches zero. Each branch runs its one-time steps behind a bool flag: saving the best
 * score, unlocking the next level, launching the remaining blocks off the board, and scheduling
 * the congratulation or game-over screen with Invoke. Scores and unlocks persist in PlayerPrefs
 * under keys built from the zero-based level index, such as "3Score" and "4Unlock".
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManagerOfChallengeMode : MonoBehaviour
{

    public int _unlockCount;

    int _totalPoint;

    /// <summary>
    /// The one-based level number used for display, set once in Awake.
    /// </summary>
    int level;

    public GameObject[] guoDuLan;

    GameObject guodulan;

    public GameObject gameController;

    public GameObject rewardBar;

    public GameObject toolButton;

    public GameObject gameOverUI;

    public GameObject gameUI;

    public GameObject gameOnUI;

    public GameObject gridCenter;

    public Text scoreText;

    public Text bestScoreText;

    public GameObject CongratulationUI;

    public GameObject NewBg;

    public GameObject gameOver_text_Ch;

    public GameObject gameOver_text_En;

    /// <summary>
    /// Starts true and is cleared after the game-over screen is scheduled, so the Invoke happens
    /// only once.
    /// </summary>
    bool stopShowGameOverUI = true;

    bool stopShowcongratulationUI = false;

    bool isAddPointDone = false;

    bool isUnlockDone = false;

    public bool stopAddBlock = true;
    public bool isDestroyDone = false;

    public bool isLoseGame = false;

    public bool isCreateNewRecord = false;

    private static LevelManagerOfChallengeMode mInstance;
    public static LevelManagerOfChallengeMode Instance
    {
        get
        {
            return mInstance;

        }
    }

    // Use this for initialization
    void Awake()
    {
        // Restores normal time in case the previous scene left the game paused.
        Time.timeScale = 1.0f;
        stopAddBlock = true;
        mInstance = this;
        level = StaticVariableInChallengeMode.levelCountOfChallengeMode;
        level++;
    }

    public void ShowCongratulation()
    {
        // 展示累计鼓励
        if ((PlayerPrefs.GetInt("ShowCommentUICount") != -1) && (PlayerPrefs.GetInt("ShowCommentUICount") < 6))
        {
            int value = PlayerPrefs.GetInt("ShowCommentUICount");
            value = value + 1;
            PlayerPrefs.SetInt("ShowCommentUICount", value);
        }
        else if (PlayerPrefs.GetInt("ShowCommentUICount") == 6)
        {
            ButtonManagerOfChallengeMode.Instance.PlayCommentAnimator();
            ButtonManagerOfChallengeMode.Instance.commentUI.SetActive(true);

            PlayerPrefs.SetInt("ShowCommentUICount", 0);
        }

        SoundControllerOfChallengeMode.Instance.congratulation1Source.Play();
        gameOnUI.SetActive(false);
        CongratulationUI.SetActive(true);
        scoreText.text = "" + GameControllerOfChallengeMode.Instance.totalPoint;

        // Shows the higher of this round's points and the stored best for the current level.
        if (GameControllerOfChallengeMode.Instance.totalPoint > PlayerPrefs.GetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score"))
        {
            bestScoreText.text = "" + GameControllerOfChallengeMode.Instance.totalPoint;
        }
        else
        {
            bestScoreText.text = "" + PlayerPrefs.GetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score");
        }

        if (isCreateNewRecord)
        {
            NewBg.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Compares the block count with the level's victory threshold. With a threshold of 10, the
        // win branch fires once 10 or fewer blocks remain after filling has finished.
        if (GridCreaterOfChallengeMode.Instance.isAddBlockDone && (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Count <= int.Parse(InitUserLevel.listVictoryBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode])))
        {
            stopAddBlock = false;
            gameController.transform.GetComponent<Collider2D>().enabled = false;
            ButtonManagerOfChallengeMode.Instance.pauseButton.interactable = false;
            ButtonManagerOfChallengeMode.Instance.CrossButton.interactable = false;
            ButtonManagerOfChallengeMode.Instance.ResetButton.interactable = false;

            // The score is saved only while isLoseGame is true, and only once per scene because of
            // isAddPointDone.
            if (isAddPointDone == false && isLoseGame)
            {
                _totalPoint = GameControllerOfChallengeMode.Instance.totalPoint;
                if (_totalPoint > PlayerPrefs.GetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score"))
                {
                    PlayerPrefs.SetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score", _totalPoint);
                    int totalScore = 0;
                    // Sums the saved best scores for level indices 0 to 99 and reports the total;
                    // levels beyond index 99 are not counted.
                    for (int i = 0; i < 100; i++)
                    {
                        totalScore += PlayerPrefs.GetInt(i + "Score");
                    }
                    Leaderboard.instance.ReportScore(totalScore, Leaderboard.LEVEL_TAOTAL_SCORE);
                    isCreateNewRecord = true;
                }
                isAddPointDone = true;
            }

            if (!isUnlockDone)
            {
                // The index is raised briefly so the unlock key names the next level, then lowered
                // again below.
                StaticVariableInChallengeMode.levelCountOfChallengeMode++;
                PlayerPrefs.SetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Unlock", 1);
                // Recounts every unlocked level from 0 to 99 and adds the count to _unlockCount.
                // The field is not cleared first, so the result includes its starting value.
                for (int i = 0; i < 100; i++)
                {
                    if (PlayerPrefs.GetInt(i + "Unlock") == 1)
                    {
                        _unlockCount++;
                    }
                }
                InitLevelLock.unlockCount = _unlockCount;
                StaticVariableInChallengeMode.levelCountOfChallengeMode--;
                isUnlockDone = true;
            }
            if (!isDestroyDone) //判断是否点击Cross或者Reset销毁
            {
                DestoryTheBlocks();
                isDestroyDone = true;
            }
            // The congratulation screen waits until the timer display has finished; the ad is
            // scheduled 2 seconds after the screen.
            if ((stopShowcongratulationUI == false) && (CountTime.Instance.showTimeIsDone == true))
            {
                SoundControllerOfChallengeMode.Instance.congratulationSource.Play();
                Invoke("ShowCongratulation", 2F);
                Invoke("ShowAds", 4F);
                stopShowcongratulationUI = true;
            }
        }

        // Can run alongside the win branch; isDestroyDone keeps the blocks from being launched
        // twice when both fire.
        if (CountTime.Instance._time <= 0)
        {
            if (isDestroyDone == false)
            {
                CountTime.Instance.timer.text = string.Format("{0:D1}", 0);
                CountTime.Instance.milliSecondTimer.text = string.Format("{0:D1}", 0);
                DestoryTheBlocks();
                stopAddBlock = false;
                // Disabling the collider stops further clicks on the board.
                gameController.transform.GetComponent<Collider2D>().enabled = false;
                isDestroyDone = true;
            }
            if (stopShowGameOverUI)
            {
                Invoke("ShowGameOverUI", 1);
                stopShowGameOverUI = false;
            }
        }
    }

    public void ShowAds()
    {
        AdsManager.instance.ShowADInter();
    }

    void ShowGameOverUI()
    {
        SoundControllerOfChallengeMode.Instance.gameOverSource.Play();
        gameOnUI.SetActive(false);
        gameOverUI.SetActive(true);
        gameOver_text_Ch.GetComponent<Text>().text = "第" + level + "关挑战失败";
        gameOver_text_En.GetComponent<Text>().text = "Level " + level;

        // Random.Range with int bounds excludes the upper bound, so value is 0 or 1. The ad is
        // therefore shown about half the time, 3 seconds after the screen.
        int value = Random.Range(0, 2);
        if (value == 1)
        {
            Invoke("ShowAds", 3);
        }
    }

    public void NextLevel()
    {
        // Reloading the scene resets every instance flag; only the static level index carries
        // over.
        SceneManager.LoadScene("ChallengeMode");
    }

    public void DestoryTheBlocks()
    {
        for (int i = 0; i < GridCreaterOfChallengeMode.gridCount; i++)
        {
            // IDs run from 0 to gridCount − 1. Blocks that already have a Rigidbody2D are skipped,
            // so repeated calls do not launch a block twice.
            if (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.ContainsKey(i) && (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].GetComponent<Rigidbody2D>() == false))
            {
                // Sorting order 3 draws the falling blocks above the board.
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].AddComponent<Rigidbody2D>();
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].GetComponent<Rigidbody2D>().mass = 1.0f;
                // Both forces use the default Force mode and are applied in the same frame, so
                // they combine into a random sideways push plus a net upward 200. Gravity then
                // pulls the block down while DOTween spins it over one second.
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(GameControllerOfChallengeMode.Instance.GetHorizontalRandomForce(), 500F));
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].transform.DORotate(new Vector3(0F, 0F, GameControllerOfChallengeMode.Instance.GetRandomAngle()), 1F);
                BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -300F));
            }
        }
        // Removes the board after 0.8 seconds, while the blocks are still flying.
        Destroy(gridCenter, 0.8f);
    }

}
