/*
 * Runs the challenge-mode board's click handling: each accepted click reads the four blocks next
 * to the clicked grid, removes same-sprite neighbours or, when the cross tool is armed, every
 * neighbour, and turns that into points, a timer reward and short-lived effects. OnMouseDown
 * drives one click in a fixed order: it fills blockList, matches into theSameTypeBlockList, draws
 * lines, scores, runs the cross tool, and clears both lists, so both lists hold data only within
 * one click. Removed blocks leave BlockCreaterOfChallengeMode's ID dictionary at once but are
 * destroyed 0.9 s later, after their physics or tween motion plays. Update polls the reset-tool
 * flag every frame and reshuffles all blocks to fresh grid IDs when it is set. Best scores go to
 * PlayerPrefs per level, and the sum over 100 levels goes to the leaderboard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
public class GameControllerOfChallengeMode : MonoBehaviour
{
    public Text scoreText;
    /// <summary>
    /// Running score for this game. Only GetScoreInOneClick and UseCrossTool add to it, and
    /// OnMouseDown copies it into scoreText after every click.
    /// </summary>
    public int totalPoint = 0;
    /// <summary>
    /// Prefabs that are instantiated per click. The matching underscore fields below hold only the
    /// most recent instance, which is why OnMouseDown can schedule its destruction.
    /// </summary>
    public GameObject star;
    public GameObject gridCenter;
    public GameObject addPointText;
    public GameObject reduceTimeText;
    private GameObject _star;
    private GameObject _addPointText;
    private GameObject _reduceTimeText;

    /// <summary>
    /// Prefab for one dash of the line effect. CreateLine and CreateLineForCrossTool spawn four of
    /// these per grid cell and destroy each one after 0.5 s.
    /// </summary>
    public GameObject lineRenderer;
    private GameObject _lineRenderer;

    /// <summary>
    /// The clicked grid's neighbours in the fixed order left, right, up, down, with null where
    /// GetXBlock yields none. UseCrossTool uses that index order to pick each block's push
    /// direction.
    /// </summary>
    List<GameObject> blockList = new List<GameObject>();
    /// <summary>
    /// Distinct neighbour blocks that share a sprite with at least one other neighbour. Its size,
    /// from 0 to 4, sets the points and the timer reward.
    /// </summary>
    public List<GameObject> theSameTypeBlockList = new List<GameObject>();
    /// <summary>
    /// With startPos 1.05 and lineGap 0.7, dash k sits at startPos - k*lineGap, giving 1.05, 0.35,
    /// -0.35 and -1.05 for k = 0 to 3, so the four dashes sit evenly and symmetrically around the
    /// centre of each grid cell.
    /// </summary>
    public float lineGap = 0.7f;
    public float startPos = 1.05f;
    /// <summary>
    /// Scratch map from a block's old grid index to its GameObject, used only inside UseResetTool
    /// and emptied at its end.
    /// </summary>
    private Dictionary<int, GameObject> tempSaveBlockList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Singleton access. It is assigned in Awake, so the last instance to wake is the one returned.
    /// </summary>
    public static GameControllerOfChallengeMode Instance { get { return mInstance; } }

    /// <summary>
    /// Click and tool flags. This class only ever sets them to true and never reads them itself.
    /// </summary>
    public bool isClickedMouse = false;
    public bool isUseCorssTool = false;
    public bool isClickedRightGrid = false;
    public bool isClickedCrossTool = false;
    public bool isClickedResetTool = false;

    public bool isPlayGameOverSound = false;

    /// <summary>
    /// Seconds of timer reward from the latest click, taken from GetRewardTimer. A click with no
    /// match sets it back to 0.
    /// </summary>
    public float timerCount = 0;

    private static GameControllerOfChallengeMode mInstance=null;
    void Awake()
    {
        mInstance = this;
        // Gravity is far stronger than Unity's default of -9.81, so matched blocks, which get a
        // Rigidbody2D with normal gravity scale, arc up and drop off the board quickly, well
        // within their 0.9 s lifetime.
        Physics2D.gravity = new Vector2(0, -70);
        scoreText.GetComponent<Text>();
    }
    void Update()
    {
        // The reset tool is polled here rather than being run by its button, so it takes effect on
        // the next frame after activeResetTool is set.
        UseResetTool();
    }

    public void ShowAds()
    {
        AdsManager.instance.ShowADInter();
    }

    /// <summary>
    /// Unity calls this when the object's collider is clicked. Each step reads the grid under the
    /// current pointer position, so every lookup in one call refers to the same cell.
    /// </summary>
    void OnMouseDown()
    {
        // Two simultaneous touches are ignored, though the best score and score text below still
        // refresh.
        if (UnityEngine.Input.touchCount != 2)
        {
            Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
            // Must run first, because the matching, the line drawing and the cross tool all read
            // blockList.
            GetBlocksAroundClickedGrid();
            // While either tool is armed, no matching happens. The click then only feeds the cross
            // tool, or does nothing more while a reset is pending.
            if (!(ButtonManagerOfChallengeMode.Instance.activeCorssTool || ButtonManagerOfChallengeMode.Instance.activeResetTool))
            {
                IsTheSameBlockType(mouseWorldPosition);
                if (theSameTypeBlockList.Count != 0)
                {
                    CreateStar(mouseWorldPosition);
                    isClickedRightGrid = true;
                }
                GetScoreInOneClick();
                // A click with no matching pair costs one second: it plays the miss sound, takes 1
                // from CountTime._time, and floats a "-1s" label 0.75 units up from the clicked
                // cell over 0.5 s.
                if (theSameTypeBlockList.Count == 0)
                {
                    SoundControllerOfChallengeMode.Instance.falseSource.Play();
                    CountTime.Instance._time -= 1;
                    _reduceTimeText = Instantiate(reduceTimeText);
                    _reduceTimeText.GetComponent<TextMesh>().text = "-1s";
                    _reduceTimeText.transform.SetParent(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition).transform);
                    _reduceTimeText.transform.localPosition = Vector2.zero;
                    _reduceTimeText.transform.DOLocalMoveY(0.75f, 0.5f);
                }
            }
            // Runs after matching and does nothing unless the cross tool is armed. In that case
            // the matching block above was skipped, so blockList is still complete.
            UseCrossTool(mouseWorldPosition);
            isClickedMouse = true;
            // Has to be read before the list is cleared on the next line, or it would always be 0.
            timerCount = GetRewardTimer();
            // Both lists are cleared so that the next click starts empty.
            // GetBlocksAroundClickedGrid only appends, so without this blockList would grow past
            // four and the direction indices would shift.
            theSameTypeBlockList.Clear();
            blockList.Clear();
            if (_addPointText != null)
            {
                // Destruction delays run slightly past each label's tween: 1.1 s against the 1 s
                // rise and fade, and 0.55 s against the 0.5 s move.
                Destroy(_addPointText, 1.1f);
            }
            if (_reduceTimeText != null)
            {
                Destroy(_reduceTimeText, 0.55f);
            }
        }
        UpdateBestScore();
        scoreText.text = totalPoint.ToString();
    }

    /// <summary>
    /// The key is the level number followed by "Score", so level 7 uses "7Score". A missing key
    /// reads as 0, which means any positive score sets a first record.
    /// </summary>
    public void UpdateBestScore()
    {
        if (totalPoint > PlayerPrefs.GetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score"))
        {
            PlayerPrefs.SetInt(StaticVariableInChallengeMode.levelCountOfChallengeMode + "Score", totalPoint);
            var bestScorePointIn100Levels = 0;
            // Sums the stored best of levels 0 to 99 and reports that total, so the leaderboard
            // holds the sum of per-level bests, not this game's score.
            for (int levelCountIndex = 0; levelCountIndex < 100; levelCountIndex++)
            {
                bestScorePointIn100Levels += PlayerPrefs.GetInt(levelCountIndex + "Score");
            }
            Leaderboard.instance.ReportScore(bestScorePointIn100Levels, Leaderboard.LEVEL_TAOTAL_SCORE);
            LevelManagerOfChallengeMode.Instance.isCreateNewRecord = true;
        }
    }

    /// <summary>
    /// Clears the board and swaps the in-game UI for the game-over UI. It also sets stopAddBlock to
    /// false and plays the game-over sound.
    /// </summary>
    public void EndGame()
    {
        LevelManagerOfChallengeMode.Instance.stopAddBlock = false;
        LevelManagerOfChallengeMode.Instance.DestoryTheBlocks();
        LevelManagerOfChallengeMode.Instance.gameOnUI.SetActive(false);
        LevelManagerOfChallengeMode.Instance.gameOverUI.SetActive(true);
        SoundControllerOfChallengeMode.Instance.gameOverSource.Play();
    }

    /// <summary>
    /// Reshuffles every block on the board onto new grid IDs, then turns its own flag off so it
    /// runs once per activation.
    /// </summary>
    public void UseResetTool()
    {
        if (ButtonManagerOfChallengeMode.Instance.activeResetTool)
        {
            isClickedResetTool = true;
            for (int gridIndex = 0; gridIndex < GridCreaterOfChallengeMode.gridCount; gridIndex++)
            {
                // Blocks are keyed by grid index, so only occupied indices are collected. Each one
                // is shrunk to scale 0 almost at once to hide the jump.
                if (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.ContainsKey(gridIndex))
                {
                    tempSaveBlockList.Add(gridIndex, BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[gridIndex]);
                    BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[gridIndex].transform.DOScale(0, 0.001f);
                }
            }
            // The ID map is emptied before any block is re-added. That way the Add calls below do
            // not meet old keys, and every position is free to be picked again.
            BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Clear();
            for (int gridIndex = 0; gridIndex < GridCreaterOfChallengeMode.gridCount; gridIndex++)
            {
                if (tempSaveBlockList.ContainsKey(gridIndex))
                {
                    // A random start index goes to GetUniqueID, and the block moves to the ID it
                    // returns. GetRowNum and GetColumnNum turn that ID into the grid cell to
                    // parent under.
                    int nextCreatIdByRandom = UnityEngine.Random.Range(0, GridCreaterOfChallengeMode.gridCount);
                    int finalId = BlockCreaterOfChallengeMode.Instance.GetUniqueID(nextCreatIdByRandom);
                    tempSaveBlockList[gridIndex].transform.SetParent(GridCreaterOfChallengeMode.Instance.gridArray[BlockCreaterOfChallengeMode.GetRowNum(finalId), BlockCreaterOfChallengeMode.GetColumnNum(finalId)].transform);
                    // The block's name is kept equal to its ID, because removal elsewhere in this
                    // class finds the dictionary key by int.Parse of the name.
                    tempSaveBlockList[gridIndex].transform.name = finalId.ToString();
                    BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Add(finalId, tempSaveBlockList[gridIndex]);
                    tempSaveBlockList[gridIndex].transform.localPosition = Vector3.zero;
                    // Grows the block back from 0 to its board scale of 0.9789474 over 0.5 s at
                    // its new cell.
                    BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode[finalId].transform.DOScale(0.9789474f, 0.5f);
                }
            }
            tempSaveBlockList.Clear();
            ButtonManagerOfChallengeMode.Instance.activeResetTool = false;
        }
    }

    /// <summary>
    /// Maps the match count to seconds of reward: 2, 3 and 4 give 2, 3 and 4 seconds, and anything
    /// else, including 0 and 1, gives 0.
    /// </summary>
    public float GetRewardTimer()
    {
        if (theSameTypeBlockList.Count == 2)
        {
            return 2;
        }
        if (theSameTypeBlockList.Count == 3)
        {
            return 3;
        }
        if (theSameTypeBlockList.Count == 4)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Picks one of six rotations for a flung block. Random.Range(0, 6) yields 0 to 5, which map to
    /// ±45, ±65 and ±90 degrees.
    /// </summary>
    public float GetRandomAngle()
    {
        int angleRandom = UnityEngine.Random.Range(0, 6);
        if (angleRandom == 0)
        {
            return 45;
        }
        if (angleRandom == 1)
        {
            return -45;
        }
        if (angleRandom == 2)
        {
            return -65;
        }
        if (angleRandom == 3)
        {
            return 65;
        }
        if (angleRandom == 4)
        {
            return 90;
        }
        if (angleRandom == 5)
        {
            return -90;
        }
        return GetRandomAngle();
    }

    /// <summary>
    /// Spawns a star on the clicked cell at full opacity and starts scale and colour tweens on it
    /// together. The star is destroyed after 0.33 s, before the longer 0.8 s tweens would finish.
    /// </summary>
    public void CreateStar(Vector3 mousePosition)
    {
        _star = Instantiate(star);
        _star.transform.SetParent(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mousePosition).transform);
        _star.transform.localPosition = Vector3.zero;
        Color initialColor = _star.GetComponent<SpriteRenderer>().color;
        initialColor.a = 1.0f;
        _star.GetComponent<SpriteRenderer>().color = initialColor;
        _star.transform.DOScale(1.5f, 0.001f);
        _star.GetComponent<SpriteRenderer>().DOColor(new Color(255, 255, 255, 0.8f), 0.8f);
        _star.transform.DOScale(0.7f, 0.3f);

        _star.GetComponent<SpriteRenderer>().DOColor(new Color(initialColor.r, initialColor.g, initialColor.b, 0.2f), 0.3f);
        _star.transform.DOScale(2.0f, 0.1f);

        _star.GetComponent<SpriteRenderer>().DOColor(new Color(255, 255, 255, 0.8f), 0.8f);
        Destroy(_star, 0.33f);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the result is either -150 to -121 or 120
    /// to 149, picked at even odds. A match flings its blocks sideways by at least 120 units of
    /// force in either direction.
    /// </summary>
    public int GetHorizontalRandomForce()
    {
        int left = UnityEngine.Random.Range(-150, -120);
        int right = UnityEngine.Random.Range(120, 150);
        int forceRandom = UnityEngine.Random.Range(0, 2);
        if (forceRandom == 0)
        {
            return left;
        }
        if (forceRandom == 1)
        {
            return right;
        }
        else
        {
            return GetHorizontalRandomForce();
        }
    }

    /// <summary>
    /// Adds one point per matched block for 2, 3 or 4 matches, so three matches give +3. A count of
    /// 0 or 1 adds nothing and shows no label.
    /// </summary>
    void GetScoreInOneClick()
    {
        int addPointNum = 0;
        if (theSameTypeBlockList.Count == 2)
        {
            addPointNum = 2;
            totalPoint += addPointNum;
        }
        if (theSameTypeBlockList.Count == 3)
        {
            addPointNum = 3;
            totalPoint += addPointNum;
        }
        if (theSameTypeBlockList.Count == 4)
        {
            addPointNum = 4;
            totalPoint += addPointNum;
        }
        if (addPointNum != 0)
        {
            _addPointText = Instantiate(addPointText);
            _addPointText.GetComponent<Text>().text = "+" + addPointNum.ToString();
            _addPointText.transform.SetParent(ButtonManagerOfChallengeMode.Instance.gameOn.transform);
            // The label starts at y = 415 under the in-game UI object and rises to 470 while
            // fading to zero alpha over 1 s.
            _addPointText.transform.localPosition = new Vector2(0, 415);
            _addPointText.transform.DOLocalMoveY(470, 1);
            Color color = _addPointText.GetComponent<Text>().color;
            _addPointText.GetComponent<Text>().DOColor(new Color(color.r, color.g, color.b, 0), 1);
        }
    }

    /// <summary>
    /// Appends exactly four entries in the fixed order left, right, up, down, with null kept for
    /// missing neighbours so the indices stay aligned. It reads the pointer position itself, not a
    /// passed value.
    /// </summary>
    public void GetBlocksAroundClickedGrid()
    {
        Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
        blockList.Add(BlockCreaterOfChallengeMode.Instance.GetLeftBlock(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)));
        blockList.Add(BlockCreaterOfChallengeMode.Instance.GetRightBlock(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)));
        blockList.Add(BlockCreaterOfChallengeMode.Instance.GetUpBlock(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)));
        blockList.Add(BlockCreaterOfChallengeMode.Instance.GetDownBlock(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)));
    }

    /// <summary>
    /// The cross tool clears every existing neighbour whatever its sprite, scoring 1 point per
    /// non-null entry. It disarms itself and resets the button's scale once it has run.
    /// </summary>
    public void UseCrossTool(Vector3 mouseWorldPosition)
    {
        int addPointNum = 0;
        if (ButtonManagerOfChallengeMode.Instance.activeCorssTool)
        {
            CreateStar(mouseWorldPosition);
            CreateLineForCrossTool(mouseWorldPosition, blockList.Count);
            isClickedCrossTool = true;
            for (int blockIndex = 0; blockIndex < blockList.Count; blockIndex++)
            {
                if (blockList[blockIndex] != null)
                {
                    // The point is counted before the Rigidbody2D check. A neighbour already
                    // flying from an earlier click still adds a point, but it is not pushed or
                    // removed again.
                    addPointNum += 1;
                    if (!blockList[blockIndex].GetComponent<Rigidbody2D>())
                    {
                        blockList[blockIndex].GetComponent<SpriteRenderer>().sortingOrder = 3;
                        blockList[blockIndex].AddComponent<Rigidbody2D>();
                        // Zero gravity scale keeps cross-tool blocks on straight lines away from
                        // the cell, unlike matched blocks, which fall.
                        blockList[blockIndex].GetComponent<Rigidbody2D>().gravityScale = 0;
                        // Index order from GetBlocksAroundClickedGrid sets the direction: 0 is
                        // left, so force is -1800 x; 1 is right, +1800 x; 2 is up, +1800 y; and 3
                        // is down, -1800 y.
                        if (blockIndex == 0)
                        {
                            blockList[blockIndex].GetComponent<Rigidbody2D>().AddForce(new Vector2(-1800, 0));
                        }
                        if (blockIndex == 1)
                        {
                            blockList[blockIndex].GetComponent<Rigidbody2D>().AddForce(new Vector2(1800, 0));
                        }
                        if (blockIndex == 2)
                        {
                            blockList[blockIndex].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1800));
                        }
                        if (blockIndex == 3)
                        {
                            blockList[blockIndex].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -1800));
                        }
                        Destroy(blockList[blockIndex], 0.9f);
                        // The ID entry goes at once, so the grid counts as empty while the block
                        // is still moving during its 0.9 s before destruction.
                        BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Remove(int.Parse(blockList[blockIndex].transform.name));
                    }
                }
            }
            if (addPointNum != 0)
            {
                totalPoint += addPointNum;
                _addPointText = Instantiate(addPointText);
                _addPointText.GetComponent<Text>().text = "+" + addPointNum.ToString();
                _addPointText.transform.SetParent(ButtonManagerOfChallengeMode.Instance.gameOn.transform);
                _addPointText.transform.localPosition = new Vector2(0, 415);
                _addPointText.transform.DOLocalMoveY(470, 1);
                Color color = _addPointText.GetComponent<Text>().color;
                _addPointText.GetComponent<Text>().DOColor(new Color(color.r, color.g, color.b, 0), 1);
            }
            isUseCorssTool = true;
            ButtonManagerOfChallengeMode.Instance.activeCorssTool = false;
            ButtonManagerOfChallengeMode.Instance.CrossButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Compares every pair of non-null neighbours by sprite reference and collects each block in
    /// any matching pair, without duplicates. If left and up match, that gives 2. If left matches
    /// right and up matches down with a different sprite, all 4 are collected.
    /// </summary>
    public void IsTheSameBlockType(Vector3 mouseWorldPosition)
    {
        for (int i = 0; i < blockList.Count; i++)
        {
            for (int j = i + 1; j < blockList.Count; j++)
            {
                if (blockList[i] != null && blockList[j] != null)
                {
                    if (blockList[i].GetComponent<SpriteRenderer>().sprite == blockList[j].GetComponent<SpriteRenderer>().sprite)
                    {
                        if (!(theSameTypeBlockList.Contains(blockList[i])))
                        {
                            theSameTypeBlockList.Add(blockList[i]);
                        }
                        if (!(theSameTypeBlockList.Contains(blockList[j])))
                        {
                            theSameTypeBlockList.Add(blockList[j]);
                        }
                    }
                }
            }
        }
        // Lines are drawn before the blocks are given physics, while their positions still equal
        // their grid positions, which the exact comparisons in CreateLine rely on.
        CreateLine(mouseWorldPosition, theSameTypeBlockList.Count);
        for (int theSameBlockIndex = 0; theSameBlockIndex < theSameTypeBlockList.Count; theSameBlockIndex++)
        {
            // A block that already has a Rigidbody2D is left in flight as it is. It is still taken
            // out of the ID map and destroyed with the rest.
            if (!theSameTypeBlockList[theSameBlockIndex].GetComponent<Rigidbody2D>())
            {
                theSameTypeBlockList[theSameBlockIndex].GetComponent<SpriteRenderer>().sortingOrder = 3;
                theSameTypeBlockList[theSameBlockIndex].AddComponent<Rigidbody2D>();
                theSameTypeBlockList[theSameBlockIndex].GetComponent<Rigidbody2D>().mass = 0.95f;
                // Each block gets a random sideways force and a fixed upward force of 500, plus a
                // random spin over 0.8 s, before it is destroyed at 0.9 s.
                theSameTypeBlockList[theSameBlockIndex].GetComponent<Rigidbody2D>().AddForce(new Vector2(GetHorizontalRandomForce(), 500));
                theSameTypeBlockList[theSameBlockIndex].transform.DORotate(new Vector3(0, 0, GetRandomAngle()), 0.8f);
            }
            // The block's name is parsed as its ID key, so a block whose name is not an integer
            // would make int.Parse throw here.
            BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Remove(int.Parse(theSameTypeBlockList[theSameBlockIndex].transform.name));
            Destroy(theSameTypeBlockList[theSameBlockIndex], 0.9f);
        }
    }

    /// <summary>
    /// For each matched block, finds the side of the clicked cell it lies on and places four fading
    /// dashes in every grid cell that GetXGrid returns for that side. A block in the same row goes
    /// left or right; a block in the same column goes down or up.
    /// </summary>
    void CreateLine(Vector3 mouseWorldPosition, int theSameBlockCount)
    {
        Vector3 clickPosition = GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition).transform.position;
        for (int blockIndex = 0; blockIndex < theSameBlockCount; blockIndex++)
        {
            // Positions are compared for exact equality, so this only matches while the blocks are
            // still exactly on their grid cells.
            if (theSameTypeBlockList[blockIndex].transform.position.y == clickPosition.y)
            {
                // Clicked x larger than the block's x means the block is on the left. The dashes
                // run from +1.05 down to -1.05 in each cell's local x.
                if (clickPosition.x > theSameTypeBlockList[blockIndex].transform.position.x)
                {
                    if (BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        // GetLeftGrid is called again on every loop step and in the parent
                        // assignment. A null result skips that side.
                        for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                        {
                            for (int countIndex = 0; countIndex < 4; countIndex++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                _lineRenderer.transform.localPosition = new Vector3(startPos - countIndex * lineGap, 0, 0);
                                _lineRenderer.transform.DOScale(0, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
                else
                {
                    if (BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                        {
                            for (int countIndex = 0; countIndex < 4; countIndex++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                // The mirrored side uses the negated offsets, -1.05 up to +1.05,
                                // so the dashes are laid out in the opposite order.
                                _lineRenderer.transform.localPosition = new Vector3(-startPos + countIndex * lineGap, 0, 0);
                                _lineRenderer.transform.DOScale(0, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
            }
            // This is a separate if, not an else. For a block in the clicked column, a lower y
            // goes to the down cells and any other y goes to the up cells.
            if (theSameTypeBlockList[blockIndex].transform.position.x == clickPosition.x)
            {
                if (clickPosition.y > theSameTypeBlockList[blockIndex].transform.position.y)
                {
                    if (BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                        {
                            for (int countIndex = 0; countIndex < 4; countIndex++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                _lineRenderer.transform.localPosition = new Vector3(0, startPos - countIndex * lineGap, 0);
                                _lineRenderer.transform.DOScale(0, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
                else
                {
                    if (BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                    {
                        for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                        {
                            for (int countIndex = 0; countIndex < 4; countIndex++)
                            {
                                _lineRenderer = Instantiate(lineRenderer);
                                _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                _lineRenderer.transform.localPosition = new Vector3(0, -startPos + countIndex * lineGap, 0);
                                _lineRenderer.transform.DOScale(0, 0.45f);
                                Destroy(_lineRenderer, 0.5f);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same dash layout as CreateLine, but it runs over blockList, so all present neighbours get
    /// lines whatever their sprites. The count passed in is blockList.Count, which is four when
    /// called from OnMouseDown.
    /// </summary>
    void CreateLineForCrossTool(Vector3 mouseWorldPosition, int theSameBlockCount)
    {
        Vector3 clickPosition = GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition).transform.position;
        // Null neighbours are skipped in both the row and column checks, because blockList keeps
        // null placeholders to hold the direction indices.
        for (int blockIndex = 0; blockIndex < theSameBlockCount; blockIndex++)
        {
            if (blockList[blockIndex] != null)
            {
                if (blockList[blockIndex].transform.position.y == clickPosition.y)
                {
                    if (clickPosition.x > blockList[blockIndex].transform.position.x)
                    {
                        if (BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                            {
                                for (int countIndex = 0; countIndex < 4; countIndex++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetLeftGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(startPos - countIndex * lineGap, 0, 0);
                                    _lineRenderer.transform.DOScale(0, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                            {
                                for (int countIndex = 0; countIndex < 4; countIndex++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetRightGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(-startPos + countIndex * lineGap, 0, 0);
                                    _lineRenderer.transform.DOScale(0, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                }
            }
            // Checked again on its own, because the column test below follows the row test as a
            // separate branch.
            if (blockList[blockIndex] != null)
            {
                if (blockList[blockIndex].transform.position.x == clickPosition.x)
                {
                    if (clickPosition.y > blockList[blockIndex].transform.position.y)
                    {
                        if (BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                            {
                                for (int countIndex = 0; countIndex < 4; countIndex++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetDownGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(0, startPos - countIndex * lineGap, 0);
                                    _lineRenderer.transform.DOScale(0, 0.45f);
                                    Destroy(_lineRenderer, 0.5f);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)) != null)
                        {
                            for (int gridIndex = 0; gridIndex < BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition)).Count; gridIndex++)
                            {
                                for (int countIndex = 0; countIndex < 4; countIndex++)
                                {
                                    _lineRenderer = Instantiate(lineRenderer);
                                    _lineRenderer.transform.SetParent(BlockCreaterOfChallengeMode.Instance.GetUpGrid(GridCreaterOfChallengeMode.Instance.GetClickedGrid(mouseWorldPosition))[gridIndex].transform);
                                    _lineRenderer.transform.localPosition = new Vector3(0, -startPos + countIndex * lineGap, 0);
                                    _lineRenderer.transform.DOScale(0, 0.45f);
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
