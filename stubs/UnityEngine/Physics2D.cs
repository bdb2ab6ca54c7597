// Stand-in for the engine's Physics2D (UnityEngine), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Queries over the enabled box colliders of live objects (boxes are not rotated).
	public static class Physics2D
	{
		static readonly List<BoxCollider2D> found = new List<BoxCollider2D> ();

		// Of several colliders at the point, the one with the lowest z.
		public static Collider2D OverlapPoint (Vector2 point)
		{
			EngineHost.Colliders (found);
			BoxCollider2D best = null;
			foreach (var c in found) {
				var b = c.Box ();
				if (point.x >= b.x && point.x <= b.z && point.y >= b.y && point.y <= b.w && ((object)best == null || c.transform.position.z < best.transform.position.z)) best = c;
			}
			return best;
		}

		public static RaycastHit2D[] CircleCastAll (Vector2 origin, float radius, Vector2 direction)
		{
			return CircleCastAll (origin, radius, direction, float.PositiveInfinity);
		}

		// The colliders a circle touches when moved from origin along direction for distance; a zero
		// direction tests the circle where it is.
		public static RaycastHit2D[] CircleCastAll (Vector2 origin, float radius, Vector2 direction, float distance)
		{
			EngineHost.Colliders (found);
			var hits = new List<RaycastHit2D> ();
			Vector2 d = direction.normalized;
			float length = d.sqrMagnitude > 0f ? Math.Min (distance, 1e6f) : 0f;
			foreach (var c in found) {
				var b = c.Box ();
				// The box's distance from the moving centre is convex along the way: narrow down its least value.
				float lo = 0f, hi = length;
				for (int k = 0; k < 80 && hi - lo > 1e-4f; k++) {
					float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
					if (SqrDistance (b, origin + d * m1) <= SqrDistance (b, origin + d * m2)) hi = m2;
					else lo = m1;
				}
				if (SqrDistance (b, origin + d * lo) <= radius * radius) hits.Add (new RaycastHit2D { collider = c });
			}
			return hits.ToArray ();
		}

		static float SqrDistance (Vector4 box, Vector2 p)
		{
			float dx = Math.Max (Math.Max (box.x - p.x, 0f), p.x - box.z);
			float dy = Math.Max (Math.Max (box.y - p.y, 0f), p.y - box.w);
			return dx * dx + dy * dy;
		}
	}
}
