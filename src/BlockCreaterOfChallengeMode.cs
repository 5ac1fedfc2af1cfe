/*
 * Spawns block prefabs into the cells of a challenge-mode grid and answers which cells and blocks
 * lie in a straight line from a clicked cell. Each cell is addressed by one integer key, row * 12
 * + column, and IdDicOfChallengeMode maps every occupied key to its block. Every free-cell search
 * and line query reads that dictionary. Awake sets the singleton and reads subType from the level
 * data. CreateRandomBlock then uses one of the first subType entries of the static subobjectList
 * as a prefab index, so that list must hold at least subType items before any block is spawned.
 * The subtype lists are built from random draws that avoid repeats by drawing again recursively.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BlockCreaterOfChallengeMode : MonoBehaviour
{
    /// <summary>
    /// Each array is one prefab set. TypeOfBlock picks a set by level number, and CreateRandomBlock
    /// indexes it with values from subobjectList, which the generators below fill with numbers from
    /// 0 to 7.
    /// </summary>
    public GameObject[] randomBlockTypeOfSeKuai;
    public GameObject[] randomBlockTypeOfShuiGuo;
    public GameObject[] randomBlockTypeOfZiRan;
    public GameObject[] randomBlockTypeOfTaiQiu;
    public GameObject[] randomBlockTypeOfEC;
    public GameObject[] randomBlockTypeOfTangGuo;
    public GameObject[] randomBlockTypeOfMaJiang;
    public GameObject[] randomBlockTypeOfJiHe;
    public GameObject[] randomBlockTypeOfGuoQi;
    public GameObject[] randomBlockTypeOfBoLang;

    /// <summary>
    /// Key is the cell id from GetID and value is the block spawned there. Only keys present here
    /// count as occupied for spawning and for the line queries.
    /// </summary>
    public Dictionary<int, GameObject> IdDicOfChallengeMode = new Dictionary<int, GameObject>();
    private GameObject blockBG;
    public GameObject gridCenter;
    /// <summary>
    /// Being static, this list is shared by all instances; CreateRandomBlock reads its entries 0 to
    /// subType-1.
    /// </summary>
    public static List<int> subobjectList = new List<int>();

    /// <summary>
    /// The index into subobjectList used by the most recent CreateRandomBlock call.
    /// </summary>
    public int type2 = 0;
    public int subType = 0;
    private static BlockCreaterOfChallengeMode mInstance;
    public static BlockCreaterOfChallengeMode Instance { get { return mInstance; } }

    public int ChooseBlockType(int levelcount)
    {

        return levelcount % 10;
    }

    public GameObject[] TypeOfBlock(int levelcount)
    {
        // Level 23 gives 23 % 10 = 3, which selects randomBlockTypeOfBoLang, so the sets cycle
        // every ten levels.
        switch (ChooseBlockType(levelcount))
        {
            case 0: return randomBlockTypeOfSeKuai;
            case 1: return randomBlockTypeOfShuiGuo;
            case 2: return randomBlockTypeOfTangGuo;
            case 3: return randomBlockTypeOfBoLang;
            case 4: return randomBlockTypeOfMaJiang;
            case 5: return randomBlockTypeOfTaiQiu;
            case 6: return randomBlockTypeOfGuoQi;
            case 7: return randomBlockTypeOfJiHe;
            case 8: return randomBlockTypeOfEC;
            case 9: return randomBlockTypeOfZiRan;
            default: return TypeOfBlock(levelcount);
        }
    }

    void Awake()
    {
        mInstance = this;
        // The same entry of InitUserLevel.listSubtype is parsed again as the item count in the two
        // GetSubobjectType methods.
        subType = int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]);
    }
	/// <summary>
	/// Gets the iD.根据行列数获取唯一ID
	/// </summary>
	/// <returns>The iD.</returns>
	/// <param name="rowNum">Row number.</param>
	/// <param name="columnNum">Column number.</param>
	public static int GetID(int rowNum , int columnNum)
    {
        // Row 2, column 5 gives 2 * 12 + 5 = 29. GetRowNum and GetColumnNum undo this only while
        // the column stays within 0 to 11.
        return (rowNum * 12 + columnNum);
    }


    /// <summary>
    /// Gets the row number.根据唯一ID获取行数
    /// </summary>
    /// <returns>The row number.</returns>
    /// <param name="UniqueID">Unique I.</param>
    public static int GetRowNum(int UniqueID)
    {
        // Integer division drops the column: 29 / 12 = 2.
        return (UniqueID / 12);
    }

    /// <summary>
    /// Gets the column number.根据唯一ID获取列数
    /// </summary>
    /// <returns>The column number.</returns>
    /// <param name="UniqueID">Unique I.</param>
    public static int GetColumnNum(int UniqueID)
    {
        // 29 % 12 = 5.
        return (UniqueID % 12);
    }
    /// <summary>
    /// Gets the unique I.递归确保每次都生成新的唯一ID
    /// </summary>
    /// <returns>The unique I.</returns>
    /// <param name="UniqueID">Unique I.</param>
    public int GetUniqueID(int UniqueID)
    {
        // The fallback candidate is drawn from the whole board, so any free key can be returned
        // once the requested one is taken.
        int _id = UnityEngine.Random.Range(0, GridCreaterOfChallengeMode.gridCount);
        // The requested key is kept whenever it is free. Otherwise this keeps redrawing until a
        // free key turns up, so at least one key on the board must be missing from the dictionary
        // or the recursion never ends.
        if (!IdDicOfChallengeMode.ContainsKey(UniqueID))//字典中是否包含指定键
        {
            return UniqueID;
        }
        else
        {
            if (_id != UniqueID)
            {
                if (!IdDicOfChallengeMode.ContainsKey(_id))//字典中是否包含指定键
                {
                    return _id;
                }
                else
                {
                    return GetUniqueID(UniqueID);
                }
            }
        }
        return GetUniqueID(UniqueID);

    }

    /// <summary>
    /// Splits pair ids 0 to 3 into two adjacent subtype values, so the four pairs together cover 0
    /// to 7. Any other id yields null, so callers index the result only with 0 to 3.
    /// </summary>
    public int[] GetPairType(int pairId)
    {
        switch (pairId)
        {
            case 0: return new int[] { 0, 1 };
            case 1: return new int[] { 2, 3 };
            case 2: return new int[] { 4, 5 };
            case 3: return new int[] { 6, 7 };
            default: return null;
        }
    }

    /// <summary>
    /// Uses the same retry pattern as GetUniqueID, over the ids 0 to 3. The requested id is kept if
    /// it is unused, and otherwise redraws continue until an unused id appears. At least one of the
    /// four ids must therefore be absent from pairIdList.
    /// </summary>
    public int GetUniquePairId(int pairId, List<int> pairIdList)
    {
        int _id = UnityEngine.Random.Range(0, 4);
        if (!pairIdList.Contains(pairId))
        {
            return pairId;
        }
        else
        {
            if (_id != pairId)
            {
                if (!pairIdList.Contains(_id))
                {
                    return _id;
                }
                else
                {
                    return GetUniquePairId(pairId, pairIdList);
                }
            }
        }
        return GetUniquePairId(pairId, pairIdList);
    }

    /// <summary>
    /// Builds n values, with n parsed from the level data. The first pass adds a random pair. Later
    /// passes add a pair that has not been used yet while at least two slots remain. The final pass
    /// adds one value not already present when a single slot is left. For n = 5 the count goes 2,
    /// 4, 4, 4, 5, and for n = 4 it goes 2, 4 and then stops growing.
    /// </summary>
    public List<int> GetSubobjectTypeOfSpecial()
    {
        List<int> subobjectType = new List<int>();
        List<int> tempPairIdlist = new List<int>();
        for (int i = 0; i < int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
        {
            int _type = UnityEngine.Random.Range(0, 4);//保证有时出现两个配对
            if (i == 0)
            {
                subobjectType.Add(GetPairType(_type)[0]);
                subobjectType.Add(GetPairType(_type)[1]);
                tempPairIdlist.Add(_type);
            }

            // At this point the list holds at most n-1 entries, so the check below decides whether
            // a whole pair still fits.
            if ((subobjectType.Count < int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) && i != 0))
            {
                if (int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) - subobjectType.Count != 1)
                {
                    int pairId = GetUniquePairId(_type, tempPairIdlist);
                    tempPairIdlist.Add(pairId);
                    subobjectType.Add(GetPairType(pairId)[0]);
                    subobjectType.Add(GetPairType(pairId)[1]);
                }
                // When the last pass is reached with one slot open, the list holds exactly i
                // entries. GetIdForSubType therefore compares the new value against every one of
                // them.
                if (i == int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) - 1)
                {
                    int _random = UnityEngine.Random.Range(0, 8);
                    subobjectType.Add(GetIdForSubType(_random, subobjectType, i, 8));
                }
            }

        }
        return subobjectType;
    }

    /// <summary>
    /// Returns n values from 0 to 7 that are all different. The first is kept as drawn, and each
    /// later one is redrawn until it matches no earlier entry, so n must not exceed 8.
    /// </summary>
    public List<int> GetSubobjectTypeOfNomal()
    {
        List<int> subobjectType = new List<int>();

        for (int i = 0; i < int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
        {
            int _type = UnityEngine.Random.Range(0, 8);
            if (i == 0)
            {
                subobjectType.Add(_type);
            }
            if (i != 0)
            {
                subobjectType.Add(GetIdForSubType(_type, subobjectType, i, 8));
            }
        }
        return subobjectType;
    }

    /// <summary>
    /// Returns a random value in [0, range) that differs from uniqueID, drawing again on a match.
    /// This needs range of at least 2.
    /// </summary>
    public int GetSubTypeUniqueID(int uniqueID, int range)
    {
        int _id = UnityEngine.Random.Range(0, range);
        if (_id != uniqueID)
        {
            return _id;
        }
        else
        {
            return GetSubTypeUniqueID(uniqueID, range);
        }
    }

    //验证能否产生卡关情况
    public int GetIdForSubType(int subtype, List<int> _subobjectlist, int i, int range)
    {
        int _similarvalue = 0;//与之前的相同值个数
        //判断颜色类型
        for (int j = i - 1; j >= 0; j--)
        {
            if (subtype == _subobjectlist[j])
            {
                _similarvalue++;
            }
        }
        if (_similarvalue == 0)
        {
            return subtype;
        }
        else
        {
            return GetIdForSubType(GetSubTypeUniqueID(subtype, range), _subobjectlist, i, range);
        }
    }


    /// <summary>
    /// Returns a random value from 0 to 6 that differs from spriteType, drawing again whenever they
    /// are equal.
    /// </summary>
    public static int GetUniqueSprite(int spriteType)
    {
        int _spriteType = UnityEngine.Random.Range(0, 7);
        if (spriteType != _spriteType)
        {
            return _spriteType;
        }
        else
        {
            return GetUniqueSprite(spriteType);
        }
    }


    public void CreateRandomBlock()
    {
        // Random.Range with ints excludes the upper bound, so type2 falls in 0 to subType-1.
        type2 = UnityEngine.Random.Range(0, subType);
        blockBG = Instantiate(TypeOfBlock(StaticVariableInChallengeMode.levelCountOfChallengeMode)[subobjectList[type2]]);

        // This is a random starting cell. GetUniqueID keeps it if it is free and otherwise finds
        // another free key.
        int _id = UnityEngine.Random.Range(0, GridCreaterOfChallengeMode.gridCount);

        int id = GetUniqueID(_id);
        // The id is split back into row and column to find the cell object that becomes the
        // block's parent.
        blockBG.transform.SetParent(GridCreaterOfChallengeMode.Instance.gridArray[GetRowNum(id), GetColumnNum(id)].transform);

        blockBG.transform.name = id.ToString();

        // Dictionary.Add throws on a duplicate key, which is why the id must come from GetUniqueID
        // and not from the raw draw.
        IdDicOfChallengeMode.Add(id, blockBG);

        // The block starts 50.5 units above the cell's origin in local space, and DOTween moves it
        // down to 0 over 0.75 seconds.
        blockBG.transform.localPosition = new Vector2(0, 50.5f);

        blockBG.transform.DOLocalMoveY(0, 0.75f);
    }

    public List<GameObject> GetLeftGrid(GameObject clickedGrid)
    {
        // The clicked cell is located again from the current mouse position, and its name is
        // parsed as its id.
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);
        List<GameObject> _gridLeft = new List<GameObject>();

        // Walks toward row 0 in the same column, collecting empty cells until the first occupied
        // one, then returns what it has collected. Take clicked id 29 (row 2, column 5) with row 1
        // empty and row 0 occupied: the result is the one cell at (1, 5). If no block is met
        // before the edge, the result is null rather than an empty list.
        for (int i = _rowNumInGrid - 1; i > -1; i--)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(i, _columnNumInGrid)))
            {
                return _gridLeft;
            }
            else
            {
                _gridLeft.Add(GridCreaterOfChallengeMode.Instance.gridArray[i, _columnNumInGrid]);
            }
        }
        return null;
    }

    public List<GameObject> GetRightGrid(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);
        List<GameObject> _gridRight = new List<GameObject>();

        // Mirrors GetLeftGrid toward higher rows up to rowNum-1, and also returns null when no
        // block is met.
        for (int i = _rowNumInGrid + 1; i < GridCreaterOfChallengeMode.Instance.rowNum; i++)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(i, _columnNumInGrid)))
            {
                return _gridRight;
            }
            else
            {
                _gridRight.Add(GridCreaterOfChallengeMode.Instance.gridArray[i, _columnNumInGrid]);
            }
        }
        return null;
    }

    public List<GameObject> GetUpGrid(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);
        List<GameObject> _gridUp = new List<GameObject>();

        // Walks along the row toward higher columns up to columnNum-1, collecting empty cells
        // until the first occupied one, and returns null if none is occupied.
        for (int i = _columnNumInGrid + 1; i < GridCreaterOfChallengeMode.Instance.columnNum; i++)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(_rowNumInGrid, i)))
            {
                return _gridUp;
            }
            else
            {
                _gridUp.Add(GridCreaterOfChallengeMode.Instance.gridArray[_rowNumInGrid, i]);
            }
        }
        return null;
    }

    public List<GameObject> GetDownGrid(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);
        List<GameObject> _gridDown = new List<GameObject>();

        // Walks along the row toward column 0, collecting empty cells until the first occupied
        // one, and returns null if none is occupied.
        for (int i = _columnNumInGrid - 1; i > -1; i--)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(_rowNumInGrid, i)))
            {
                return _gridDown;
            }
            else
            {
                _gridDown.Add(GridCreaterOfChallengeMode.Instance.gridArray[_rowNumInGrid, i]);
            }
        }
        return null;
    }

    public GameObject GetLeftBlock(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid= GetRowNum(_clickedGridID);
        int _columnNumInGrid= GetColumnNum(_clickedGridID);

        // Returns the nearest block toward row 0 in the clicked cell's column, or null if none
        // remains in that direction.
        for (int i = _rowNumInGrid - 1; i > -1; i--)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(i, _columnNumInGrid)))
            {
                return IdDicOfChallengeMode[GetID(i, _columnNumInGrid)];
            }
        }
        return null;
    }

    public GameObject GetRightBlock(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);

        // Returns the nearest block toward higher rows, searching up to rowNum-1.
        for (int i = _rowNumInGrid + 1; i < GridCreaterOfChallengeMode.Instance.rowNum; i++)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(i, _columnNumInGrid)))
            {
                return IdDicOfChallengeMode[GetID(i, _columnNumInGrid)];
            }
        }
        return null;
    }

    public GameObject GetUpBlock(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid = GetRowNum(_clickedGridID);
        int _columnNumInGrid = GetColumnNum(_clickedGridID);

        // Returns the nearest block toward higher columns in the clicked cell's row, searching up
        // to columnNum-1.
        for (int i = _columnNumInGrid + 1; i < GridCreaterOfChallengeMode.Instance.columnNum; i++)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID( _rowNumInGrid,i)))
            {
                return IdDicOfChallengeMode[GetID(_rowNumInGrid, i)];
            }
        }
        return null;
    }

    public GameObject GetDownBlock(GameObject clickedGrid)
    {
        int _clickedGridID = int.Parse(GridCreaterOfChallengeMode.Instance.GetClickedGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);
        int _rowNumInGrid= GetRowNum(_clickedGridID);
        int _columnNumInGrid= GetColumnNum(_clickedGridID);

        // Returns the nearest block toward column 0 in the clicked cell's row, or null if none is
        // found.
        for (int i = _columnNumInGrid - 1; i > -1; i--)
        {
            if (IdDicOfChallengeMode.ContainsKey(GetID(_rowNumInGrid, i)))
            {
                return IdDicOfChallengeMode[GetID(_rowNumInGrid, i)];
            }
        }
        return null;
    }
}
