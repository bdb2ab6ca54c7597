// Stand-in for the engine's BoxCollider2D (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		// The world box as (min x, min y, max x, max y): the position plus center, the size scaled by the
		// lossy scale; rotation is ignored.
		internal Vector4 Box ()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float x = p.x + center.x, y = p.y + center.y;
			float hx = Math.Abs (size.x * s.x) / 2f, hy = Math.Abs (size.y * s.y) / 2f;
			return new Vector4 (x - hx, y - hy, x + hx, y + hy);
		}
	}
}
