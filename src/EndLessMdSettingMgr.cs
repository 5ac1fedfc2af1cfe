/*
 * Sets up an endless-mode game before loading the "EndlessMode" scene. The type buttons set
 * LevelManager.levelCount, the input field sets GridCreater.blockCount, the plus and minus buttons
 * change a refresh time, and a toggle chooses auto-refresh mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class EndLessMdSettingMgr : MonoBehaviour {

    /// <summary>
    /// Display labels, indexed in the same order as TypeBtns.
    /// </summary>
    private string[] blockTypeNames = { "色块", "波浪", "水果", "麻将", "台球", "糖果", "国旗", "几何", "EC", "云" };
    public Button[] TypeBtns;
	public InputField NumberInputField;
    public Text LevelCountText;
    public Text timeText;

	public static bool isRefreshMode;
    public float time = 2.5f;
	public Toggle AutoRefreshToggle;
	public GameObject endlessMdSettingUI;

    void Awake()
    {
        
    }
	// Use this for initialization
	void Start ()
    {
        // Registers ClickEvent on every type button; calling it a second time would add a second
        // listener to each button.
        ClickTypeBtn();

        timeText.GetComponent<Text>().text = time.ToString();
	}
    public void GetInputFieldText()
    {
        if (NumberInputField.text != string.Empty)
        {
            int blockCount = int.Parse(NumberInputField.text);
            GridCreater.blockCount = blockCount;
        }
        else if (NumberInputField.text == string.Empty)
        {
            // An empty field falls back to 74 blocks.
            GridCreater.blockCount = 74;
        }
    }

	public void ClickEvent()
    {
        // Finds the pressed type button from the current selection; if no button matches,
        // levelCount becomes -1.
        GameObject button = EventSystem.current.currentSelectedGameObject;
        int count = -1;
        for(int i=0;i<TypeBtns.Length;i++)
        {
            if(button == TypeBtns[i].transform.gameObject)
            {
                LevelCountText.text = blockTypeNames[i];
                count = i;
            }
        }
        LevelManager.levelCount = count;
    }

    public void ClickTypeBtn()
    {
        for (int i = 0; i < TypeBtns.Length; i++)
        {
            TypeBtns[i].onClick.AddListener(ClickEvent);
        }
    }
    // Update is called once per frame
    void Update ()
    {
        
    }
	public void ClickEndlessModeBtn()
	{
		endlessMdSettingUI.SetActive(true);
	}

    public void ClickPlayBtn()
    {//点击开始游戏
        // In auto-refresh mode blockCount and resetTimer keep their earlier values, such as the 5
        // second timer that ButtonManager sets.
        isRefreshMode = AutoRefreshToggle.isOn;
        if (isRefreshMode==false)
        {
            GetInputFieldText();
            GridCreater.resetTimer = time;
        }
        SceneManager.LoadScene("EndlessMode");
    }
    public void ClickAddBtn()
    {
        // Steps by a quarter second, so 2.5 becomes 2.75.
        time += 0.25f;
        timeText.text = time.ToString();
    }
    public void ClickReduceBtn()
    {
        time -= 0.25f;
        timeText.text = time.ToString();
    }
}
