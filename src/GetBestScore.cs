/*
 * Shows the stored endless best score, key "Score", in the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetBestScore : MonoBehaviour
{
	public Text bestScoreText;

	void Awake()
	{
		bestScoreText=gameObject.GetComponent<Text>();
		bestScoreText.text=PlayerPrefs.GetInt ("Score").ToString ();
	}
}
