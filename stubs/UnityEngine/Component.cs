// Stand-in for the engine's Component (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Collider2D collider2D { get { return go.GetComponent<Collider2D> (); } }
		public Renderer renderer { get { return go.GetComponent<Renderer> (); } }
		public Camera camera { get { return go.GetComponent<Camera> (); } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
	}
}
