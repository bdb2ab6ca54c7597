// Stand-in for the iTween tweening plug-in, written for this project.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad
	}

	Vector3 from;
	Vector3 to;
	bool isLocal;
	float time;
	float elapsed;
	EaseType easeType;

	// Key/value pairs in turn, as a Hashtable.
	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Moves target to "position" (or only along "x" / "y") in "time" seconds of scaled time, in local
	// space when "isLocal" is true; a new move on the same object replaces the running one.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> ();
		if (tween == null)
			tween = target.AddComponent<iTween> ();
		tween.isLocal = args.ContainsKey ("isLocal") && (bool)args["isLocal"];
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = args.ContainsKey ("position") ? (Vector3)args["position"] : tween.from;
		if (args.ContainsKey ("x"))
			tween.to.x = Convert.ToSingle (args["x"]);
		if (args.ContainsKey ("y"))
			tween.to.y = Convert.ToSingle (args["y"]);
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1f;
		object ease = args["easetype"];
		tween.easeType = ease is string ? (EaseType)Enum.Parse (typeof(EaseType), (string)ease, true) : ease == null ? EaseType.linear : (EaseType)ease;
		tween.elapsed = 0f;
		tween.enabled = true;
	}

	protected void Update ()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01 (elapsed / time) : 1f;
		if (easeType == EaseType.easeInQuad)
			t = t * t;
		Vector3 position = Vector3.Lerp (from, to, t);
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;
		if (elapsed >= time)
			enabled = false;
	}
}
