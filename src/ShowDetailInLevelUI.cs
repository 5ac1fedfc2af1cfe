/*
 * Fills the level-detail panel for the chosen challenge level: its number, time limit, victory
 * block count, starting block count, and the icons of the block kinds it uses. ChooseLevel runs
 * when a level button is clicked, reads the level from the button's label, and stores it in the
 * static level index. When isClickNextButton is set, Update calls ChooseLevel with that step
 * skipped, so the panel refreshes for the index already stored. ChooseLevel also sets
 * BlockCreaterOfChallengeMode.subobjectList, which decides the icons shown here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShowDetailInLevelUI : MonoBehaviour
{

    private static ShowDetailInLevelUI mInstance;

    public static ShowDetailInLevelUI Instance
    {
        get
        {
            return mInstance;
        }
    }

    public static bool isClickNextButton = false;


    public GameObject blockTypeForDouble;

    public GameObject blockTypeForSingle;

    /// <summary>
    /// The zero-based level index, kept static so it survives scene loads.
    /// </summary>
    public static int LevelLock;//试着解决跨场景的数据传递

    public GameObject[] leveltitle;

    public GameObject victoryBlockNum;

    public GameObject limitTime;

    public GameObject initBlockNum;

    Text changeLevelTitle;



    // Use this for initialization
    void Awake()
    {
        mInstance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isClickNextButton)
        {
            ChooseLevel();
            isClickNextButton = false;
        }
    }

    public void ChooseLevel()
    {
        // isClickNextButton is true only when this is called from Update, so this block runs only
        // for a button click.
        if (isClickNextButton == false)
        {
            ButtonManagerOfChallengeMode.Instance.DeleteLevelChoiceUIAnimator();
            ButtonManagerOfChallengeMode.Instance.PlayLevelUIAnimator();
            ButtonManagerOfChallengeMode.Instance.ButtonSource.Play();
            GameObject levelButton = EventSystem.current.currentSelectedGameObject;
            // The label holds the one-based level number, so a button labelled "7" selects index
            // 6. A non-numeric label makes int.Parse throw.
            LevelLock = int.Parse(levelButton.GetComponentInChildren<Text>().text) - 1;
            StaticVariableInChallengeMode.levelCountOfChallengeMode = LevelLock;
            StaticVariableInChallengeMode.staticLevelCountOfChallengeMode = LevelLock;
            ButtonManagerOfChallengeMode.Instance.levelChoiceUI.SetActive(false);
            ButtonManagerOfChallengeMode.Instance.levelUI.SetActive(true);

        }


        if (LanguageManager.isChineseLanguage)
        {
            changeLevelTitle = leveltitle[0].GetComponentInChildren<Text>();
        }
        else
        {
            changeLevelTitle = leveltitle[1].GetComponentInChildren<Text>();
        }

        Text LimitTimeText = limitTime.GetComponentInChildren<Text>();
        Text VictoryBlockNumText = victoryBlockNum.GetComponentInChildren<Text>();
        Text InitBlockNumText = initBlockNum.GetComponentInChildren<Text>();

        // Displays the one-based number; e.g. index 6 shows "7".
        changeLevelTitle.text = (StaticVariableInChallengeMode.levelCountOfChallengeMode + 1).ToString();
        VictoryBlockNumText.text = "≤" + InitUserLevel.listVictoryBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode];
        LimitTimeText.text = InitUserLevel.listTime[StaticVariableInChallengeMode.levelCountOfChallengeMode] + "s";
        InitBlockNumText.text = InitUserLevel.listBlockCount[StaticVariableInChallengeMode.levelCountOfChallengeMode];

        // Block types 5 and 6 use the special subobject list only on level indices below 40; every
        // other case uses the normal list.
        if (BlockCreaterOfChallengeMode.Instance.ChooseBlockType(StaticVariableInChallengeMode.levelCountOfChallengeMode) == 5 || BlockCreaterOfChallengeMode.Instance.ChooseBlockType(StaticVariableInChallengeMode.levelCountOfChallengeMode) == 6)
        {
            if (StaticVariableInChallengeMode.levelCountOfChallengeMode < 40)
            {
                BlockCreaterOfChallengeMode.subobjectList = BlockCreaterOfChallengeMode.Instance.GetSubobjectTypeOfSpecial();
            }
            else
            {
                BlockCreaterOfChallengeMode.subobjectList = BlockCreaterOfChallengeMode.Instance.GetSubobjectTypeOfNomal();
            }
        }
        else
        {
            BlockCreaterOfChallengeMode.subobjectList = BlockCreaterOfChallengeMode.Instance.GetSubobjectTypeOfNomal();
        }

        // Subtype counts of 4, 6 and 8 use the double-row panel; any other count uses the
        // single-row panel. E.g. subtype "6" shows the first six double slots.
        if (int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) == 4 || int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) == 6 || int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) == 8)
        {
            blockTypeForDouble.SetActive(true);
            blockTypeForSingle.SetActive(false);
            // All slots are hidden first, so slots left over from a level with more kinds do not
            // stay visible.
            foreach (GameObject type in SpriteManager.Instance._typesOfDouble)
            {
                type.SetActive(false);
            }
            for (int i = 0; i < int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
            {
                SpriteManager.Instance._typesOfDouble[i].SetActive(true);
                // Each slot's sprite comes from the level's sprite set, indexed by the i-th entry
                // of subobjectList. The slot array must have at least as many entries as the
                // subtype count.
                SpriteManager.Instance._typesOfDouble[i].GetComponent<Image>().sprite = SpriteManager.Instance.TypeOfRandomChange(StaticVariableInChallengeMode.levelCountOfChallengeMode)[BlockCreaterOfChallengeMode.subobjectList[i]];
            }
        }
        else
        {
            blockTypeForDouble.SetActive(false);
            blockTypeForSingle.SetActive(true);
            foreach (GameObject type in SpriteManager.Instance._typesOfSingle)
            {
                type.SetActive(false);
            }
            for (int i = 0; i < int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]); i++)
            {
                SpriteManager.Instance._typesOfSingle[i].SetActive(true);
                SpriteManager.Instance._typesOfSingle[i].GetComponent<Image>().sprite = SpriteManager.Instance.TypeOfRandomChange(StaticVariableInChallengeMode.levelCountOfChallengeMode)[BlockCreaterOfChallengeMode.subobjectList[i]];
            }
        }
    }
}
