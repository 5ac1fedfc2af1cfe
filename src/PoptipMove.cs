/*
 * On enable, floats the object 5 units up over two seconds, then puts it back at its start
 * position and deactivates it.
 */
using UnityEngine;

public class PoptipMove : MonoBehaviour {
	private Vector3 backupPos;
	void OnEnable()
	{
		backupPos=base.gameObject.transform.position;
		float y=base.gameObject.transform.position.y;
		iTween.MoveTo(base.gameObject,iTween.Hash("y",y+5.0f,
			"time",2.0f,
			"onComplete","OnMoveComplete",
			"onCompleteTarget",base.gameObject,
			"easetype",iTween.EaseType.easeInSine));
	}

	/// <summary>
	/// iTween calls this by its string name once the move ends.
	/// </summary>
	void OnMoveComplete()
	{
		base.gameObject.transform.position=backupPos;
		base.gameObject.SetActive(false);
	}
}
