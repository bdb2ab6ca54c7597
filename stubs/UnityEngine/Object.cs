// Stand-in for the engine's Object (UnityEngine), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]> ();

		[NonSerialized] internal readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }
		public override bool Equals (object other) { return (other == null || other is Object) && Same (this, other as Object); }
		public override int GetHashCode () { return id; }

		// The engine's null rules: a destroyed object equals null and is false as a bool.
		static bool Same (Object a, Object b)
		{
			bool aNull = (object)a == null, bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.destroyed;
			if (aNull) return b.destroyed;
			return ReferenceEquals (a, b);
		}

		public static bool operator == (Object a, Object b) { return Same (a, b); }
		public static bool operator != (Object a, Object b) { return !Same (a, b); }
		public static implicit operator bool (Object o) { return !Same (o, null); }

		// Carried out at the end of the frame, or t seconds of scaled time later.
		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if ((object)obj != null) EngineHost.destroyQueue.Add ((obj, Time.now + t));
		}

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		// Components of live, active objects in the scene (prefab assets left out).
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			var found = new List<T> ();
			foreach (var g in EngineHost.objects)
				if (g.Live)
					foreach (var c in g.components)
						if (c is T) found.Add ((T)(object)c);
			return found.ToArray ();
		}

		public static Object Instantiate (Object original) { return Clone (original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone (original, true, position, rotation); }

		// Copies the whole tree of original's GameObject with every component, points references into the
		// tree at the copies, then brings the copy to life (Awake in tree order). The copy has no parent.
		static Object Clone (Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			var order = new List<Object> ();
			var root = CloneTree (src, null, map, order);
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields (pair.Key, pair.Value, map);
			root.tr.localPos = place ? position : src.tr.position;
			root.tr.localRot = place ? rotation : src.tr.rotation;
			root.name = src.name + "(Clone)";
			if (EngineHost.building) EngineHost.pending.AddRange (order);
			else EngineHost.Activated (root);
			return map [original];
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<Object, Object> map, List<Object> order)
		{
			var g = new GameObject (src.name, true) { layer = src.layer, isStatic = src.isStatic, active = src.active, animEvents = src.animEvents };
			map [src] = g;
			order.Add (g);
			foreach (var c in src.components) {
				var copy = g.AddRaw (c.GetType ());
				map [c] = copy;
				order.Add (copy);
			}
			if ((object)parent != null) {
				g.tr.parentT = parent;
				parent.children.Add (g.tr);
			}
			foreach (var child in src.tr.children) CloneTree (child.go, g.tr, map, order);
			return g;
		}

		// Every instance field up to Object, except the engine's own bookkeeping ([NonSerialized]).
		static FieldInfo[] Fields (Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue (type, out fields)) return fields;
			var list = new List<FieldInfo> ();
			for (var t = type; t != null && t != typeof (Object) && t != typeof (object); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined (typeof (NonSerializedAttribute), false)) list.Add (f);
			return fieldCache [type] = list.ToArray ();
		}

		static void CopyFields (object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in Fields (src.GetType ())) f.SetValue (dst, CopyValue (f.GetValue (src), map));
		}

		// Objects inside the copied tree become their copies; arrays and lists are copied; serializable plain
		// classes are copied member by member; anything else is shared.
		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType ().IsValueType) return value;
			var o = value as Object;
			if ((object)o != null) {
				Object copy;
				return map.TryGetValue (o, out copy) ? copy : o;
			}
			var type = value.GetType ();
			var array = value as Array;
			if (array != null) {
				var result = (Array)array.Clone ();
				if (!type.GetElementType ().IsValueType)
					for (int i = 0; i < result.Length; i++) result.SetValue (CopyValue (array.GetValue (i), map), i);
				return result;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
				var list = (IList)Activator.CreateInstance (type);
				foreach (var item in (IList)value) list.Add (CopyValue (item, map));
				return list;
			}
			if (type.IsDefined (typeof (SerializableAttribute), false) && !(value is Delegate) && !(type.Namespace ?? "").StartsWith ("System")) {
				var copy = RuntimeHelpers.GetUninitializedObject (type);
				CopyFields (value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
