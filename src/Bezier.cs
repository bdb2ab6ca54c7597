/*
 * Evaluates quadratic and cubic Bezier curves in 2D and 3D, and approximates 2D cubics by sampling
 * them. Both sampling helpers use the same sample count: one plus the truncated straight
 * start-to-end distance divided by step, at evenly spaced t. So the lengths and points they give
 * ZumaPath come from matching samples.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Bezier
{
	/// <summary>
	/// The weights are (1-t)^2, 2t(1-t) and t^2, and the control point is the third argument. A t
	/// outside 0 to 1 extrapolates beyond the ends.
	/// </summary>
	public static Vector2 QuadBezier2 (Vector2 start, Vector2 end, Vector2 control, float t)
	{
		float t1 = (1.0f - t);
		return start * t1 * t1 + control * 2 * t * t1 + end * t * t;
	}

	public static Vector3 QuadBezier3 (Vector3 start, Vector3 end, Vector3 control, float t)
	{
		float t1 = (1.0f - t);
		return start * t1 * t1 + control * 2 * t * t1 + end * t * t;
	}

	public static Vector2 CubicBezier2 (Vector2 start, Vector2 end, Vector2 control1, Vector2 control2, float t)
	{
		float t1 = (1.0f - t);
		float t2 = t * t;
		float t12 = t1 * t1;
		float t13 = t12 * t1;
		float t3 = t2 * t;

		Vector2 point = start * t13;
		point += control1 * 3 * t12 * t;
		point += control2 * 3 * t1 * t2;
		point += end * t3;
		return point;
	}

	public static Vector3 CubicBezier3 (Vector3 start, Vector3 end, Vector3 control1, Vector3 control2, float t)
	{
		float t1 = (1.0f - t);
		float t2 = t * t;
		float t12 = t1 * t1;
		float t13 = t12 * t1;
		float t3 = t2 * t;

		Vector3 point = t13 * start;
		point += 3 * t12 * t * control1;
		point += 3 * t1 * t2 * control2;
		point += t3 * end;
		return point;
	}

	public static float CalculateCubicLength2 (
		Vector2 start, Vector2 end,
		Vector2 control1, Vector2 control2,
		float step)
	{
		float length = 0.0f;
		float maxDist = Vector2.Distance (start, end);
		// Example: a chord of 2.5 with step 0.5 gives 6 steps, with samples at t = 1/6 through 5/6
		// plus a final chord to end. When start and end coincide there is 1 step and the length is
		// 0, whatever the controls do.
		int steps = 1 + (int)(maxDist / step);

		Vector2 prev = start;
		for (int i = 1; i < steps; i++) {
			float t = (float)i / (float)steps;
			Vector2 point = CubicBezier2 (start, end, control1, control2, t);
			float dist = Vector2.Distance (point, prev);
			length += dist;
			prev = point;
		}
		length += Vector2.Distance (end, prev);
		return length;
	}

	public static List<Vector2> CalculateCubicSegments2 (
		Vector2 start, Vector2 end,
		Vector2 control1, Vector2 control2,
		float step,
		bool skipLastStep)
	{
		var coords = new List<Vector2> ();
		coords.Add(start);

		float maxDist = Vector2.Distance (start, end);
		int steps = 1 + (int)(maxDist / step);
		for (int i = 1; i < steps; i++) {
			float t = (float)i / (float)steps;
			Vector2 point = CubicBezier2 (start, end, control1, control2, t);
			coords.Add(point);
		}
		
		// The list holds steps points when skipLastStep is set, and steps plus one otherwise.
		if (!skipLastStep) {
			coords.Add(end);
		}
		return coords;
	}
}
