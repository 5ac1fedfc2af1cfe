/*
 * Scene singleton whose RateStar opens the game's store page in the browser.
 */
using UnityEngine; 

public class Rate : MonoBehaviour 
{
	public static Rate instance{get ;private set ;}
	void Awake()
	{
		instance = this;
	}
 
	public void RateStar()
	{ 
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenbetix.crossmatch");
	} 
}
