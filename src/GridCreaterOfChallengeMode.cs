/*
 * Builds the challenge-mode board of rowNum by columnNum cells, colours them in a two-sprite
 * checkerboard, fills the board with the level's starting blocks, and enables the game
 * controller's collider once filling has settled. Awake creates the cells and publishes the static
 * instance. Start fills the board at once when the "showHowToPlay" preference is 2; otherwise
 * filling waits in Update until isCloseTeachUI becomes true. Either path then waits until the
 * block dictionary holds the level's block count, counts down AddBlockDoneTime, and sets
 * isAddBlockDone, which the level manager reads. GetClickedGrid maps a world click to a cell.
 */
using UnityEngine;

public class GridCreaterOfChallengeMode : MonoBehaviour
{

    public int columnNum = 12;

    public int rowNum = 9;

    public Sprite[] GridSprites;

    /// <summary>
    /// Must equal rowNum × columnNum (9 × 12 = 108), because the colouring loop and block
    /// destruction iterate over this many IDs.
    /// </summary>
    public static int gridCount = 108; //所有格子数量

    /// <summary>
    /// Seconds of delay, counted down only while the board is full and the game is not stopped. It
    /// is never reset, so the collider is enabled once per scene.
    /// </summary>
    private float AddBlockDoneTime = 0.72f;

    public bool isNotFirstTimeToPlay = false;

    public bool isFirstTimeToPlay = false;//判断是否已经关闭教学界面

    public bool isCloseTeachUI = false;

    public bool isAddBlockDone = false;//判断是否已经添加完了Block

    public float xOff = 0.65F;//选择范围

    public float yOff = 0.65F;//选择范围

    public float gridGap = 20F;//增加Block之间的空地

    public static int updateCountOfChallengeMode;

    public static int updateLevelOfChallengeMode;

    public GameObject _grid;//格子

    public GameObject gamecontroller;//判断是哪个格子被点击了

    public GameObject[,] gridArray;//存储所有格子



    public static int blockCount;

    private static GridCreaterOfChallengeMode mInstance;


    public static GridCreaterOfChallengeMode Instance
    {
        get
        {
            return mInstance;

        }
    }

    /// <summary>
    /// Unique IDs are row × 12 + column, so the divisor is fixed at 12 and not read from columnNum;
    /// e.g. ID 27 is row 2.
    /// </summary>
    public int GetRowNum(int UniqueID)
    {
        return UniqueID / 12;
    }

    public int GetColumnNum(int UniqueID)
    {
        // Uses the same fixed width: ID 27 gives column 3.
        return UniqueID % 12;
    }

