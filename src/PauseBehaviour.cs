/*
 * Base component whose protected paused flag is switched by the OnPauseGame and OnResumeGame
 * methods.
 */
using UnityEngine;

public class PauseBehaviour : MonoBehaviour
{
	protected bool paused = false;

	void OnPauseGame()
	{
		paused = true;
	}
	
	void OnResumeGame()
	{
		paused = false;
	}
}
