/*
 * Builds a 9-by-12 board of tile sprites and runs a timed block spawner on it. Awake caches
 * per-level spawn data from SaveManager, lays out the tiles in a checkerboard, and copies the
 * static timer and counters into StaticVariable. The board is first filled up to blockCount
 * through BlockCreater, either in Start or once isCloseTeachUI is raised. Half a second after that
 * count is reached, the background collider is enabled. From then on Update counts timer down and
 * adds blocks each time it runs out, shortening the interval as updateLevel rises.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GridCreater : MonoBehaviour {
	
	public Sprite[] GridSprites;
	public int updateBlockCount = 1;
	public GameObject _grid;
	public GameObject[,] gridArray;
	/// <summary>
	/// These lists are static, so they survive scene reloads, and the Count guard in Awake fills
	/// them only once per run. Index updateLevel-1 holds the refresh interval and the number of
	/// spawns needed to leave that level, stored as strings and parsed when used.
	/// </summary>
	public static List<string> listRefreshTime = new List<string>();
	public static List<string> listUpdateCount = new List<string>();

	private static GridCreater mInstance;
	public static GridCreater Instance
	{
		get { return mInstance; }
	}
	public Text updateCountText;
	public bool isNotFirstTimeToPlay;
	public bool isFirstTimeToPlay;
	public bool isCloseTeachUI;
	public bool isStopGame;
	public bool isAddBlockDone;

	public int gridCount = 108;
	public int columnNum = 12	;
	public int rowNum    = 9;
	private float AddBlockDoneTime = 0.5f;


	public float gridGap = 1.5f;
	public float timer = 3.0f;
	public static float resetTimer;

	public static int blockCount=72;
	public static int updateCount;
	public static int updateLevel=1;
	public int _updateLevel=30;

	public float xOff = 0.75f;
	public float yOff = 0.75f;
	

	/// <summary>
	/// Reverses the r*12+c naming used in Awake: ID 29 gives row 2 and column 29 % 12 = 5. The 12
	/// is fixed, so it must match columnNum.
	/// </summary>
	public int GetRowNum(int UniqueID)
	{    
		return UniqueID / 12 ;
	}
	
	public int GetColumnNum(int UniqueID)
	{
		return UniqueID % 12 ;
	}
	void Awake ()
	{
		mInstance = this;
		Application.targetFrameRate = 60;
		if (listRefreshTime.Count == 0)
		{
			for (int i = 0; i < 30; i++)
			{
				listRefreshTime.Add(SaveManager.instance.levelData [i].refreshtime.ToString());

				listUpdateCount.Add(SaveManager.instance.levelData [i].updatecount.ToString());
			}
		}

        if (resetTimer != 0)
        {
			StaticVariable.awakeResetTimer = resetTimer;
        }
		StaticVariable.awakeUpdateCount = updateCount;
		StaticVariable.awakeUpdateLevel = updateLevel;

        timer = resetTimer;
		gridArray = new GameObject[rowNum, columnNum];
		updateCountText.GetComponent<Text> ();
		updateCountText.text = updateLevel.ToString ();
		for (int r = 0; r < rowNum; r++) {
						for (int c = 0; c < columnNum; c++) {
							gridArray [r, c] = Instantiate (_grid);
							gridArray [r, c].transform.SetParent (this.transform);
							int _name = r * 12 + c;
							// Rows run along x and columns along y, gridGap apart. Each tile's
							// name is its ID, so tile (2,5) is named 29.
							gridArray [r, c].transform.localPosition = new Vector3 (r * gridGap, c * gridGap, 0.0f);
							gridArray [r, c].name = _name.ToString ();
						}
				}
		// Produces sprite (r + c) % 2. Row starts alternate 0, 1, 0 down the first column, and
		// every other tile takes the opposite of the tile before it, so ID 12 gets 1 and ID 13
		// gets 0. Only the row starts 0 to 96 are listed, which covers exactly nine rows.
		for (int i = 0; i < gridCount; i++) {
			if (i == 0)
			{
				gridArray [0,0].transform.GetComponent<SpriteRenderer>().sprite = GridSprites[0];
			}
						if (i != 0) {
								if (i % 12 == 0) {
										if (i == 12) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [1];
										}
										
										if (i == 24) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [0];
										}
										if (i == 36) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [1];
										}
										
										if (i == 48) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [0];
										}
										if (i == 60) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [1];
										}
										if (i == 72) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [0];
										}
										
										if (i == 84) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [1];
										}
										
										if (i == 96) {
												gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [0];
										}
								
								}else if(i % 12 !=0){
					
									if(gridArray [GetRowNum (i-1), GetColumnNum (i-1)].transform.GetComponent<SpriteRenderer> ().sprite == GridSprites [0])
									{
										gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [1];
									}
									else
									{
										gridArray [GetRowNum (i), GetColumnNum (i)].transform.GetComponent<SpriteRenderer> ().sprite = GridSprites [0];
									}
								}
						}
		}


	}

	void Start () {
		// A saved value of 2 skips the teaching path and fills the board at once. Otherwise Update
		// fills it after isCloseTeachUI is set.
		if (PlayerPrefs.GetInt("showHowToPlay") == 2)
		{
			for (int i = 0; i < blockCount; i++) 
			{
				BlockCreater.Instance.CreateRandomBlock ();
			}
			isNotFirstTimeToPlay = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

			if (isCloseTeachUI)
			{
				for (int i = 0; i < blockCount; i++) 
				{
					BlockCreater.Instance.CreateRandomBlock ();
				}
					
				isFirstTimeToPlay = true;
				isCloseTeachUI = false;
			}
			if (isFirstTimeToPlay)
			{
				// AddBlockDoneTime is never reset, so this 0.5 s wait happens once per component
				// instance. It starts only after every initial block is registered in IdDic.
				if (BlockCreater.Instance.IdDic.Count == blockCount && isAddBlockDone == false && isStopGame == false && !isCloseTeachUI)
				{
					AddBlockDoneTime -= Time.deltaTime;
					if (AddBlockDoneTime <= 0)
					{
						LevelManager.Instance.backGround.GetComponent<BoxCollider2D>().enabled = true;
						isAddBlockDone = true;	
						print("isFirstTimeToPlay " + isAddBlockDone);
					}
				}
			}else if (isNotFirstTimeToPlay){
				if (BlockCreater.Instance.IdDic.Count == blockCount && isAddBlockDone == false && isStopGame == false)
				{
					AddBlockDoneTime -= Time.deltaTime;
					if (AddBlockDoneTime <= 0)
					{
						LevelManager.Instance.backGround.GetComponent<BoxCollider2D>().enabled = true;
						isAddBlockDone = true;
						print("isNotFirstTimeToPlay " + isAddBlockDone);
					}
				}
			}
			
			// The countdown pauses while the game is stopped or before the initial fill has
			// finished.
			if (LevelManager.Instance.stopAddBlock == true && isAddBlockDone == true && isStopGame == false) 
			{
				timer -= Time.deltaTime;
				updateCountText.text = updateLevel.ToString();
			}
			// When the board already holds gridCount blocks, nothing spawns and timer stays at or
			// below zero. A block then appears on the first frame a cell frees up.
			if (timer <= 0 && BlockCreater.Instance.IdDic.Count < gridCount && LevelManager.Instance.stopAddBlock == true) 
			{
				for (int i = 0; i < updateBlockCount; i++) 
				{
					BlockCreater.Instance.CreateOneRandomBlock();
				}
				updateCount++;
				if (resetTimer > 0.13f){
					resetTimer = UpDateResetTimer(resetTimer);
				}
				timer = resetTimer;
			}
	}
	
	public float UpDateResetTimer(float resettimer)
	{
		// Levels up when updateCount reaches the current level's threshold, capped at _updateLevel
		// (30, matching the 30 cached entries). For example, at level 1, listUpdateCount[0] spawns
		// move play to level 2 and return interval listRefreshTime[1]. Otherwise the current
		// static resetTimer is returned unchanged.
		if (updateCount >= int.Parse(listUpdateCount[updateLevel-1]) && updateLevel < _updateLevel)
		{
			updateCount = 0;
			updateLevel++;
			
			// A punch effect on the level text: it shrinks to 0.1 over 0.1 s, jumps to 3 over 0.05
			// s, then eases back to 1 over 0.5 s.
			updateCountText.transform.DOScale(0.1f, 0.1f);
			updateCountText.transform.DOScale(3f, 0.05f).SetDelay(0.1f);
			updateCountText.transform.DOScale(1f, 0.5f).SetDelay(0.15f);
			resettimer = float.Parse(listRefreshTime[updateLevel-1]);
			return resettimer;
		}else{
			return resetTimer;
		}
	}
	public Vector3 GetGridPosition(Vector3 gridPosition, Vector3 mouseClickPosition)
	{
		// Tests an open box of ±xOff and ±yOff around the tile. With 0.75 at an unscaled gridGap
		// of 1.5, neighbouring boxes touch only at their edges, and a click exactly on an edge
		// matches neither.
		if (gridPosition.y - yOff < mouseClickPosition.y && mouseClickPosition.y < gridPosition.y + yOff
		    && gridPosition.x - xOff < mouseClickPosition.x && mouseClickPosition.x < gridPosition.x + xOff)
		{
			return gridPosition;
		} else {
			return Vector3.zero;
		}
	}
	
	public GameObject GetClickedGrid (Vector3 mouseClickPosition) 
	{
		for (int i = 0; i < rowNum; i++)
		{	
			for (int j = 0; j < columnNum; j++) 
			{
				// Scans row by row and returns the first tile whose box holds the click, or null
				// when none does.
				if (gridArray [i, j].transform.position == GetGridPosition(gridArray[i,j].transform.position,mouseClickPosition))
				{
					return gridArray[i,j];
				}
			}
		}
		return null;

	}
}