    // Use this for initialization
    void Awake()
    {
        mInstance = this;
        Application.targetFrameRate = 60;
        // Indexed [row, column]; each cell is named by its unique ID so a hit object can be mapped
        // back to its ID.
        gridArray = new GameObject[rowNum, columnNum];
        //创建格子
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                gridArray[i, j] = GameObject.Instantiate(_grid);
                gridArray[i, j].transform.SetParent(gameObject.transform);
                int uniqueID = i * 12 + j;
                // The row index drives local x and the column index drives local y, each spaced by
                // gridGap.
                gridArray[i, j].transform.localPosition = new Vector3(i * gridGap, j * gridGap, 0F);
                gridArray[i, j].name = uniqueID.ToString();
            }
        }

        // Cell 0 takes sprite 0. The first cell of each row alternates by row (row 1 sprite 1, row
        // 2 sprite 0, and so on), and every other cell takes the opposite of its left neighbour,
        // giving a checkerboard. E.g. ID 12 gets sprite 1, so ID 13 gets sprite 0.
        for (int i = 0; i < gridCount; i++)
        {
            if (i == 0)
            {
                gridArray[0, 0].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
            }
            if (i != 0)
            {
                if (i % 12 == 0)
                {

                    if (i == 12)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[1];
                    }
                    if (i == 24)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
                    }
                    if (i == 36)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[1];
                    }
                    if (i == 48)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
                    }
                    if (i == 60)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[1];
                    }
                    if (i == 72)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
                    }
                    if (i == 84)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[1];
                    }
                    if (i == 96)
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
                    }
                }
                else if (i % 12 != 0)
                {
                    // This compares sprite references, so GridSprites[0] and GridSprites[1] must
                    // be distinct assets for the alternation to work.
                    if (gridArray[GetRowNum(i - 1), GetColumnNum(i - 1)].transform.GetComponent<SpriteRenderer>().sprite == GridSprites[0])
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[1];
                    }
                    else
                    {
                        gridArray[GetRowNum(i), GetColumnNum(i)].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
                    }
                }
            }
        }


    }


    // Use this for initialization
    void Start()
    {
        // The block count for each level comes from a string list indexed by the zero-based level,
        // and it is parsed again on every loop test.
        if (PlayerPrefs.GetInt("showHowToPlay") == 2)
        {
            for (int i = 0; i < int.Parse(InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
            {
                BlockCreaterOfChallengeMode.Instance.CreateRandomBlock();
            }
            // Selects the second Update branch, which waits for filling without checking
            // isCloseTeachUI.
            isNotFirstTimeToPlay = true;
        }
    }

    //判断yx区间的数值
    public Vector3 GetGridPosition(Vector3 gridPosition, Vector3 mouseClickPosition)
    {
        // The bounds are strict: a click exactly xOff or yOff from the centre counts as outside. A
        // miss returns Vector3.zero.
        if ((gridPosition.y - yOff < mouseClickPosition.y && mouseClickPosition.y < gridPosition.y + yOff) && (gridPosition.x - xOff < mouseClickPosition.x && mouseClickPosition.x < gridPosition.x + xOff))
        {
            return gridPosition;
        }
        return Vector3.zero;
    }

    //判断点击格子
    public GameObject GetClickedGrid(Vector3 mouseClickPosition)
    {
        // Scans row by row and returns the first cell whose position equals what GetGridPosition
        // returned, meaning its box contains the click; returns null if no cell matches.
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                if (gridArray[i, j].transform.position == GetGridPosition(gridArray[i, j].transform.position, mouseClickPosition))
                {
                    return gridArray[i, j];
                }
            }
        }
        return null;
    }




    // Update is called once per frame
    void Update()
    {
        if (isCloseTeachUI)
        {
            // Runs on the frame isCloseTeachUI becomes true; clearing the flag right after keeps
            // the blocks from being created again.
            for (int i = 0; i < int.Parse(InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
            {
                BlockCreaterOfChallengeMode.Instance.CreateRandomBlock();
            }
            isCloseTeachUI = false;
            isFirstTimeToPlay = true;
        }
        if (isFirstTimeToPlay)
        {
            // The block count must equal the level's target exactly. While the game is stopped the
            // countdown pauses; it does not complete.
            if (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Count == int.Parse(InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode]) && isAddBlockDone == false && CountTime.Instance.isStopGame == false && isCloseTeachUI == false)
            {
                AddBlockDoneTime -= Time.deltaTime;
                if (AddBlockDoneTime < 0)
                {
                    // Enabling the collider lets the controller receive clicks, so input starts
                    // only after the delay.
                    gamecontroller.GetComponent<BoxCollider2D>().enabled = true;
                    isAddBlockDone = true;
                }
            }
        }
        else
        {
            if (isNotFirstTimeToPlay)
            {
                if (BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode.Count == int.Parse(InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode]) && isAddBlockDone == false && CountTime.Instance.isStopGame == false)
                {
                    AddBlockDoneTime -= Time.deltaTime;
                    if (AddBlockDoneTime < 0)
                    {
                        gamecontroller.GetComponent<BoxCollider2D>().enabled = true;
                        isAddBlockDone = true;
                    }
                }
            }
        }
    }
}
