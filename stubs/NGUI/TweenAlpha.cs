// Stand-in for NGUI's TweenAlpha, written for this project.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from;
	public float to;

	SpriteRenderer sprite;

	// Fades the SpriteRenderer on go to alpha over duration seconds.
	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha> (go, duration);
		tween.sprite = go.GetComponent<SpriteRenderer> ();
		tween.from = tween.sprite.color.a;
		tween.to = alpha;
		return tween;
	}

	protected override void OnUpdate (float factor)
	{
		Color c = sprite.color;
		c.a = Mathf.Lerp (from, to, factor);
		sprite.color = c;
	}
}
