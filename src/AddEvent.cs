/*
 * Builds the level-select grid. Awake reads 100 saved best scores from PlayerPrefs keys such as
 * "0Score", totals them into allScoreText, sorts named child transforms into parallel lists, and
 * scrolls this RectTransform toward the last unlocked level. Start then numbers the buttons, fills
 * in best scores and click handlers for the first InitLevelLock.unlockCount levels, and hides
 * their lock overlays. The lists are filled in hierarchy order, so entry i is level i+1, and all
 * of it relies on unlockCount already being set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AddEvent : MonoBehaviour {
	public int allScore;
	public Text allScoreText;
	private int rowOffSet;
	public Transform[] _child;
	public List<Transform> listOfButtonOfSuoNum = new List<Transform>();
	public List<Transform> listOfButtonOfUnlockLevel = new List<Transform>();
	public List<Transform> listOfButtonOflockLevel = new List<Transform>();
	public List<Transform> listOfTextOfBestScore = new List<Transform>();
	public List<string> listBestScore = new List<string>();
	public Button[] _buttonOfUnlockLevel;
	public Button[] _buttonOflockLevel;
	private static AddEvent mInstance;
	public static AddEvent Instance
	{
		get { return mInstance; }
	}
	public AudioSource buttonSource;
	public Vector3 scrollRectLocalPosition;
	void Awake ()
	{
		// The position is stored before any scroll offset is applied, so the offsets below are
		// measured from the layout's starting place.
		scrollRectLocalPosition = this.gameObject.GetComponent<RectTransform> ().localPosition;
		print(this.gameObject.name);
		allScoreText.GetComponent<Text> ();
		mInstance = this;
		// Missing keys read as 0, so levels never played add nothing to allScore.
		for (int i = 0; i < 100; i++) {
			listBestScore.Add(PlayerPrefs.GetInt(i.ToString() + "Score",0).ToString());
			allScore += int.Parse(listBestScore[i]);
		}
		allScoreText.text = allScore.ToString ();
		
		_buttonOfUnlockLevel = new Button[100];
		
		// Passing true includes inactive children, so buttons and score texts that start hidden
		// still land in the lists.
		_child = this.GetComponentsInChildren<RectTransform> (true);

			
		foreach (Transform T in _child) {
			if (T.name == "level12") {
				listOfButtonOfUnlockLevel.Add(T);
			}
			if (T.name == "suo") {
				listOfButtonOflockLevel.Add(T);
			}
			if (T.name == "BestScore") {
				listOfTextOfBestScore.Add(T);
			}

			if (T.name == "SuoNum") {
				listOfButtonOfSuoNum.Add(T);
			}
			
		}
		
		// The scroll math treats each row as four levels, 145 units tall, plus a fixed 20. For
		// example, unlockCount 20 gives rowOffSet 20/4-4 = 1 and a shift of 165, while 21 gives
		// 21/4-3 = 2 and a shift of 310. Below 17 the view stays where it is.
		if (InitLevelLock.unlockCount >= 17 && InitLevelLock.unlockCount <= 89) {
			if ((InitLevelLock.unlockCount % 4) == 0) {
				print(scrollRectLocalPosition);
				rowOffSet = InitLevelLock.unlockCount / 4 - 4;
				this.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3(scrollRectLocalPosition.x,20+scrollRectLocalPosition.y + rowOffSet*145,scrollRectLocalPosition.z);
				print("a" + this.gameObject.GetComponent<RectTransform> ().localPosition);
			} else {
				print(scrollRectLocalPosition);
				rowOffSet = InitLevelLock.unlockCount / 4 - 3;
				this.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3(scrollRectLocalPosition.x,20+scrollRectLocalPosition.y + rowOffSet*145,scrollRectLocalPosition.z);
				print("b" + this.gameObject.GetComponent<RectTransform> ().localPosition);
			}
		} else if (InitLevelLock.unlockCount > 89 && InitLevelLock.unlockCount < 100) {
			print(scrollRectLocalPosition);
			this.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3(scrollRectLocalPosition.x,20+scrollRectLocalPosition.y + 3190,scrollRectLocalPosition.z);
			print("c" + this.gameObject.GetComponent<RectTransform> ().localPosition);
		}
			
	}
	
	void Start ()
	{
		
		for (int i = 0; i < listOfButtonOfUnlockLevel.Count; i++) {
			listOfButtonOfUnlockLevel [i].GetComponentInChildren<Text> ().text = (i + 1).ToString ();
		}
		
		// Each list must hold at least unlockCount entries. Index i pairs the i-th button, score
		// text and saved score.
		for (int i = 0; i < InitLevelLock.unlockCount; i++) {
			_buttonOfUnlockLevel [i] = listOfButtonOfUnlockLevel [i].GetComponentInChildren<Button> ();
			
			listOfTextOfBestScore [i].GetComponent<Text> ().text = listBestScore [i].ToString ();
			_buttonOfUnlockLevel [i].onClick.AddListener (LevelChoiceOfLevelChoiceScene.Instance.ChooseLevel);
			
		}
		
		for (int i = 0; i < listOfButtonOfSuoNum.Count; i++) {
			listOfButtonOfSuoNum [i].GetComponentInChildren<Text> ().text = (i + 1).ToString ();
		}
		
		for (int i = 0; i < InitLevelLock.unlockCount; i++) {
			listOfButtonOflockLevel[i].gameObject.SetActive (false);
			listOfButtonOfUnlockLevel[i].gameObject.SetActive (true);
			listOfTextOfBestScore[i].gameObject.SetActive (true);
			
			
		}
		
	}
	

}
