// Stand-in for NGUI's TweenScale, written for this project.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// Scales go (local scale) to scale over duration seconds.
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale> (go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}

	protected override void OnUpdate (float factor)
	{
		transform.localScale = Vector3.Lerp (from, to, factor);
	}
}
