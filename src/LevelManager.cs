/*
 * Runs the end-of-round flow for an endless block-clearing scene and reloads the scene for the
 * next round. Each frame, Update checks block counts from BlockCreater and GridCreater. Few blocks
 * left after filling counts as a win: the blocks are scattered, a preview panel of the next
 * round's sprites drops in, and the scene reloads. A full grid counts as a loss: it offers a
 * reborn screen if a video ad is ready, otherwise it scatters the blocks and shows the game-over
 * screen. The isDestroyDone flag keeps each branch's one-time work to a single frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    private int level;
    /// <summary>
    /// Static, so it survives SceneManager.LoadScene and keeps counting rounds across reloads of
    /// the scene.
    /// </summary>
    public static int levelCount = 0;
    public GameObject[] guoDuLan;
    private GameObject guodulan;
    public GameObject backGround;
    public GameObject gameOnUI;
    /// <summary>
    /// Seconds until the preview panel is tweened back up; set to 2.7 when a win is first seen.
    /// </summary>
    public float pullUpGuoDuLanTimer;
    public GameObject types;
    public GameObject[] _types;
    public GameObject rebornUI;
    public int victoryBlockCount = 8;
    public bool stopAddBlock = true;
    public GameObject gameOverUI;
    public GameObject gameUI;
    public GameObject newBG;
    public GameObject gridCenter;
    public GameObject toolButton;
    public Sprite[] spriteOfSeKuai;
    public Sprite[] spriteOfShuiGuo;
    public Sprite[] spriteOfZiRan;
    public Sprite[] spriteOfTaiQiu;
    public Sprite[] spriteOfEC;
    public Sprite[] spriteOfTangGuo;
    public Sprite[] spriteOfMaJiang;
    public Sprite[] spriteOfJiHe;
    public Sprite[] spriteOfGuoQi;
    public Sprite[] spriteOfBoLang;
    public Text gameOverScoreText;
    public Text bestScoreText;
    /// <summary>
    /// Guards the one-time end-of-round work in Update so it runs on the first qualifying frame
    /// only.
    /// </summary>
    public bool isDestroyDone = false;
    public bool isShowGuoDuLan;
    public bool showGuoDuLan;
    public bool isCreateNewRecord = false;
    public static bool isShowRebornUI = false;
    public bool readyToCountDown;
    private static LevelManager mInstance;
    public static LevelManager Instance
    {
        get { return mInstance; }
    }
    /// <summary>
    /// Sets the singleton so other scripts can reach this instance through Instance.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        level = levelCount;
        level++;
    }

    /// <summary>
    /// Maps the index from BlockCreater.ChooseBlockType to one of ten sprite sets; the mapping
    /// order differs from the field order (2 is TangGuo, 9 is ZiRan). Any index outside 0–9 yields
    /// null.
    /// </summary>
    public Sprite[] TypeOfRandomChange(int levelcount)
    {
        int typeindex = BlockCreater.Instance.ChooseBlockType(levelcount);
        switch (typeindex)
        {
            case 0:
                {
                    return spriteOfSeKuai;
                }
            case 1:
                {
                    return spriteOfShuiGuo;
                }
            case 2:
                {
                    return spriteOfTangGuo;
                }
            case 3:
                {
                    return spriteOfBoLang;
                }
            case 4:
                {
                    return spriteOfMaJiang;
                }
            case 5:
                {
                    return spriteOfTaiQiu;
                }
            case 6:
                {
                    return spriteOfGuoQi;
                }
            case 7:
                {
                    return spriteOfJiHe;
                }
            case 8:
                {
                    return spriteOfEC;
                }
            case 9:
                {
                    return spriteOfZiRan;
                }
        }
        return null;
    }
    public int ChooseGuoDuLan(int levelcount)
    {
        if (levelCount % 10 == 0)
        {
            return 0;
        }
        else
            return (levelcount % 10);
    }
    /// <summary>
    /// Bumps the static round counter first, so the preview shows sprites for the upcoming round.
    /// Each preview image i takes element i of the chosen set, so every set needs at least
    /// _types.Length sprites.
    /// </summary>
    public void CreateGuoDuLan()
    {
        types.SetActive(true);
        levelCount++;
        for (int i = 0; i < _types.Length; i++)
        {
            _types[i].GetComponent<Image>().sprite = TypeOfRandomChange(levelCount)[i];
        }
        types.GetComponent<RectTransform>().transform.DOLocalMoveY(0, 0.4f, false);
        SoundController.Instance.guoDuLanSource.Play();
    }
    
    void Update()
    {
        // Win condition: the grid has finished adding blocks and at most victoryBlockCount remain
        // in IdDic.
        if (GridCreater.Instance .isAddBlockDone && BlockCreater.Instance.IdDic.Count <= victoryBlockCount)
        {
            stopAddBlock = false;
            if (!isDestroyDone)
            {
                ButtonManagerOfEndlessMode.Instance.ResetButton.interactable = false;
                ButtonManagerOfEndlessMode.Instance.CrossButton.interactable = false;
                ButtonManagerOfEndlessMode.Instance.pauseButton.interactable = false;
                backGround.transform.GetComponent<Collider2D>().enabled = false;
                EndGame();
                isDestroyDone = true;
                // Timeline from the first winning frame: blocks scatter at 0 s, the panel drops at
                // 1.0 s, it is raised at 2.7 s, and the scene reloads at 3.5 s.
                pullUpGuoDuLanTimer = 2.7f;
            }
            if (pullUpGuoDuLanTimer != 0)
            {
                pullUpGuoDuLanTimer -= Time.deltaTime;
            }
            if (!showGuoDuLan)
            {
                showGuoDuLan = true;
                Invoke("CreateGuoDuLan", 1.0f);
            }
            if (pullUpGuoDuLanTimer <= 0)
            {
                types.GetComponent<RectTransform>().transform.DOLocalMoveY(770, 0.2f, false);
                // Resets the timer to 5 so the upward tween does not restart on every later frame
                // before the reload.
                pullUpGuoDuLanTimer = 5;
            }
            Invoke("NextLevel", 3.5f);

        }
        // Loss condition: every grid cell is occupied.
        if (BlockCreater.Instance.IdDic.Count >= GridCreater.Instance.gridCount)
        {
            backGround.transform.GetComponent<Collider2D>().enabled = false;
            stopAddBlock = false;
            if (!isDestroyDone)
            {
                gameUI.transform.GetComponent<Canvas>().sortingOrder = 3;
                // isShowRebornUI is static, so the check survives scene reloads; the reborn offer
                // needs a ready video ad.
                if (!isShowRebornUI && VideoAD.instance.VideoReady())
                {
                    ShowRebornUI();
                }
                else
                {
                    VideoAD.instance.LoadingInactive();
                    EndGame();
                    Invoke("DisableTheGridCenter", 0.8f);
                    Invoke("ShowGameOverUI", 1.0f);
                }
                isDestroyDone = true;
            }
        }

    }
    public void ShowAds()
    {
        AdsManager.instance.ShowADInter();
    }
    public void ShowRebornUI()
    {
        rebornUI.SetActive(true);
        readyToCountDown = true;
    }
    /// <summary>
    /// The PlayerPrefs counter defaults to 0 and -1 turns the prompt off. Values below 6 are
    /// incremented, and at 6 the prompt shows and the counter resets. Starting at 0, the seventh
    /// call shows it, and values above 6 do nothing.
    /// </summary>
    public void ShowCommentUI()
    {
        if (PlayerPrefs.GetInt("ShowCommentUICount") != -1 && PlayerPrefs.GetInt("ShowCommentUICount") < 6)
        {
            int count = PlayerPrefs.GetInt("ShowCommentUICount");
            count++;
            PlayerPrefs.SetInt("ShowCommentUICount", count);
        }
        else if (PlayerPrefs.GetInt("ShowCommentUICount") == 6)
        {
            ButtonManagerOfEndlessMode.Instance.PlayCommentAnimator();
            ButtonManagerOfEndlessMode.Instance.commentUI.SetActive(true);
            PlayerPrefs.SetInt("ShowCommentUICount", 0);
        }
    }
    public void ShowGameOverUI()
    {
        ShowCommentUI();
        SoundController.Instance.gameOverSource.Play();
        toolButton.SetActive(false);
        gameOnUI.SetActive(false);
        gameOverUI.SetActive(true); 
        // A new-record banner appears only if the flag is set and a nonzero best score is stored.
        if (isCreateNewRecord && PlayerPrefs.GetInt("Score")!=0)
        {
            newBG.SetActive(true);
        }
        Invoke("ShowAds", 1.0f);
    }
    public void NextLevel()
    {
        SceneManager.LoadScene("EndlessMode");
    }
    public void DisableTheGridCenter()
    {
        gridCenter.SetActive(false);
    }

    /// <summary>
    /// Stores the round's total in StaticVariable.savedScorePoint and fills both score texts before
    /// the blocks are scattered.
    /// </summary>
    public void EndGame()
    {
        StaticVariable.savedScorePoint = GameController.Instance.totalPoint;
        gameOverScoreText.text = StaticVariable.savedScorePoint.ToString();
        bestScoreText.text = PlayerPrefs.GetInt("Score").ToString();
        // Grid indices are IdDic keys; empty cells are skipped.
        for (int i = 0; i < GridCreater.Instance.gridCount; i++)
        {
            if (BlockCreater.Instance.IdDic.ContainsKey(i))
            {
                // The Rigidbody2D check means a block gets physics and forces at most once, even
                // if EndGame runs again.
                if (!BlockCreater.Instance.IdDic[i].GetComponent<Rigidbody2D>())
                {
                    // Sorting order 3 draws the falling block above the board.
                    BlockCreater.Instance.IdDic[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
                    BlockCreater.Instance.IdDic[i].AddComponent<Rigidbody2D>();
                    BlockCreater.Instance.IdDic[i].GetComponent<Rigidbody2D>().mass = 1;

                    BlockCreater.Instance.IdDic[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(GameController.Instance.GetHorizontalRandomForce(), 500));
                    BlockCreater.Instance.IdDic[i].transform.DORotate(new Vector3(0, 0, GameController.Instance.GetRandomAngle()), 1f);
                    // Both forces are added in the same frame, giving a net push of 200 upward
                    // plus the random horizontal force.
                    BlockCreater.Instance.IdDic[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -300));
                    
                }

                // Every present block is destroyed 0.7 s later, whether or not it was given
                // physics on this call.
                Destroy(BlockCreater.Instance.IdDic[i], 0.7f);
                
            }
        }

    }

}
