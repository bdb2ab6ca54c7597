// Stand-in for the engine's MonoBehaviour (UnityEngine), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal const int MAwake = 0, MOnEnable = 1, MStart = 2, MFixedUpdate = 3, MUpdate = 4, MLateUpdate = 5, MOnGUI = 6, MOnWillRenderObject = 7, MOnDisable = 8, MOnDestroy = 9;
		static readonly string[] messages = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI", "OnWillRenderObject", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, Action<MonoBehaviour>[]> tables = new Dictionary<Type, Action<MonoBehaviour>[]> ();
		static readonly Dictionary<Type, Action<MonoBehaviour, Collider2D>> triggers = new Dictionary<Type, Action<MonoBehaviour, Collider2D>> ();

		// The messages this script's type answers (null where it has no such method), made once per type.
		[NonSerialized] internal Action<MonoBehaviour>[] msgs;
		[NonSerialized] internal Action<MonoBehaviour, Collider2D> trig;
		[NonSerialized] internal bool woke, begun, onSent;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!go.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add (c);
			EngineHost.Advance (c);
			return c;
		}

		internal void Bind ()
		{
			var type = GetType ();
			if (tables.TryGetValue (type, out msgs)) {
				trig = triggers [type];
				return;
			}
			msgs = new Action<MonoBehaviour>[messages.Length];
			var p = Expression.Parameter (typeof (MonoBehaviour));
			for (int i = 0; i < messages.Length; i++) {
				var method = FindMethod (type, messages [i], Type.EmptyTypes);
				if (method == null) continue;
				Expression call = Expression.Call (Expression.Convert (p, method.DeclaringType), method);
				// A message written as a coroutine (IEnumerator Start) is started as one.
				if (method.ReturnType == typeof (IEnumerator)) call = Expression.Call (p, typeof (MonoBehaviour).GetMethod ("StartCoroutine"), call);
				msgs [i] = Expression.Lambda<Action<MonoBehaviour>> (call, p).Compile ();
			}
			// Only OnTriggerEnter2D with one Collider2D parameter is bound here. Unity also sends
			// OnTriggerStay2D and OnTriggerExit2D, which Bind does not look up.
			var enter = FindMethod (type, "OnTriggerEnter2D", new[] { typeof (Collider2D) });
			if (enter != null) {
				var other = Expression.Parameter (typeof (Collider2D));
				trig = Expression.Lambda<Action<MonoBehaviour, Collider2D>> (Expression.Call (Expression.Convert (p, enter.DeclaringType), enter, other), p, other).Compile ();
			}
			tables [type] = msgs;
			triggers [type] = trig;
		}

		// The method on the type or a base class below MonoBehaviour, public or not.
		internal static MethodInfo FindMethod (Type type, string name, Type[] parameters)
		{
			for (var t = type; t != typeof (MonoBehaviour) && t != null; t = t.BaseType) {
				var method = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				if (method != null) return method;
			}
			return null;
		}
	}
}
