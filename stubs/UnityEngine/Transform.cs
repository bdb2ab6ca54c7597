// Stand-in for the engine's Transform (UnityEngine), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localSc = Vector3.one;
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localSc; } set { localSc = value; } }

		public Vector3 position {
			get { return (object)parentT == null ? localPos : parentT.ToWorld (localPos); }
			set { localPos = (object)parentT == null ? value : parentT.ToLocal (value); }
		}

		public Quaternion rotation {
			get { return (object)parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = (object)parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return (object)parentT == null ? localSc : Vector3.Scale (parentT.lossyScale, localSc); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// A point given in this transform's space, in world space; and back.
		Vector3 ToWorld (Vector3 p)
		{
			p = localPos + localRot * Vector3.Scale (localSc, p);
			return (object)parentT == null ? p : parentT.ToWorld (p);
		}

		Vector3 ToLocal (Vector3 p)
		{
			if ((object)parentT != null) p = parentT.ToLocal (p);
			p = Quaternion.Inverse (localRot) * (p - localPos);
			return new Vector3 (p.x / localSc.x, p.y / localSc.y, p.z / localSc.z);
		}

		// Setting it keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentT; }
			set {
				if ((object)value == parentT) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = go.Live;
				if ((object)parentT != null) parentT.children.Remove (this);
				parentT = value;
				if ((object)value != null) value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				localSc = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
				EngineHost.LiveChanged (go, was);
			}
		}

		// A direct child by name, or a path of names separated by '/'.
		public Transform Find (string name)
		{
			var t = this;
			foreach (var part in name.Split ('/')) {
				Transform next = null;
				foreach (var c in t.children)
					if (c.name == part) {
						next = c;
						break;
					}
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws its own UnityException.
		/// </summary>
		public Transform GetChild (int index) { return children [index]; }
		/// <summary>
		/// Walks a copy taken at the call, so children added or removed during the loop are not
		/// seen, unlike Unity's enumerator, which reads the live child list.
		/// </summary>
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}
}
