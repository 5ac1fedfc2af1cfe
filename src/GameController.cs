/*
 * Handles taps on the endless-mode board. Each mouse-down gathers the four blocks around the
 * tapped cell, then does one of three things: clears the neighbours that match each other, clears
 * all four with the cross tool, or, when nothing matches, adds random blocks and may end the game.
 * The score lives in totalPoint, is redrawn in Update, and is compared with the "Score"
 * PlayerPrefs entry to keep the best score. blockList and theSameTypeBlockList are filled during
 * one OnMouseDown and emptied at its end. BlockCreater.Instance.IdDic, which maps ids to block
 * objects, is kept in step whenever blocks are removed or shuffled by the reset tool.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Text scoreText;
    public Text bestScoreText;
    public int totalPoint;
    public GameObject addPointText;
    public GameObject star;
    /// <summary>
    /// Most recent star effect; each CreateStar call overwrites it and schedules its own
    /// destruction.
    /// </summary>
    GameObject _star;
    /// <summary>
    /// Most recent floating "+n" text; OnMouseDown schedules its destruction after the tap is
    /// handled.
    /// </summary>
    GameObject _addPointText;
    public GameObject lineRenderer;
    GameObject _lineRenderer;

    /// <summary>
    /// Set to true when a tap finds at least one matching pair; this class never sets it back to
    /// false.
    /// </summary>
    public bool isClickedRightGrid;
    public bool isUseCorssTool;
    public bool isClickedCrossTool;
    public bool isClickedResetTool;
    /// <summary>
    /// Makes sure the game-over sequence in OnMouseDown is started only once.
    /// </summary>
    public bool isPlayGameOverSound;

    /// <summary>
    /// Singleton reference assigned in Awake, so Instance is null before this object has awoken.
    /// </summary>
    static GameController mInstance;


    /// <summary>
    /// Neighbours of the tapped cell in the fixed order left, right, up, down; entries are null
    /// where there is no block. UseCrossTool relies on this index order to choose each push
    /// direction.
    /// </summary>
    List<GameObject> blockList = new List<GameObject>();
    /// <summary>
    /// Neighbours that share a sprite with at least one other neighbour, with no duplicates, so it
    /// holds 0 or 2 to 4 blocks.
    /// </summary>
    List<GameObject> theSameTypeBlockList = new List<GameObject>();
    /// <summary>
    /// Scratch map used only inside UseResetTool, keyed by each block's id before the shuffle.
    /// </summary>
    Dictionary<int, GameObject> tempSaveBlockList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Spacing between the four line pieces drawn on a cell; with startPos 1.05 the offsets are
    /// 1.05, 0.35, -0.35 and -1.05.
    /// </summary>
    public float lineGap = 0.7f;
    public float startPos = 1.05f;
    public static GameController Instance
    {
        get
        {
            return mInstance;
        }
    }
    /// <summary>
    /// Raises 2D gravity to -70 so cleared blocks fall quickly. It restores the running score from
    /// StaticVariable and reads the stored best, which is 0 when the "Score" key is absent.
    /// </summary>
    private void Awake()
    {
        Physics2D.gravity = new Vector2(0, -70f);
        mInstance = this;
        scoreText.GetComponent<Text>();
        bestScoreText.GetComponent<Text>();
        totalPoint = StaticVariable.savedScorePoint;
        StaticVariable.bestScore = PlayerPrefs.GetInt("Score");
        bestScoreText.text = StaticVariable.bestScore.ToString();
    }
    /// <summary>
    /// Redraws the score every frame and polls the reset tool, so a reset runs on the first frame
    /// after the button sets activeResetTool.
    /// </summary>
    void Update()
    {

        scoreText.text = totalPoint.ToString();
        UseResetTool();
    }
    /// <summary>
    /// Uses a strict comparison, so tying the stored best neither rewrites it nor reports it to the
    /// leaderboard again.
    /// </summary>
    public void UpdateBestScore()
    {
        if (totalPoint > PlayerPrefs.GetInt("Score"))
        {
            PlayerPrefs.SetInt("Score", totalPoint);
            Leaderboard.instance.ReportScore(totalPoint, Leaderboard.ENDLESS_BEST_SCORE);
            LevelManager.Instance.isCreateNewRecord = true;
        }
    }

    public void ShowAds()
    {
        AdsManager.instance.ShowADInter();
    }
    /// <summary>
    /// Runs only when this object's collider is clicked, and two-finger touches are ignored. The
    /// order matters: neighbours are collected first, then matching or the no-match penalty runs,
    /// then the cross tool runs, and finally the per-tap lists are cleared.
    /// </summary>
    private void OnMouseDown()
    {
        #region BlockSameClick
        if (Input.touchCount != 2)
        {
            Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Must run before IsTheSameBlockType and UseCrossTool, because both read blockList.
            GetBlocksAroundClickedGrid();
            // Matching is skipped while either tool is armed, so an armed tap never scores a match
            // or costs a penalty.
            if (!ButtonManagerOfEndlessMode.Instance.activeCorssTool && !ButtonManagerOfEndlessMode.Instance.activeResetTool)
            {
                IsTheSameBlockType(mouseWorldPosition);
                if (theSameTypeBlockList.Count != 0)
                {
                    isClickedRightGrid = true;
                }
                // Reads the list before it is cleared below; an empty list scores nothing.
                GetScoreInOneClick();
                if (theSameTypeBlockList.Count == 0)
                {
                    // IdDic holding gridCount - 1 blocks means exactly one cell is still free, so
                    // a miss now fills the board.
                    if (BlockCreater.Instance.IdDic.Count == GridCreater.Instance.gridCount - 1)
                    {
                        print(VideoAD.instance.VideoReady());
                        // isDestroyDone lets this board-filling step run once per game, even if
                        // further taps arrive during the reborn or game-over UI.
                        if (!LevelManager.Instance.isDestroyDone)
                        {
                            SoundController.Instance.falseSource.Play();
                            BlockCreater.Instance.CreateOneRandomBlock();
                            LevelManager.Instance.stopAddBlock = false;
                            LevelManager.Instance.gameUI.transform.GetComponent<Canvas>().sortingOrder = 3;
                            LevelManager.Instance.backGround.transform.GetComponent<Collider2D>().enabled = false;
                            LevelManager.Instance.isDestroyDone = true;
                        }
                        // Reborn is offered only while LevelManager.isShowRebornUI is false and a
                        // rewarded video is ready; otherwise the game ends.
                        if (!LevelManager.isShowRebornUI && VideoAD.instance.VideoReady())
                        {
                            ShowRebornUI();
                        }
                        else if (!isPlayGameOverSound)
                        {
                            VideoAD.instance.LoadingInactive();
                            LevelManager.Instance.EndGame();
                            // Called by name through Invoke, so renaming these methods breaks the
                            // calls silently. The grid centre hides at 0.75 s, game over shows at
                            // 1 s, and its ad follows 1 s later.
                            Invoke("DisableTheGridCenter", 0.75f);
                            isPlayGameOverSound = true;
                            Invoke("ShowGameOverUI", 1f);
                        }
                    }
                    else if (BlockCreater.Instance.IdDic.Count != GridCreater.Instance.gridCount - 1)
                    {
                        SoundController.Instance.falseSource.Play();
                        // With more than one free cell, a miss is penalised by calling
                        // CreateTwoRandomBlocks twice.
                        for (int i = 0; i < 2; i++)
                        {
                            BlockCreater.Instance.CreateTwoRandomBlocks();
                        }
                    }
                }
            }
            // Does nothing unless the cross tool is armed, which is exactly the case where
            // matching above was skipped.
            UseCrossTool(mouseWorldPosition);
            // Both lists are appended to on every tap, so they must be emptied here or the next
            // tap would see stale neighbours.
            blockList.Clear();
            theSameTypeBlockList.Clear();
            if (_addPointText != null)
            {
                // 1.1 s lets the 1 s rise-and-fade tween finish before the text is removed.
                Destroy(_addPointText, 1.1f);
            }
        }
        #endregion
        // Runs after scoring so that points earned by this tap can set a new record right away.
        UpdateBestScore();
        // Uses >= because UpdateBestScore may have just stored totalPoint, so equality means this
        // tap set the record.
        if (totalPoint >= PlayerPrefs.GetInt("Score"))
        {
            bestScoreText.text = totalPoint.ToString();
        }
    }

    /// <summary>
    /// Invoked by name from OnMouseDown 0.75 s after the game ends.
    /// </summary>
    public void DisableTheGridCenter()
    {
        LevelManager.Instance.gridCenter.SetActive(false);
    }
    /// <summary>
    /// Applies the same canvas order and background-collider changes as the game-ending path, then
    /// flags LevelManager to start its countdown.
    /// </summary>
    public void ShowRebornUI()
    {
        LevelManager.Instance.stopAddBlock = false;
        LevelManager.Instance.gameUI.transform.GetComponent<Canvas>().sortingOrder = 3;
        LevelManager.Instance.backGround.transform.GetComponent<Collider2D>().enabled = false;
        LevelManager.Instance.rebornUI.SetActive(true);
        LevelManager.Instance.readyToCountDown = true;
    }
    /// <summary>
    /// Invoked by name 1 s after the game ends; it queues ShowAds one more second later.
    /// </summary>
    void ShowGameOverUI()
    {
        SoundController.Instance.gameOverSource.Play();
        LevelManager.Instance.gameOnUI.SetActive(false);
        LevelManager.Instance.gameOverUI.SetActive(true);
        LevelManager.Instance.ShowCommentUI();
        Invoke("ShowAds", 1f);
    }

    /// <summary>
    /// Shuffles every block to a new cell in two passes. The first pass copies each block out of
    /// IdDic by its id and hides it; IdDic is then emptied so ids can be assigned again. The second
    /// pass gives each saved block the id GetUniqueID returns for a random cell, moves it there and
    /// grows it back. Ids are only looked up from 0 to gridCount - 1, so blocks stored under other
    /// keys are dropped when IdDic is cleared.
    /// </summary>
    public void UseResetTool()
    {
        if (ButtonManagerOfEndlessMode.Instance.activeResetTool)
        {
            isClickedResetTool = true;
            for (int i = 0; i < GridCreater.Instance.gridCount; i++)
            {
                if (BlockCreater.Instance.IdDic.ContainsKey(i))
                {
                    tempSaveBlockList.Add(i, BlockCreater.Instance.IdDic[i]);
                    // A 0.001 s tween hides the block almost at once, before it moves.
                    BlockCreater.Instance.IdDic[i].transform.DOScale(0f, 0.001f);
                }
            }
            BlockCreater.Instance.IdDic.Clear();
            for (int i = 0; i < GridCreater.Instance.gridCount; i++)
            {
                if (tempSaveBlockList.ContainsKey(i))
                {
                    // Random.Range with int arguments excludes the upper bound, so the cell is 0
                    // to gridCount - 1.
                    int randomGrid = Random.Range(0, GridCreater.Instance.gridCount);
                    int id = BlockCreater.Instance.GetUniqueID(randomGrid);
                    // The block is reparented to the grid cell at the row and column derived from
                    // the new id.
                    tempSaveBlockList[i].transform.SetParent(GridCreater.Instance.gridArray[BlockCreater.Instance.GetRowNum(id), BlockCreater.Instance.GetColumnNum(id)].transform);
                    // The name must hold the id, because UseCrossTool and IsTheSameBlockType parse
                    // it to remove the block from IdDic.
                    tempSaveBlockList[i].transform.name = id.ToString();
                    BlockCreater.Instance.IdDic.Add(id, tempSaveBlockList[i]);
                    tempSaveBlockList[i].transform.localPosition = Vector3.zero;
                    // Grows back from 0 to 0.9789474 over 0.5 s, the scale used for blocks in a
                    // cell.
                    BlockCreater.Instance.IdDic[id].transform.DOScale(0.9789474f, 0.5f);
                }
            }
            tempSaveBlockList.Clear();
            // Disarming the tool here stops Update from shuffling again on the next frame.
            ButtonManagerOfEndlessMode.Instance.activeResetTool = false;
        }
    }

    /// <summary>
    /// Random.Range(0, 6) yields 0 to 5, so one of six angles is picked with equal chance: ±45, ±65
    /// or ±90 degrees.
    /// </summary>
    public float GetRandomAngle()
    {
        int random = Random.Range(0, 6);
        if (random == 0)
        {
            return 45;
        }
        if (random == 1)
        {
            return -45;
        }
        if (random == 2)
        {
            return -65;
        }
        if (random == 3)
        {
            return 65;
        }
        if (random == 4)
        {
            return 90;
        }
        if (random == 5)
        {
            return -90;
        }
        else
        {
            return GetRandomAngle();
        }
    }

    /// <summary>
    /// Spawns a star at the tapped cell, starts its scale and fade tweens together, and removes it
    /// after 0.33 s.
    /// </summary>
    public void CreateStar(Vector3 mousePosition)
    {
        _star = Instantiate(star);
        _star.transform.SetParent(GridCreater.Instance.GetClickedGrid(mousePosition).transform);
        _star.transform.localPosition = Vector3.zero;
        Color _starColor = _star.GetComponent<SpriteRenderer>().color;
        _starColor.a = 1;
        _star.GetComponent<SpriteRenderer>().color = _starColor;
        _star.transform.DOScale(1.5f, 0.001f);
        _star.GetComponent<SpriteRenderer>().DOColor(new Color(255, 255, 255, 1), 0.1f);
        _star.transform.DOScale(0.7f, 0.3f);
        _star.GetComponent<SpriteRenderer>().DOColor(new Color(_starColor.r, _starColor.g, _starColor.b, 0), 0.3f);
        _star.transform.DOScale(2f, 0.1f);
        _star.GetComponent<SpriteRenderer>().DOColor(new Color(255, 255, 255, 1), 0.1f);
        Destroy(_star, 0.33f);
    }
    /// <summary>
    /// The int ranges exclude their upper bound, so the push is -150 to -121 or 120 to 149, with a
    /// fair coin for the side.
    /// </summary>
    public int GetHorizontalRandomForce()
    {
        int leftForce = Random.Range(-150, -120);
        int rightForce = Random.Range(120, 150);
        int isLeftOrRight = Random.Range(0, 2);
        if (isLeftOrRight == 0)
        {
            return leftForce;
        }
        if (isLeftOrRight == 1)
        {
            return rightForce;
        }
        return GetHorizontalRandomForce();
    }

    /// <summary>
    /// Points are the match count times (levelCount + 1); for example, 3 matched blocks at
    /// levelCount 2 give 3 × 3 = 9. Because matches form in pairs, a non-empty list always has 2 to
    /// 4 entries, so every match scores.
    /// </summary>
    void GetScoreInOneClick()
    {
        int tempPoint = 0;
        if (theSameTypeBlockList.Count == 2)
        {
            tempPoint = theSameTypeBlockList.Count * (LevelManager.levelCount + 1);
            totalPoint += tempPoint;
        }
        if (theSameTypeBlockList.Count == 3)
        {
            tempPoint = theSameTypeBlockList.Count * (LevelManager.levelCount + 1);
            totalPoint += tempPoint;
        }
        if (theSameTypeBlockList.Count == 4)
        {
            tempPoint = theSameTypeBlockList.Count * (LevelManager.levelCount + 1);
            totalPoint += tempPoint;
        }

        if (tempPoint != 0)
        {
            _addPointText = Instantiate(addPointText);
            _addPointText.GetComponent<Text>().text = "+" + tempPoint;
            _addPointText.transform.SetParent(ButtonManagerOfEndlessMode.Instance.gameOnUI.transform);
            // The "+n" text starts at local y 415 and rises to 470 while fading out over 1 s.
            _addPointText.transform.localPosition = new Vector2(0f, 415f);
            _addPointText.transform.DOLocalMoveY(470f, 1f);
            Color _scoreTextColor = _addPointText.GetComponent<Text>().color;
            _addPointText.GetComponent<Text>().DOColor(new Color(_scoreTextColor.r, _scoreTextColor.g, _scoreTextColor.b, 0), 1f);
        }
    }
    /// <summary>
    /// Reads the pointer position itself and appends exactly four entries, possibly null, in the
    /// order left, right, up, down.
    /// </summary>
    public void GetBlocksAroundClickedGrid()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        blockList.Add(BlockCreater.Instance.GetLeftBlock(GridCreater.Instance.GetClickedGrid(mousePosition)));
        blockList.Add(BlockCreater.Instance.GetRightBlock(GridCreater.Instance.GetClickedGrid(mousePosition)));
        blockList.Add(BlockCreater.Instance.GetUpBlock(GridCreater.Instance.GetClickedGrid(mousePosition)));
        blockList.Add(BlockCreater.Instance.GetDownBlock(GridCreater.Instance.GetClickedGrid(mousePosition)));
    }

    /// <summary>
    /// Clears every existing neighbour: each gets a gravity-free Rigidbody2D and a force of 1600
    /// pushing it outward by its index. Each block is then destroyed after 1 s and removed from
    /// IdDic under the id parsed from its name. Scoring is one point per block with no level
    /// multiplier; for example, three neighbours give +3. The tool is then disarmed and its button
    /// scale restored.
    /// </summary>
    public void UseCrossTool(Vector3 mouseWorldPosition)
    {
        int point = 0;
        if (ButtonManagerOfEndlessMode.Instance.activeCorssTool)
        {
            CreateStar(mouseWorldPosition);
            // blockList.Count is always 4 here, and CreateLineForCrossTool skips the null slots.
            CreateLineForCrossTool(mouseWorldPosition, blockList.Count);
            isClickedCrossTool = true;
            for (int i = 0; i < blockList.Count; i++)
            {
                if (blockList[i] != null)
                {
                    point++;
                    blockList[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
                    blockList[i].AddComponent<Rigidbody2D>();
                    blockList[i].GetComponent<Rigidbody2D>().gravityScale = 0f;
                    if (i == 0)
                    {
                        blockList[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-1600, 0));
                    }
                    if (i == 1)
                    {
                        blockList[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(1600, 0));
                    }
                    if (i == 2)
                    {
                        blockList[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1600));
                    }
                    if (i == 3)
                    {
                        blockList[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -1600));
                    }
                    Destroy(blockList[i], 1f);
                    BlockCreater.Instance.IdDic.Remove(int.Parse(blockList[i].name));
                }
            }
            if (point != 0)
            {
                totalPoint += point;
                _addPointText = Instantiate(addPointText);
                _addPointText.GetComponent<Text>().text = "+" + point;
                _addPointText.transform.SetParent(ButtonManagerOfEndlessMode.Instance.gameOnUI.transform);
                _addPointText.transform.localPosition = new Vector2(0f, 415f);
                _addPointText.transform.DOLocalMoveY(470f, 1f);
                Color _scoreTextColor = _addPointText.GetComponent<Text>().color;
                _addPointText.GetComponent<Text>().DOColor(new Color(_scoreTextColor.r, _scoreTextColor.g, _scoreTextColor.b, 0), 1f);
            }
            isUseCorssTool = true;
            ButtonManagerOfEndlessMode.Instance.activeCorssTool = false;
            ButtonManagerOfEndlessMode.Instance.CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Compares every pair of neighbours by sprite and collects each block that matches at least
    /// one other. For example, with left and up red, right blue and down empty, the list becomes
    /// [left, up]; with left and right red and up and down blue, all four are collected. Matched
    /// blocks are removed from IdDic and destroyed after 0.9 s.
    /// </summary>
    public void IsTheSameBlockType(Vector3 mouseWorldPosition)
    {
        for (int i = 0; i < blockList.Count; i++)
        {
            for (int j = i + 1; j < blockList.Count; j++)
            {
                if (blockList[i] != null && blockList[j] != null && blockList[i].GetComponent<SpriteRenderer>().sprite == blockList[j].GetComponent<SpriteRenderer>().sprite)
                {
                    if (!theSameTypeBlockList.Contains(blockList[i]))
                    {
                        theSameTypeBlockList.Add(blockList[i]);
                    }
                    if (!theSameTypeBlockList.Contains(blockList[j]))
                    {
                        theSameTypeBlockList.Add(blockList[j]);
                    }
                }
            }
        }
        if (theSameTypeBlockList.Count != 0)
        {
            CreateStar(mouseWorldPosition);
            // Drawn before the blocks are launched below, so they still sit at their cell
            // positions for CreateLine's exact comparisons.
            CreateLine(mouseWorldPosition, theSameTypeBlockList.Count);
        }
        for (int i = 0; i < theSameTypeBlockList.Count; i++)
        {
            // Checking for an existing Rigidbody2D keeps a second one from being added to a block.
            if (theSameTypeBlockList[i].GetComponent<Rigidbody2D>() == false)
            {
                theSameTypeBlockList[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
                theSameTypeBlockList[i].AddComponent<Rigidbody2D>();
                theSameTypeBlockList[i].GetComponent<Rigidbody2D>().mass = 0.95f;
                // Under gravity -70, an upward force of 500 with a random sideways push makes each
                // block pop up and fall off screen while it rotates.
                theSameTypeBlockList[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(GetHorizontalRandomForce(), 500));
                theSameTypeBlockList[i].transform.DORotate(new Vector3(0, 0, GetRandomAngle()), 0.8f);
            }
            BlockCreater.Instance.IdDic.Remove(int.Parse(theSameTypeBlockList[i].name));
            Destroy(theSameTypeBlockList[i], 0.9f);
        }
    }
    /// <summary>
    /// For each matched block, finds which side of the tapped cell it is on by exact equality of
    /// cell positions: the same y means left or right, the same x means down or up. It then draws
    /// four shrinking line pieces on every grid in the list BlockCreater returns for that side.
    /// Each piece shrinks over 0.45 s and is destroyed at 0.5 s.
    /// </summary>
    void CreateLine(Vector3 mouseWorldPosition, int theSameBlockCount)
    {
        Vector3 positionForCheck = GridCreater.Instance.GetClickedGrid(mouseWorldPosition).transform.position;
        for (int i = 0; i < theSameBlockCount; i++)
        {
            if (theSameTypeBlockList[i].transform.position.y == positionForCheck.y)
            {
                if (positionForCheck.x > theSameTypeBlockList[i].transform.position.x)
                {
                    if (BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int j = 0; j < BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                // Pieces toward the left use offsets 1.05, 0.35, -0.35 and -1.05
                                // for k = 0 to 3.
                                _lineRenderer.transform.localPosition = new Vector3(startPos - k * lineGap, 0f, 0f);
                                _lineRenderer.transform.DOScale(0f, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
                else
                {
                    if (BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int j = 0; j < BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                // The mirrored formula gives -1.05, -0.35, 0.35 and 1.05, the same
                                // four spots in reverse order.
                                _lineRenderer.transform.localPosition = new Vector3(-startPos + k * lineGap, 0f, 0f);
                                _lineRenderer.transform.DOScale(0f, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
            }
            if (theSameTypeBlockList[i].transform.position.x == positionForCheck.x)
            {
                if (positionForCheck.y > theSameTypeBlockList[i].transform.position.y)
                {
                    if (BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int j = 0; j < BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                // Vertical pieces use the same offsets along y instead of x.
                                _lineRenderer.transform.localPosition = new Vector3(0f, startPos - k * lineGap, 0f);
                                _lineRenderer.transform.DOScale(0f, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
                else
                {
                    if (BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int j = 0; j < BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                _lineRenderer.transform.localPosition = new Vector3(0f, -startPos + k * lineGap, 0f);
                                _lineRenderer.transform.DOScale(0f, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same line drawing as CreateLine, but it walks blockList so that all four cross-tool
    /// directions are drawn, skipping empty neighbour slots.
    /// </summary>
    void CreateLineForCrossTool(Vector3 mouseWorldPosition, int theSameBlockCount)
    {
        Vector3 positionForCheck = GridCreater.Instance.GetClickedGrid(mouseWorldPosition).transform.position;
        for (int i = 0; i < theSameBlockCount; i++)
        {
            if (blockList[i] != null)
            {
                if (blockList[i].transform.position.y == positionForCheck.y)
                {
                    if (positionForCheck.x > blockList[i].transform.position.x)
                    {
                        if (BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int j = 0; j < BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreater.Instance.GetLeftGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(startPos - k * lineGap, 0f, 0f);
                                    _lineRenderer.transform.DOScale(0f, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int j = 0; j < BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreater.Instance.GetRightGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(-startPos + k * lineGap, 0f, 0f);
                                    _lineRenderer.transform.DOScale(0f, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                }
            }
            // Checked again because the horizontal and vertical tests are separate blocks.
            if (blockList[i] != null)
            {
                if (blockList[i].transform.position.x == positionForCheck.x)
                {
                    if (positionForCheck.y > blockList[i].transform.position.y)
                    {
                        if (BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int j = 0; j < BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreater.Instance.GetDownGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(0f, startPos - k * lineGap, 0f);
                                    _lineRenderer.transform.DOScale(0f, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int j = 0; j < BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition)).Count; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreater.Instance.GetUpGrid(GridCreater.Instance.GetClickedGrid(mouseWorldPosition))[j].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(0f, -startPos + k * lineGap, 0f);
                                    _lineRenderer.transform.DOScale(0f, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
