// Stand-in for the engine's GameObject (UnityEngine), written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal bool active = true, asset, keep, eventsScheduled;
		[NonSerialized] internal List<(float time, string method)> animEvents;

		public int layer;
		public bool isStatic;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name) : this (name, true)
		{
			AddRaw (typeof (Transform));
			if (EngineHost.building) EngineHost.pending.Add (this);
		}

		// A bare object for a copy: no transform yet, nothing woken.
		internal GameObject (string name, bool bare)
		{
			this.name = name;
			EngineHost.objects.Add (this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				for (var t = tr; (object)t != null; t = t.parentT) if (!t.go.active) return false;
				return true;
			}
		}

		// In the scene and running: not destroyed, active up to the root, not part of a prefab asset.
		internal bool Live {
			get {
				if (destroyed) return false;
				for (var t = tr; (object)t != null; t = t.parentT) if (!t.go.active || t.go.asset) return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = Live;
			active = value;
			EngineHost.LiveChanged (this, was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		// Adds the components that [RequireComponent] names first; Awake runs at once on a live object.
		public Component AddComponent (Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes (typeof (RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1 })
					if (t != null && !t.IsAbstract && (object)GetComponent (t) == null) AddComponent (t);
			var c = AddRaw (componentType);
			if (EngineHost.building) EngineHost.pending.Add (c);
			else if (c is MonoBehaviour) EngineHost.Wake ((MonoBehaviour)c);
			return c;
		}

		internal Component AddRaw (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			if (c is Transform) tr = (Transform)c;
			var mb = c as MonoBehaviour;
			if ((object)mb != null) {
				mb.Bind ();
				EngineHost.behaviours.Add (mb);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (var c in components) if (c is T) return (T)(object)c;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		// This object first, then its children depth first; inactive objects are skipped.
		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default (T);
			var found = GetComponent<T> ();
			if ((object)found != null) return found;
			foreach (var child in tr.children) {
				found = child.go.GetComponentInChildren<T> ();
				if ((object)found != null) return found;
			}
			return default (T);
		}

		// Calls the method of that name (public or not, without parameters) on every script of this object.
		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (var c in components.ToArray ()) {
				var mb = c as MonoBehaviour;
				if ((object)mb == null || mb.destroyed) continue;
				var method = MonoBehaviour.FindMethod (mb.GetType (), methodName, Type.EmptyTypes);
				if (method == null) continue;
				received = true;
				try {
					method.Invoke (mb, null);
				} catch (TargetInvocationException e) {
					Debug.LogError (e.InnerException);
				}
			}
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}
}
