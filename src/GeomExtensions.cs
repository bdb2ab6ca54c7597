/*
 * Rotates a transform about the z axis so its x axis faces a 2D point or direction. LookAt2D
 * builds the direction, and LookRotation2D turns its Atan2 angle into a quaternion.
 */
using UnityEngine;

public static class GeomExtensions
{
	public static void LookAt2D (this Transform transform, Vector2 position)
	{
		var dir = position - (Vector2)transform.position;
		transform.LookTo2D (dir);
	}

	public static void LookTo2D (this Transform transform, Vector2 direction)
	{
		transform.rotation = LookRotation2D (direction);
	}

	public static Quaternion LookRotation2D (this Vector2 direction)
	{
		float angle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		return Quaternion.AngleAxis (angle, Vector3.forward);
	}
}
