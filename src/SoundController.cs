/*
 * Polls GameController each frame and plays the click, reset-tool or cross-tool sound when its
 * flag is set. It then clears the flag, so each raise plays once, and all three can play in the
 * same frame.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioSource clickSource;
	public AudioSource falseSource;
	public AudioSource CrossToolSource;
	public AudioSource resetToolSource;
	public AudioSource guoDuLanSource;
	public AudioSource gameOverSource;

	private static SoundController mInstance;
	public static SoundController Instance
	{
		get { return mInstance; }
	}
	void Awake ()
	{
		mInstance = this;
	}
	// Update is called once per frame
	void Update () {
		if (GameController.Instance.isClickedRightGrid){
			clickSource.Play();
			GameController.Instance.isClickedRightGrid = false;
		}
		if (GameController.Instance.isClickedResetTool){
			resetToolSource.Play ();
			GameController.Instance.isClickedResetTool = false;
		}
		if (GameController.Instance.isClickedCrossTool){
			CrossToolSource.Play();
			GameController.Instance.isClickedCrossTool = false;
		}
		
	}
}
