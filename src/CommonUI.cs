/*
 * Base UI behaviour shared by screens. It maps a fill image to a 0–100 Value, loads a scene
 * asynchronously behind a Loading object, toggles that object, and opens the Google Play Games
 * leaderboard after signing in. Subclasses such as BuyCallback inherit the Loading toggles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

using UnityEngine.UI;

public class CommonUI : MonoBehaviour {


    public Image loadImage;
    public GameObject Loading;

	//---
	public int Value
	{
		// Truncates: a fillAmount of 0.456 reads as 45. Without an image it reads 0.
		get
		{
			if (loadImage != null)
				return (int)(loadImage.fillAmount * 100);
			return 0;
		}
		// Setting 50 gives a fillAmount of 0.5. Writes are ignored without an image.
		set
		{
			if (loadImage != null)
				loadImage.fillAmount = value / 100f;
		}
	}
	
	//---
	private IEnumerator LoadNextLevelAsync(string sceneName)
	{
		AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
		// With activation held back, Unity stops progress at 0.9. The loop therefore waits for
		// exactly that point instead of 1.
		op.allowSceneActivation = false;
		while (op.progress < 0.9f)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// One extra frame so the loading UI renders once more before the scene switches.
		yield return new WaitForEndOfFrame();
		op.allowSceneActivation = true;
		
	}

	public void LoadNextScene(string sceneName)
	{
		// Loading is shown but never hidden here; the new scene replaces it.
		Loading.SetActive (true);
		StartCoroutine(LoadNextLevelAsync(sceneName));
	}

	// Use this for initialization
	protected void Start ()
	{
		// Logs the name of every active Button in the loaded scenes.
		Button[] allButtons = FindObjectsOfType(typeof(Button)) as Button[];
		
		foreach (Button btn in allButtons)
		{
			Debug.LogFormat("{0}",btn.gameObject.name);
			
		}

        
	}
	
	static Action<bool> pz;
	
	public void OnShowLeaderboard(){
		// Activation runs on every call, then authentication. The leaderboard UI opens only if
		// sign-in succeeds.
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();        
		Social.localUser.Authenticate((bool success) =>
		                              {
			if (success)
			{
				Debug.Log("Login Sucess");
				Social.ShowLeaderboardUI();
			}
			else
			{
				Debug.Log("Login failed");
			}
			
		});
	}

	//loading ui effect
	public void LoadingActive()
	{
		Loading.SetActive (true);
	}

	public void LoadingInactive()
	{
		Loading.SetActive (false);
	}
}
