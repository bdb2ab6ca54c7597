// Stand-in for NGUI's UITweener (the tweens' base), written for this project.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();

	float elapsed;

	// The component on go (added when missing) restarted from its current value.
	protected static T Begin<T> (GameObject go, float duration) where T : UITweener, new ()
	{
		T tween = go.GetComponent<T> ();
		if (tween == null)
			tween = go.AddComponent<T> ();
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	protected void Update ()
	{
		elapsed += Time.deltaTime;
		float factor = duration > 0f ? Mathf.Clamp01 (elapsed / duration) : 1f;
		OnUpdate (factor);
		if (factor < 1f)
			return;
		enabled = false;
		foreach (EventDelegate d in onFinished.ToArray ())
			d.Execute ();
	}

	// Sets the tweened value for factor 0 (start) to 1 (end).
	protected abstract void OnUpdate (float factor);
}
