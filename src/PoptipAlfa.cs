/*
 * Fades a UI Text out each time the object is enabled. iTween drives a value from 1 to 0 over one
 * second and calls ChangeAlfa with it on every update. Disabling restores full opacity for the
 * next showing.
 */
using UnityEngine;

public class PoptipAlfa : MonoBehaviour {
	/// <summary>
	/// iTween finds this method by the name in "onupdate", so renaming it breaks the fade.
	/// </summary>
	private void ChangeAlfa(float alfa)
	{
		var color=base.gameObject.GetComponent<UnityEngine.UI.Text>().color;
		base.gameObject.GetComponent<UnityEngine.UI.Text>().color=new Color(color.r,color.g,color.b,alfa);
	}

	void OnEnable()
	{
		iTween.ValueTo(base.gameObject,iTween.Hash("from",1.0f,
			"to",0.0f,
			"time",1.0f,
			"onupdate","ChangeAlfa",
			"onupdatetarget",base.gameObject,
			"easetype",iTween.EaseType.easeInSine));
	}

	void OnDisable()
	{
		var color=base.gameObject.GetComponent<UnityEngine.UI.Text>().color;
		base.gameObject.GetComponent<UnityEngine.UI.Text>().color=new Color(color.r,color.g,color.b,1.0f);
	}
	 
}
