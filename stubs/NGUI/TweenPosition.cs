// Stand-in for NGUI's TweenPosition, written for this project.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// Moves go's local position to pos over duration seconds.
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition> (go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void OnUpdate (float factor)
	{
		transform.localPosition = Vector3.Lerp (from, to, factor);
	}
}
