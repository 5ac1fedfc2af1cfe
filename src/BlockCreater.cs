/*
 * Spawns block objects into cells of the board that GridCreater builds, and answers which cells
 * and blocks lie in a straight line from the clicked cell. Each cell is keyed by an integer ID
 * made from its row and column with a stride of 12. IdDic maps the ID of each occupied cell to its
 * block, and every lookup reads it. Spawners pick a prefab set by level, draw a random free cell,
 * parent the new block to that cell and animate it in. The direction queries read the clicked cell
 * from the mouse position and walk outward along one row or column.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BlockCreater : MonoBehaviour {

	/// <summary>
	/// Each of these prefab arrays is one block set, and TypeOfBlock chooses one of them per level.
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

	private GameObject blockBG;

	/// <summary>
	/// Index of the last prefab drawn from the current set, kept after each spawn.
	/// </summary>
	public int type;

	/// <summary>
	/// Maps occupied cell IDs to the block placed there; a missing key means the cell is empty.
	/// </summary>
	public Dictionary<int,GameObject> IdDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Set in Awake, so Instance is null until this component has woken.
	/// </summary>
	static BlockCreater mInstance;
	public static BlockCreater Instance{
		get{
			return mInstance;
		}
	}

	/// <summary>
	/// Cycles the ten sets by level: level 13 gives 13 % 10 = 3.
	/// </summary>
	public int ChooseBlockType(int levelcount){

			
		return levelcount % 10;
	}

	/// <summary>
	/// The case order does not follow the field order, so case 3 returns the BoLang set, not the
	/// fourth declared field.
	/// </summary>
	public GameObject[] TypeOfBlock(int levelcount){

		switch (ChooseBlockType (levelcount)) {

		case 0:

			return randomBlockTypeOfSeKuai;


		case 1:

			return randomBlockTypeOfShuiGuo;


		case 2:

			return randomBlockTypeOfTangGuo;



		case 3:

			return randomBlockTypeOfBoLang;



		case 4:

			return randomBlockTypeOfMaJiang;


		case 5:

			return randomBlockTypeOfTaiQiu;


		case 6:

			return randomBlockTypeOfGuoQi;


		case 7:

			return randomBlockTypeOfJiHe;


		case 8:

			return randomBlockTypeOfEC;


		case 9:

			return randomBlockTypeOfZiRan;



		default:

			return TypeOfBlock (levelcount);

		
		}
	}

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Row-major ID with a fixed stride of 12: row 3, column 5 gives 3 * 12 + 5 = 41.
	/// </summary>
	public int GetID(int rowNum,int columnNum){

		return rowNum * 12 + columnNum;

	}

	/// <summary>
	/// Inverse of GetID: 41 / 12 = 3.
	/// </summary>
	public int GetRowNum(int UniqueID){

		return  UniqueID / 12;

	}

	/// <summary>
	/// Inverse of GetID: 41 % 12 = 5.
	/// </summary>
	public int GetColumnNum(int UniqueID){

		return UniqueID % 12;

	}

	/// <summary>
	/// Returns the given ID if that cell is free; otherwise it draws random cells, recursing until
	/// one is free and differs from the given ID.
	/// </summary>
	public int GetUniqueID(int UniqueID){

		int randomNum = Random.Range (0,GridCreater.Instance.gridCount);

		if (IdDic.ContainsKey (UniqueID)) 
		{
			if (randomNum != UniqueID && IdDic.ContainsKey (randomNum) == false)
				return randomNum;
			else
				return GetUniqueID (UniqueID);
		} 
		else 
		{
			return UniqueID;
		}

	}

	public void CreateRandomBlock(){

		// GetUniqueID needs a free cell, so no block is made on a full board.
		if (IdDic.Count >= GridCreater.Instance.gridCount)
			return;

		// Picks a prefab index within the level's set; Random.Range with ints excludes the upper
		// bound.
		type = Random.Range (0,TypeOfBlock(LevelManager.levelCount).Length);

		int gridUniqueID = Random.Range (0,GridCreater.Instance.gridCount);

		blockBG = Instantiate (TypeOfBlock(LevelManager.levelCount) [type]);

		// The random cell from above is only a first guess; GetUniqueID replaces it if occupied.
		int blockID = GetUniqueID (gridUniqueID);

		blockBG.transform.SetParent (GridCreater.Instance.gridArray [GetRowNum(blockID), GetColumnNum(blockID)].transform);

		// The block's name is its cell ID, the same string the queries parse with int.Parse.
		blockBG.transform.name = blockID.ToString ();

		IdDic.Add (blockID,blockBG);

		// Starts 50.5 units above its cell and tweens down to the cell centre over half a second.
		blockBG.transform.localPosition = new Vector2 (0,50.5f);

		blockBG.transform.DOLocalMoveY (0,0.5f);

	}

	/// <summary>
	/// Walks from the clicked cell toward row 0 in the same column, collecting empty cells until a
	/// block is met; if the edge is reached first it returns null instead of the list.
	/// </summary>
	public List<GameObject> GetLeftGrid(GameObject clickedGrid){

		// The cell comes from the mouse position via GetClickedGrid, not from the argument.
		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		List<GameObject> glist = new List<GameObject> ();

		for (int i = useRowNum - 1; i > -1; i--) {

			if (IdDic.ContainsKey (GetID (i, useColumnNum)))
				return glist;


			glist.Add (GridCreater.Instance.gridArray [i, useColumnNum]);

		}

		return null;
		
	}


	/// <summary>
	/// Same walk toward the last row; returns the empty cells before the first block, or null at
	/// the edge.
	/// </summary>
	public List<GameObject> GetRightGrid(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		List<GameObject> glist = new List<GameObject> ();

		for (int i = useRowNum + 1; i < GridCreater.Instance.rowNum; i++) {

			if (IdDic.ContainsKey (GetID (i, useColumnNum)))
				return glist;


			glist.Add (GridCreater.Instance.gridArray [i, useColumnNum]);



		}

		return null;

	}


	/// <summary>
	/// Walks along the clicked cell's row toward higher columns, collecting empty cells until a
	/// block is met, else null.
	/// </summary>
	public List<GameObject> GetUpGrid(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		List<GameObject> glist = new List<GameObject> ();

		for (int i = useColumnNum + 1; i < GridCreater.Instance.columnNum; i++) {

			if (IdDic.ContainsKey (GetID (useRowNum, i)))
				return glist;


			glist.Add (GridCreater.Instance.gridArray [useRowNum, i]);



		}

		return null;

	}


	/// <summary>
	/// Walks along the row toward column 0, collecting empty cells until a block is met, else null.
	/// </summary>
	public List<GameObject> GetDownGrid(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		List<GameObject> glist = new List<GameObject> ();

		for (int i = useColumnNum - 1; i > -1; i--) {

			if (IdDic.ContainsKey (GetID (useRowNum, i)))
				return glist;


			glist.Add (GridCreater.Instance.gridArray [useRowNum, i]);


		}

		return null;
	
	}


	/// <summary>
	/// Returns the nearest block toward row 0 in the clicked cell's column, or null if none.
	/// </summary>
	public GameObject GetLeftBlock(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		for (int i = useRowNum - 1; i > -1; i--) {

			if (IdDic.ContainsKey (GetID (i, useColumnNum)))
				return IdDic [GetID (i, useColumnNum)];

		}

		return null;

	}


	/// <summary>
	/// Nearest block toward higher rows in the same column, or null.
	/// </summary>
	public GameObject GetRightBlock(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		for (int i = useRowNum + 1; i < GridCreater.Instance.rowNum; i++) {

			if (IdDic.ContainsKey (GetID (i, useColumnNum)))
				return IdDic [GetID (i, useColumnNum)];

		}

		return null;

	}


	/// <summary>
	/// Nearest block toward higher columns in the same row, or null.
	/// </summary>
	public GameObject GetUpBlock(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		for (int i = useColumnNum + 1; i < GridCreater.Instance.columnNum; i++) {

			if (IdDic.ContainsKey (GetID (useRowNum, i)))
				return IdDic [GetID (useRowNum, i)];

		}

		return null;

	}


	/// <summary>
	/// Nearest block toward column 0 in the same row, or null.
	/// </summary>
	public GameObject GetDownBlock(GameObject clickedGrid){

		int clickedGridID = int.Parse (GridCreater.Instance.GetClickedGrid (Camera.main.ScreenToWorldPoint(Input.mousePosition)).transform.name);

		int useRowNum = GetRowNum (clickedGridID);
		int useColumnNum = GetColumnNum (clickedGridID);

		for (int i = useColumnNum - 1; i > -1; i--) {

			if (IdDic.ContainsKey (GetID (useRowNum, i)))
				return IdDic [GetID (useRowNum, i)];

		}

		return null;

	}




	/// <summary>
	/// Spawns one block at a free random cell and pops it in at the cell centre instead of dropping
	/// it.
	/// </summary>
	public void CreateOneRandomBlock(){

		type = Random.Range (0,TypeOfBlock(LevelManager.levelCount).Length);

		int gridUniqueID = Random.Range (0,GridCreater.Instance.gridCount);

		blockBG = Instantiate (TypeOfBlock(LevelManager.levelCount) [type]);

		int blockID = GetUniqueID (gridUniqueID);

		blockBG.transform.SetParent (GridCreater.Instance.gridArray [GetRowNum(blockID), GetColumnNum(blockID)].transform);

		blockBG.transform.name = blockID.ToString ();

		IdDic.Add (blockID,blockBG);

		blockBG.transform.localPosition = new Vector3 (0,0,0);
		// All three scale tweens start in the same frame and run on the same transform.
		blockBG.transform.DOScale (0.5f,0.001f);
		blockBG.transform.DOScale (1.4f,0.001f);
		blockBG.transform.DOScale (0.9789474f,0.1f);

	}

	/// <summary>
	/// Its steps match CreateOneRandomBlock, and each call places a single block.
	/// </summary>
	public void CreateTwoRandomBlocks(){

		type = Random.Range (0,TypeOfBlock(LevelManager.levelCount).Length);

		int gridUniqueID = Random.Range (0,GridCreater.Instance.gridCount);

		blockBG = Instantiate (TypeOfBlock(LevelManager.levelCount) [type]);

		int blockID = GetUniqueID (gridUniqueID);

		blockBG.transform.SetParent (GridCreater.Instance.gridArray [GetRowNum(blockID), GetColumnNum(blockID)].transform);

		blockBG.transform.name = blockID.ToString ();

		IdDic.Add (blockID,blockBG);

		blockBG.transform.localPosition = new Vector3 (0,0,0);

		blockBG.transform.DOScale (0.5f,0.001f);
		blockBG.transform.DOScale (1.4f,0.001f);
		blockBG.transform.DOScale (0.9789474f,0.1f);

	}

}
