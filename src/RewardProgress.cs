/*
 * Flies a reward object to targetPosition. On enable its z is set to 0, and Start launches an
 * iTween move lasting a random 0.5 to 0.75 seconds. On arrival the object destroys itself.
 */
using UnityEngine;

public class RewardProgress : MonoBehaviour 
{   
	public Vector3 targetPosition; 
	void OnEnable()
	{ 
		var pos = gameObject.transform.position;
		gameObject.transform.position = new Vector3(pos.x,pos.y,0.0f); 
	} 
	
	void Start() 
	{ 
		OnPopComplete();
	} 
	
	public void OnPopComplete()
	{  
		Debug.LogFormat("pos {0},target {1}",transform.position, targetPosition);
		iTween.MoveTo(gameObject,iTween.Hash("position",targetPosition,
			"time", Random.Range(0.5f,0.75f),
			"easetype",iTween.EaseType.easeInOutQuart,
			"onComplete","OnMoveComplete",
			"onCompleteTarget",gameObject));
	}
	
	
	public void OnMoveComplete()
	{ 
		Destroy(gameObject); 
	}
}
