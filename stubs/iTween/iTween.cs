// Stand-in for iTween: MoveTo ("position" or "y") and ValueTo ("from", "to", "onupdate") with the two
// easings the game uses. The tween is a component on its target; "oncomplete" and "onupdate" are
// messages sent to their targets. Keys are case-insensitive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeInOutQuart }

	Hashtable args;
	Vector3 from, to;
	float elapsed;
	bool moving;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	static void Launch(GameObject target, Hashtable args, bool moving)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.moving = moving;
		if (moving)
		{
			tween.from = target.transform.position;
			tween.to = args.ContainsKey("position") ? (Vector3)args["position"] : tween.from;
			if (args.ContainsKey("y"))
				tween.to.y = Convert.ToSingle(args["y"]);
		}
		else
		{
			// Only plain numbers are read for from and to; iTween's ValueTo also tweens vectors,
			// colors and rects.
			tween.from.x = Convert.ToSingle(args["from"]);
			tween.to.x = Convert.ToSingle(args["to"]);
		}
	}

	static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.easeInSine)
			return 1f - (float)Math.Cos(t * Math.PI / 2);
		return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (float)Math.Pow(1f - t, 4);
	}

	GameObject Target(string key) { return args[key] as GameObject ?? gameObject; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
		float e = args["easetype"] is EaseType ease ? Ease(ease, t) : t;
		var at = from + (to - from) * e;
		if (moving)
			transform.position = at;
		else if (args["onupdate"] is string update)
			Target("onupdatetarget").SendMessage(update, at.x);
		if (t < 1f)
			return;
		Destroy(this);
		if (args["oncomplete"] is string complete)
			Target("oncompletetarget").SendMessage(complete);
	}
}
