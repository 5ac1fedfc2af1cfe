/*
 * Shows the total score of all 100 challenge levels. Once per app run it also reports the endless
 * best score and that total to the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetBestScoreOfChallengeMode : MonoBehaviour
{
	private Text text;
	int allScore=0;

	/// <summary>
	/// Static, so it stays true for the rest of the run and later scene loads skip the report.
	/// </summary>
	public static bool isStartAPP;

	void Awake()
	{
		text=GetComponent<Text>();
	}
	// Use this for initialization
	void Start ()
	{
		text.text=GetLevelNumber().ToString();
	}
	int GetLevelNumber()
	{
		// Adds onto the field allScore, which starts at 0; Start calls this once.
		for(int i=0;i<100;i++)
		{
			allScore+=PlayerPrefs.GetInt(i+"Score");
		}
		if(!isStartAPP)
		{
			Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Score"), Leaderboard.ENDLESS_BEST_SCORE);
			Leaderboard.instance.ReportScore(allScore, Leaderboard.LEVEL_TAOTAL_SCORE);
			isStartAPP = true;
		}
		return allScore;
	}
}
