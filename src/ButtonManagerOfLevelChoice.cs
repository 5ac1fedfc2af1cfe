/*
 * Drives the level-choice screen. Awake registers the singleton and sets 60 fps, Start preloads an
 * interstitial ad, and the button handlers play the click sound before loading a scene or swapping
 * panels. A panel animation starts when a fresh Animator is added with the stored controller and
 * stops when that Animator is destroyed. Each open therefore replays from the controller's entry
 * state. Update sets the click source's mute every frame to follow ButtonManager.isClickSoundOff.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManagerOfLevelChoice: MonoBehaviour {

	public RuntimeAnimatorController levelChoiceUIController;
	public RuntimeAnimatorController levelUIController;
	public static bool isReadMode = true;

	public AudioSource buttonSource;
	
	public GameObject levelChoiceUI;
	public GameObject levelUI;
	private static ButtonManagerOfLevelChoice mInstance;
	public static ButtonManagerOfLevelChoice Instance
	{
		get { return mInstance; }
	}

	void Awake ()
	{
		mInstance = this;
		Application.targetFrameRate = 60;

	}
	void Start ()
	{
		Admob.instance.LoadInterstitial();
	}


	public void PlayLevelChoiceUIAnimator()
	{	
		Animator _animator=levelChoiceUI.GetComponent<Animator>();

		if(_animator==null)
		{	
			// The Animator is added only when absent, so a second call does not restart a running
			// animation. Unscaled time keeps it playing when Time.timeScale is 0.
			levelChoiceUI.AddComponent<Animator>().runtimeAnimatorController=levelChoiceUIController;
			levelChoiceUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
		}

		
	}
	public void DeleteLevelChoiceUIAnimator()
	{
		Animator _animator=levelChoiceUI.GetComponent<Animator>();
		if(_animator!=null)
		{	
			Destroy(_animator);
		}
	}

	
	public void PlayLevelUIAnimator()
	{	
		Animator _animator=levelUI.GetComponent<Animator>();
		if(_animator==null)
		{	
			levelUI.AddComponent<Animator>().runtimeAnimatorController=levelUIController;
			levelUI.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
		}
		
		
	}

	public void DeleteLevelUIAnimator()
	{
		Animator _animator=levelUI.GetComponent<Animator>();
		if(_animator!=null)
		{	
			Destroy(_animator);
		}
	}

	public void ClickBackButtonInLevelChoice()
	{
		buttonSource.Play ();
		SceneManager.LoadScene("Main");
	}
	public void ClickPlayButtonInLevel()
	{
		buttonSource.Play ();
		SceneManager.LoadScene("ChallengeMode");
	}
	public void ClickBackButtonInLevel()
	{
		buttonSource.Play ();
		// Removing the level panel's Animator here lets the next PlayLevelUIAnimator add a new one
		// and replay the panel's animation.
		DeleteLevelUIAnimator ();
		PlayLevelChoiceUIAnimator ();
		// Hides either the eight double block-type objects or the seven single ones, depending on
		// which set the level view is showing.
		if (LevelChoiceOfLevelChoiceScene.Instance.blockTypeForDouble.active == true) {
			for (int i = 0; i <8; i++) {
				InitUserLevel.Instance._typesOfDouble[i].SetActive(false);
			}
		} else {
			for (int i = 0; i <7; i++) {
				InitUserLevel.Instance._typesOfSingle[i].SetActive(false);
			}
		}
		levelUI.SetActive (false);
		levelChoiceUI.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
		if (ButtonManager.isClickSoundOff){
			
			buttonSource.mute = true;
		}else{	
			buttonSource.mute = false;
		}
	}
}
