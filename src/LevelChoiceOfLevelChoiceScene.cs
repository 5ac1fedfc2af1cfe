/*
 * Handles a click on a level button in the level choice scene. It records the chosen level, swaps
 * the choice panel for an animated level info panel, and fills that panel from InitUserLevel's
 * lists. It then picks the level's picture indices into BlockCreaterOfChallengeMode.subobjectList
 * and shows them as sprites in a single or double layout. InitUserLevel must already have woken,
 * because the lists and Instance come from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelChoiceOfLevelChoiceScene : MonoBehaviour {

	public GameObject blockTypeForSingle;
	public GameObject blockTypeForDouble;

	public GameObject victoryBlockNum;//胜过这个数量，即为挑战成功
	public GameObject limitTime;//限时时长
	public GameObject initBlockNum;//一局游戏中的总数量

	/// <summary>
	/// Zero-based index of the chosen level.
	/// </summary>
	public static int LevelLock;
	private GameObject button;

	public GameObject[] leveltitle;
	public GameObject levelUI;
	public GameObject levelChoiceUI;

	Text changeLevelTitle;

	private static LevelChoiceOfLevelChoiceScene mInstance;
	public LevelChoiceOfLevelChoiceScene()
    {
		
	}
	public static LevelChoiceOfLevelChoiceScene Instance
    {
		get{
			return mInstance;
		}
    }
	void Awake()
    {
		mInstance=this;
		Debug.Log("--banner show");
		// Shows the banner at the bottom when the scene wakes.
		AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
    }
	public void ChooseLevel()
	{	
		AddEvent.Instance.buttonSource.Play();
		button=EventSystem.current.currentSelectedGameObject;
		// The button label is the one-based level number, so a label of "12" selects index 11.
		LevelLock=int.Parse(button.GetComponentInChildren<Text>().text)-1;
		StaticVariableInChallengeMode.levelCountOfChallengeMode=LevelLock;
		StaticVariableInChallengeMode.staticLevelCountOfChallengeMode=LevelLock;
		levelChoiceUI.SetActive(false);
		ButtonManagerOfLevelChoice.Instance.DeleteLevelChoiceUIAnimator();
		ButtonManagerOfLevelChoice.Instance.PlayLevelUIAnimator();
		levelUI.SetActive(true);
		// There are two title objects, one per language; the object at index 0 is used when the
		// language is Chinese.
		if(LanguageManager.isChineseLanguage)
		{
			changeLevelTitle=leveltitle[0].GetComponentInChildren<Text>();
		}
		else
		{
			changeLevelTitle=leveltitle[1].GetComponentInChildren<Text>();
		}
		Text levelTime=limitTime.GetComponentInChildren<Text>();
		Text victoryBlockCount=victoryBlockNum.GetComponentInChildren<Text>();
		Text initBlockCount=initBlockNum.GetComponentInChildren<Text>();
		//把关卡数写在显示游戏开始所展示的游戏开始界面
		changeLevelTitle.text=button.GetComponentInChildren<Text>().text;
		//设置胜利条件
		victoryBlockCount.text="≤"+InitUserLevel.listVictoryBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode];
		//设置时间
		levelTime.text=InitUserLevel.listTime[StaticVariableInChallengeMode.levelCountOfChallengeMode]+"s";
		//设置画面总数量
		initBlockCount.text=InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode];
		//根据随机出的游戏画面，绘制游戏开始界面的游戏画面

		if(InitUserLevel.Instance.ChooseBlockType(StaticVariableInChallengeMode.levelCountOfChallengeMode)==5||InitUserLevel.Instance.ChooseBlockType(StaticVariableInChallengeMode.levelCountOfChallengeMode)==6)
		{
			// Levels whose index ends in 5 or 6 and is below 40 get their pictures in pairs
			// through GetSubobjectTypeOfSpecial; all other levels get distinct singles.
			if(StaticVariableInChallengeMode.levelCountOfChallengeMode<40)
			{
				BlockCreaterOfChallengeMode.subobjectList=InitUserLevel.Instance.GetSubobjectTypeOfSpecial();
			}
			else
			{
				BlockCreaterOfChallengeMode.subobjectList=InitUserLevel.Instance.GetSubobjectTypeOfNomal();
			}
		}
		else
		{
			BlockCreaterOfChallengeMode.subobjectList=InitUserLevel.Instance.GetSubobjectTypeOfNomal();
		}
		// Counts of 4, 6 or 8 use the double layout; any other count uses the single layout.
		if(
			int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode])==4 
			|| int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode])==6 
			|| int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode])==8)
		{
			blockTypeForDouble.SetActive(true);
			blockTypeForSingle.SetActive(false);
			// Every slot is hidden first, so slots left over from a level with more pictures do
			// not stay visible.
			foreach(GameObject type in InitUserLevel.Instance._typesOfDouble)
			{
				type.SetActive(false);
			}
			for(int i=0;i<int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]);i++)
			{
				InitUserLevel.Instance._typesOfDouble[i].SetActive(true);
				// Each slot shows the sprite at the index chosen in subobjectList, taken from the
				// level's picture set; level index 23, for example, uses spriteOfBoLang.
				InitUserLevel.Instance._typesOfDouble[i].GetComponent<Image>().sprite=InitUserLevel.Instance.TypeOfRandomChange(StaticVariableInChallengeMode.levelCountOfChallengeMode)[BlockCreaterOfChallengeMode.subobjectList[i]];
			}
		}
		else
		{
			blockTypeForDouble.SetActive(false);
			blockTypeForSingle.SetActive(true);
			foreach(GameObject type in InitUserLevel.Instance._typesOfSingle)
			{
				type.SetActive(false);
			}
			for(int i=0;i<int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]);i++)
			{
				
				InitUserLevel.Instance._typesOfSingle[i].GetComponent<Image>().sprite=InitUserLevel.Instance.TypeOfRandomChange(StaticVariableInChallengeMode.levelCountOfChallengeMode)[BlockCreaterOfChallengeMode.subobjectList[i]];
				InitUserLevel.Instance._typesOfSingle[i].SetActive(true);
			}
		}
		
	}
}
