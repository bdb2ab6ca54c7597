// Stand-in for the engine's EngineHost (UnityEngine), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The engine's side that a host drives: the world of objects, scene loading and the frame loop.
	public static class EngineHost
	{
		public static float FrameTime = 1f / 60f;
		public static Action<string> Log;
		public static List<string> GuiButtons = new List<string> ();
		public static List<string> GuiLabels = new List<string> ();

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)> ();
		internal static readonly List<Object> pending = new List<Object> ();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();
		static readonly List<(double due, GameObject go, string method)> events = new List<(double, GameObject, string)> ();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)> ();
		static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D> ();
		static Vector4[] boxes = new Vector4[64];
		static HashSet<long> touching = new HashSet<long> (), touchingNow = new HashSet<long> ();
		static readonly Predicate<GameObject> deadObject = g => g.destroyed;
		static readonly Predicate<MonoBehaviour> deadBehaviour = b => b.destroyed || b.go.destroyed;
		static readonly Predicate<Coroutine> finished = c => c.done;
		const double Eps = 1e-6;

		internal static bool building, inStep;
		internal static int frame, loadedLevel, nextScene = -1;
		internal static string guiClick;

		// A fresh world: every object destroyed, resources cleared, time, input and screen as at start.
		public static void Reset ()
		{
			foreach (var g in objects.ToArray ())
				if (!g.destroyed && (object)g.tr.parentT == null) DestroyNow (g);
			objects.Clear ();
			behaviours.Clear ();
			coroutines.Clear ();
			destroyQueue.Clear ();
			pending.Clear ();
			loads.Clear ();
			events.Clear ();
			touching.Clear ();
			Resources.registered.Clear ();
			Time.now = Time.fixedNow = Time.unscaledNow = 0;
			Time.delta = 0f;
			Time.timeScale = 1f;
			Input.Clear ();
			SetScreen (1280, 720);
			GuiButtons.Clear ();
			GuiLabels.Clear ();
			guiClick = null;
			Camera.current = null;
			building = inStep = false;
			frame = loadedLevel = 0;
			nextScene = -1;
		}

		public static void RegisterScene (int index, string name, Action build) { scenes [index] = (name, build); }
		// At once between frames; asked for during a frame, at its end.
		public static void LoadScene (int index)
		{
			if (inStep) nextScene = index;
			else LoadNow (index);
		}
		public static void MarkAsset (GameObject prefab) { prefab.asset = true; }

		public static void AddAnimationEvent (GameObject prefab, float time, string method)
		{
			if (prefab.animEvents == null) prefab.animEvents = new List<(float, string)> ();
			prefab.animEvents.Add ((time, method));
		}

		public static void SetMouse (Vector3 screenPosition) { Input.mouse = screenPosition; }

		public static void SetMouseButton (int button, bool down)
		{
			if (Input.buttons [button] == down) return;
			Input.buttons [button] = down;
			(down ? Input.buttonsDown : Input.buttonsUp) [button] = true;
		}

		public static void SetKey (KeyCode key, bool down)
		{
			if (down ? Input.keys.Add (key) : Input.keys.Remove (key)) (down ? Input.keysDown : Input.keysUp).Add (key);
		}

		public static void SetScreen (int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// False when no IMGUI button with that label was drawn in the last frame.
		public static bool ClickGuiButton (string label)
		{
			if (!GuiButtons.Contains (label)) return false;
			guiClick = label;
			return true;
		}

		public static void Run (float seconds)
		{
			double end = Time.unscaledNow + seconds - FrameTime / 2;
			while (Time.unscaledNow < end) Step ();
		}

		public static void Step ()
		{
			inStep = true;
			try {
				frame++;
				Time.unscaledNow += FrameTime;
				Time.delta = FrameTime * Time.timeScale;
				Time.now += Time.delta;
				StartAll ();
				Time.inFixed = true;
				while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + Eps) {
					Time.fixedNow += Time.fixedDeltaTime;
					Pass (MonoBehaviour.MFixedUpdate);
					Triggers ();
				}
				Time.inFixed = false;
				StartAll ();
				Pass (MonoBehaviour.MUpdate);
				Events ();
				Coroutines (false);
				Pass (MonoBehaviour.MLateUpdate);
				GuiButtons.Clear ();
				GuiLabels.Clear ();
				// OnGUI is sent once per frame here, and before OnWillRenderObject. Unity calls
				// OnGUI at least twice a frame, for layout and for repaint, and only after the
				// scene has rendered.
				Pass (MonoBehaviour.MOnGUI);
				guiClick = null;
				Render ();
				Coroutines (true);
				Destroys ();
				Loads ();
				Input.ClearEdges ();
				objects.RemoveAll (deadObject);
				behaviours.RemoveAll (deadBehaviour);
				coroutines.RemoveAll (finished);
				// While a request is out, a frame takes its real time, as the network does.
				if (WWW.inFlight > 0) System.Threading.Thread.Sleep ((int)(FrameTime * 1000));
			} finally {
				inStep = Time.inFixed = false;
			}
		}

		static bool Ready (MonoBehaviour mb) { return mb.woke && mb.isEnabled && !mb.destroyed && mb.go.Live; }

		internal static void Send (MonoBehaviour mb, int message)
		{
			var call = mb.msgs [message];
			if (call == null) return;
			try {
				call (mb);
			} catch (Exception e) {
				Debug.LogError (e);
			}
		}

		static void StartAll ()
		{
			for (int i = 0; i < behaviours.Count; i++) {
				var mb = behaviours [i];
				if (mb.begun || !Ready (mb)) continue;
				mb.begun = true;
				Send (mb, MonoBehaviour.MStart);
			}
		}

		// One message to every running script that has it; Start comes first for one not started yet.
		static void Pass (int message)
		{
			for (int i = 0, n = behaviours.Count; i < n; i++) {
				var mb = behaviours [i];
				if (mb.msgs [message] == null || !Ready (mb)) continue;
				if (!mb.begun) {
					mb.begun = true;
					Send (mb, MonoBehaviour.MStart);
					if (!Ready (mb)) continue;
				}
				Send (mb, message);
			}
		}

		// Awake once the script is on a live object, then OnEnable while it is enabled.
		internal static void Wake (MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.Live) return;
			if (!mb.woke) {
				mb.woke = true;
				Send (mb, MonoBehaviour.MAwake);
				if (mb.destroyed || !mb.go.Live) return;
			}
			if (mb.isEnabled && !mb.onSent) {
				mb.onSent = true;
				Send (mb, MonoBehaviour.MOnEnable);
			}
		}

		internal static void EnabledChanged (MonoBehaviour mb)
		{
			if (!mb.isEnabled && mb.onSent) {
				mb.onSent = false;
				Send (mb, MonoBehaviour.MOnDisable);
			} else if (mb.isEnabled && mb.woke) {
				Wake (mb);
			}
		}

		internal static void LiveChanged (GameObject g, bool was)
		{
			bool now = g.Live;
			if (now && !was) Activated (g);
			else if (was && !now) Deactivated (g);
		}

		// A tree that has come to life: its animation events are timed and its scripts woken, in tree order.
		internal static void Activated (GameObject g)
		{
			if (building || !g.Live) return;
			Schedule (g);
			var list = g.components;
			for (int i = 0, n = list.Count; i < n && i < list.Count; i++) {
				var mb = list [i] as MonoBehaviour;
				if ((object)mb != null) Wake (mb);
			}
			foreach (var child in g.tr.children.ToArray ()) Activated (child.go);
		}

		static void Deactivated (GameObject g)
		{
			foreach (var c in g.components.ToArray ()) {
				var mb = c as MonoBehaviour;
				if ((object)mb == null || !mb.onSent) continue;
				mb.onSent = false;
				Send (mb, MonoBehaviour.MOnDisable);
			}
			foreach (var child in g.tr.children.ToArray ()) Deactivated (child.go);
		}

		static void Schedule (GameObject g)
		{
			if (g.animEvents == null || g.eventsScheduled) return;
			g.eventsScheduled = true;
			foreach (var e in g.animEvents) events.Add ((Time.now + e.time, g, e.method));
		}

		static void Events ()
		{
			for (int i = 0; i < events.Count; i++) {
				var e = events [i];
				if (!e.go.destroyed && (Time.now + Eps < e.due || !e.go.Live)) continue;
				events.RemoveAt (i--);
				if (!e.go.destroyed) e.go.SendMessage (e.method);
			}
		}

		static void Coroutines (bool endOfFrame)
		{
			for (int i = 0, n = coroutines.Count; i < n; i++) {
				var c = coroutines [i];
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.Live) {
					c.done = true;
					continue;
				}
				if ((c.wait is WaitForEndOfFrame) == endOfFrame && Due (c)) Advance (c);
			}
		}

		static bool Due (Coroutine c)
		{
			var w = c.wait;
			if (w is WaitForSeconds) return Time.now + Eps >= c.until;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return w is WaitForEndOfFrame || frame >= c.readyFrame;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		internal static void Advance (Coroutine c)
		{
			try {
				if (!c.routine.MoveNext ()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Debug.LogError (e);
				return;
			}
			c.wait = c.routine.Current;
			c.readyFrame = frame + 1;
			var seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.until = Time.now + seconds.seconds;
		}

		static void Render ()
		{
			// Only Camera.main is used here, and any object with an enabled Renderer counts as
			// seen. Unity calls OnWillRenderObject once for each camera that actually sees the
			// object.
			var cam = Camera.main;
			if ((object)cam == null) return;
			Camera.current = cam;
			for (int i = 0, n = behaviours.Count; i < n; i++) {
				var mb = behaviours [i];
				if (mb.msgs [MonoBehaviour.MOnWillRenderObject] != null && Ready (mb) && Rendered (mb.go)) Send (mb, MonoBehaviour.MOnWillRenderObject);
			}
			Camera.current = null;
		}

		static bool Rendered (GameObject g)
		{
			foreach (var c in g.components) {
				var r = c as Renderer;
				if ((object)r != null && r.enabled) return true;
			}
			return false;
		}

		// The enabled box colliders of live objects.
		internal static void Colliders (List<BoxCollider2D> into)
		{
			into.Clear ();
			foreach (var g in objects) {
				if (!g.Live) continue;
				foreach (var c in g.components) {
					var box = c as BoxCollider2D;
					if ((object)box != null && box.isEnabled) into.Add (box);
				}
			}
		}

		// OnTriggerEnter2D to both objects when two colliders start to overlap.
		static void Triggers ()
		{
			Colliders (colliders);
			int n = colliders.Count;
			if (boxes.Length < n) boxes = new Vector4[n * 2];
			for (int i = 0; i < n; i++) boxes [i] = colliders [i].Box ();
			touchingNow.Clear ();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++) {
					Vector4 a = boxes [i], b = boxes [j];
					// Here any two overlapping, enabled box colliders on different objects fire a
					// trigger. Unity also needs at least one of the two colliders to be a trigger,
					// and a Rigidbody2D on the pair.
					if (a.x >= b.z || b.x >= a.z || a.y >= b.w || b.y >= a.w || ReferenceEquals (colliders [i].go, colliders [j].go)) continue;
					int ia = colliders [i].id, ib = colliders [j].id;
					long key = ((long)Math.Min (ia, ib) << 32) | (uint)Math.Max (ia, ib);
					touchingNow.Add (key);
					if (touching.Contains (key)) continue;
					SendTrigger (colliders [i].go, colliders [j]);
					SendTrigger (colliders [j].go, colliders [i]);
				}
			var t = touching;
			touching = touchingNow;
			touchingNow = t;
		}

		static void SendTrigger (GameObject g, Collider2D other)
		{
			foreach (var c in g.components.ToArray ()) {
				var mb = c as MonoBehaviour;
				if ((object)mb == null || mb.trig == null || !mb.woke || mb.destroyed) continue;
				try {
					mb.trig (mb, other);
				} catch (Exception e) {
					Debug.LogError (e);
				}
			}
		}

		static void Destroys ()
		{
			for (int i = 0; i < destroyQueue.Count; i++) {
				var d = destroyQueue [i];
				if (d.due > Time.now + Eps) continue;
				destroyQueue.RemoveAt (i--);
				DestroyNow (d.obj);
			}
		}

		// A GameObject goes with its components and children; a component is removed from its object.
		internal static void DestroyNow (Object o)
		{
			if (o.destroyed) return;
			var g = o as GameObject;
			if ((object)g != null) {
				foreach (var c in g.components.ToArray ()) Kill (c);
				foreach (var child in g.tr.children.ToArray ()) DestroyNow (child.go);
				if ((object)g.tr.parentT != null) g.tr.parentT.children.Remove (g.tr);
				g.tr.parentT = null;
				g.destroyed = true;
				return;
			}
			var component = o as Component;
			// Asking to destroy a Transform does nothing here, and it is silently ignored. Unity
			// refuses it as well, but logs an error.
			if ((object)component == null) o.destroyed = true;
			else if (!(component is Transform)) {
				Kill (component);
				component.go.components.Remove (component);
			}
		}

		static void Kill (Component c)
		{
			var mb = c as MonoBehaviour;
			if ((object)mb != null) {
				if (mb.onSent) {
					mb.onSent = false;
					Send (mb, MonoBehaviour.MOnDisable);
				}
				if (mb.woke) Send (mb, MonoBehaviour.MOnDestroy);
			}
			c.destroyed = true;
		}

		// Scene loads asked for this frame: LoadLevel, or an async load that has reached 0.9 and may activate.
		static void Loads ()
		{
			int scene = nextScene;
			nextScene = -1;
			for (int i = 0; i < loads.Count; i++) {
				var op = loads [i];
				if (op.steps < 3) op.steps++;
				else if (op.allowSceneActivation && scene < 0) {
					scene = op.scene;
					op.done = true;
					loads.RemoveAt (i--);
				}
			}
			if (scene >= 0) LoadNow (scene);
		}

		internal static bool HasScene (int index) { return scenes.ContainsKey (index); }

		internal static int SceneIndex (string name)
		{
			foreach (var s in scenes) if (s.Value.name == name) return s.Key;
			return -1;
		}

		// Destroys the scene's objects (not prefabs or DontDestroyOnLoad ones), builds the new one, then
		// wakes what the builder made in the order it was made.
		static void LoadNow (int index)
		{
			(string name, Action build) scene;
			if (!scenes.TryGetValue (index, out scene)) {
				Debug.LogError ("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var g in objects.ToArray ())
				if (!g.destroyed && (object)g.tr.parentT == null && !g.asset && !g.keep) DestroyNow (g);
			loadedLevel = index;
			building = true;
			try {
				scene.build ();
			} finally {
				building = false;
				var made = pending.ToArray ();
				pending.Clear ();
				foreach (var o in made) {
					var mb = o as MonoBehaviour;
					if ((object)mb != null) Wake (mb);
					else if (o is GameObject && ((GameObject)o).Live) Schedule ((GameObject)o);
				}
			}
		}
	}
}
