// Stands in for the Unity engine (part 5): the player loop that the host and the tests drive frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop of the stand-in engine: simulated clock, lifecycle calls, coroutines, Invoke,
	/// end-of-frame destruction and scene loads, and the pointer the host sets for a frame.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>Every live scene object, in creation order (prefab assets are not here).</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly Dictionary<string, MethodInfo> magicCache = new Dictionary<string, MethodInfo>();
		private static string pendingScene;
		private static bool holdAwake;
		/// <summary>Simulated clock in seconds (Time.time).</summary>
		internal static double clock;
		/// <summary>Frames run so far.</summary>
		internal static int frameCount;
		/// <summary>The pointer set for this frame.</summary>
		internal static bool pointerSet;
		internal static TouchPhase pointerPhase;
		/// <summary>Last pointer position (Input.mousePosition keeps it after the frame).</summary>
		internal static Vector3 pointerPos;
		/// <summary>The object the pointer went down on; it gets OnMouseDrag while the pointer moves.</summary>
		private static GameObject mouseTarget;
		/// <summary>The pointer position of the last mouse message (for NGUI's drag delta).</summary>
		private static Vector3 mouseLast;
		private const double Epsilon = 1e-4;

		/// <summary>A method to call by name at a clock time.</summary>
		private sealed class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public int frame;
		}

		/// <summary>Simulated seconds per frame (Time.deltaTime).</summary>
		public static float FrameStep { get; set; } = 0.02f;

		/// <summary>Called with the scene name at the end of the frame in which a scene load was asked,
		/// after every object not kept by DontDestroyOnLoad was destroyed. The host builds the scene in it.</summary>
		public static Action<string> SceneLoader { get; set; }

		/// <summary>Whether a scene is in the build (host sets it); a scene that is not stays unloaded, as in Unity.</summary>
		public static Func<string, bool> SceneInBuild { get; set; }

		/// <summary>The active scene's name (Application.loadedLevelName).</summary>
		public static string ActiveSceneName { get; set; } = "";

		/// <summary>For placeholders: whether GetComponent may add a missing component of that type.</summary>
		public static Func<Type, bool> AutoAddFilter { get; set; }

		/// <summary>Folder of the data (Resources.Load, Application.dataPath): env GAME_DATA, else "data" beside the program.</summary>
		public static string DataRoot { get; set; } = EnvOr("GAME_DATA", Path.Combine(AppContext.BaseDirectory, "data"));

		/// <summary>PlayerPrefs file: env GAME_PREFS, else playerprefs.txt in the working folder.</summary>
		public static string PrefsPath { get; set; } = EnvOr("GAME_PREFS", "playerprefs.txt");

		/// <summary>While true, Awake is held back (as while a scene file is read); setting it false
		/// wakes, in order, every behaviour of an active object that is not awake yet.</summary>
		public static bool HoldAwake
		{
			get { return holdAwake; }
			set
			{
				holdAwake = value;
				if (!value)
					foreach (GameObject g in objects.ToArray())
						if (g.activeInHierarchy) WakeObject(g);
			}
		}

		/// <summary>All live scene objects, active or not (a snapshot).</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Marks an object as a placeholder: GetComponent adds a missing component when AutoAddFilter allows the type.</summary>
		public static void MarkPlaceholder(GameObject go) { go.placeholder = true; }

		/// <summary>Sets the pointer (mouse and one touch) for the next frame only.</summary>
		public static void SetPointer(Vector3 screenPos, TouchPhase phase)
		{
			pointerSet = true;
			pointerPos = screenPos;
			pointerPhase = phase;
		}

		/// <summary>Runs one frame: clock, Start, FixedUpdate, mouse messages, Update, coroutines, Invoke,
		/// then the end of the frame (destruction, scene load) and the pointer is cleared.</summary>
		public static void Frame()
		{
			frameCount++;
			clock += FrameStep;
			RunStarts();
			ForEachRunning("FixedUpdate");
			MouseMessages();
			ForEachRunning("Update");
			ResumeRoutines();
			RunInvokes();
			EndOfFrame();
			pointerSet = false;
		}

		/// <summary>Destroys every object without callbacks, clears every queue, sets the clock to 0 and
		/// drops the cached PlayerPrefs and prefabs (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			delayedDestroys.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			holdAwake = false;
			clock = 0;
			frameCount = 0;
			pointerSet = false;
			pointerPos = new Vector3(0, 0, 0);
			mouseTarget = null;
			ActiveSceneName = "";
			PlayerPrefs.Drop();
			Resources.Drop();
			Random.Seed();
		}

		private static string EnvOr(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		/// <summary>Every MonoBehaviour of the live objects, in order (a snapshot).</summary>
		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		private static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.isEnabled && mb.go.activeInHierarchy;
		}

		private static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.started || !mb.awoken || !Running(mb)) continue;
					mb.started = true;
					any = true;
					CallMagic(mb, "Start");
				}
			}
		}

		private static void ForEachRunning(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Running(mb)) CallMagic(mb, method);
		}

		private static void MouseMessages()
		{
			if (!pointerSet) return;
			if (pointerPhase == TouchPhase.Began)
			{
				Component hit = Physics.FrontMost(pointerPos);
				mouseTarget = hit is null ? null : hit.go;
				mouseLast = pointerPos;
				if (mouseTarget is not null) mouseTarget.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			else if (pointerPhase == TouchPhase.Moved)
			{
				if (mouseTarget) mouseTarget.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
				// what NGUI's camera sends the pressed object: OnDrag with the move since the last frame
				if (mouseTarget) mouseTarget.SendMessage("OnDrag", new Vector2(pointerPos.x - mouseLast.x, pointerPos.y - mouseLast.y), SendMessageOptions.DontRequireReceiver);
				mouseLast = pointerPos;
			}
			else if (pointerPhase == TouchPhase.Ended || pointerPhase == TouchPhase.Canceled)
				mouseTarget = null;
		}

		// ---- lifecycle ----

		/// <summary>Runs Awake once.</summary>
		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			CallMagic(mb, "Awake");
		}

		/// <summary>Wakes the behaviours of an active object and of its active children.</summary>
		private static void WakeObject(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && g.activeInHierarchy) Awake(mb);
			foreach (Transform t in g.transform.children.ToArray())
				if (t.go.activeFlag) WakeObject(t.go);
		}

		/// <summary>After an active flag or parent changed: wake what became active, stop the coroutines of what became inactive.</summary>
		internal static void HierarchyChanged(GameObject g, bool wasActive)
		{
			bool now = g.activeInHierarchy;
			if (now == wasActive) return;
			if (now) { if (!holdAwake) WakeObject(g); }
			else StopTree(g);
		}

		private static void StopTree(GameObject g)
		{
			foreach (Component c in g.components)
				if (c is MonoBehaviour mb) StopRoutines(mb);
			foreach (Transform t in g.transform.children) StopTree(t.go);
		}

		private static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in routines)
				if (ReferenceEquals(c.owner, mb)) c.done = true;
		}

		/// <summary>The parameterless method of that name, looked up from the type down to MonoBehaviour (private too).</summary>
		private static MethodInfo FindMagic(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (magicCache.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (found is not null) break;
			}
			magicCache[key] = found;
			return found;
		}

		/// <summary>Calls a magic method if the behaviour has one.</summary>
		private static void CallMagic(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMagic(mb.GetType(), name);
			if (m is not null) Call(mb, m, null);
		}

		/// <summary>A method of that name that takes no argument or the given one (private too, base classes too).</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MethodInfo other = null;
			for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					bool fits = ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));
					if (ps.Length == (value == null ? 0 : 1) && (ps.Length == 0 || fits)) return m;
					if (other is null && (ps.Length == 0 || fits)) other = m;
				}
			}
			return other;
		}

		/// <summary>Invokes a script method; an exception is logged (as Unity does) and a returned IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return; }
			if (result is IEnumerator routine) StartRoutine(mb, routine, null);
		}

		/// <summary>Prints an exception from a script as one error line.</summary>
		internal static void LogException(Exception e)
		{
			MethodBase where = null;
			foreach (StackFrame f in new StackTrace(e).GetFrames())
			{
				where = f.GetMethod();
				Type type = where?.DeclaringType;
				if (type is not null && type.Assembly != typeof(object).Assembly && !(type.Namespace ?? "").StartsWith("System")) break;
			}
			string at = where is null ? "" : " (at " + where.DeclaringType?.Name + "." + where.Name + ")";
			if (Environment.GetEnvironmentVariable("GAME_TRACE") == "1") at += "\n" + e.StackTrace;
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + at);
		}

		// ---- coroutines ----

		/// <summary>Starts a coroutine owned by the behaviour and runs it to its first yield.</summary>
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			if (routine is null) return null;
			Coroutine co = new Coroutine { owner = mb, methodName = methodName };
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		private static void Step(Coroutine co)
		{
			co.waitingOnRoutine = false;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine other)
				{
					if (other.done) continue;
					co.waitingOnRoutine = true;
					other.waiters.Add(co);
					return;
				}
				co.waitFor = y;
				co.yieldFrame = frameCount;
				if (y is WaitForSeconds w) co.wakeAt = clock + w.seconds;
				return;
			}
		}

		/// <summary>Ends a coroutine and resumes the ones that waited for it.</summary>
		private static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine w in co.waiters.ToArray())
				if (!w.done && w.waitingOnRoutine) Step(w);
			co.waiters.Clear();
		}

		private static void ResumeRoutines()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.waitingOnRoutine || co.yieldFrame >= frameCount) continue;
				bool ready;
				if (co.waitFor is WaitForSeconds) ready = clock + Epsilon >= co.wakeAt;
				else if (co.waitFor is WWW www) ready = www.WaitReply();
				else ready = true;
				if (ready) Step(co);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----

		internal static void QueueInvoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new PendingInvoke { target = mb, method = method, due = clock + delay, frame = frameCount });
		}

		private static void RunInvokes()
		{
			foreach (PendingInvoke p in invokes.ToArray())
			{
				if (p.frame >= frameCount || clock + Epsilon < p.due) continue;
				invokes.Remove(p);
				if (p.target.destroyed) continue;
				MethodInfo m = FindMagic(p.target.GetType(), p.method);
				if (m is null) Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
				else Call(p.target, m, null);
			}
		}

		// ---- destruction and scene loads ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			if (delay <= 0) destroyQueue.Add(obj);
			else delayedDestroys.Add(new KeyValuePair<Object, double>(obj, clock + delay));
		}

		/// <summary>Asks for a scene load at the end of the frame.</summary>
		internal static void LoadScene(string name) { pendingScene = name; }

		private static void EndOfFrame()
		{
			for (int i = 0; i < delayedDestroys.Count; i++)
			{
				if (clock + Epsilon < delayedDestroys[i].Value) continue;
				destroyQueue.Add(delayedDestroys[i].Key);
				delayedDestroys.RemoveAt(i--);
			}
			FlushDestroys();
			if (pendingScene is null) return;
			string scene = pendingScene;
			pendingScene = null;
			if (SceneInBuild != null && !SceneInBuild(scene))
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parentT is null && !g.keepOnLoad) DestroyNow(g);
			FlushDestroys();
			ActiveSceneName = scene;
			SceneLoader?.Invoke(scene);
		}

		private static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		private static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) DestroyObject(g);
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		private static void DestroyObject(GameObject g)
		{
			if (g.dying) return;
			g.dying = true;
			foreach (Transform t in g.transform.children.ToArray()) DestroyObject(t.go);
			foreach (Component c in g.components.ToArray()) if (c is not Transform) DestroyComponent(c);
			g.transform.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
			if (ReferenceEquals(mouseTarget, g)) mouseTarget = null;
			if (g.transform.parentT is not null && !g.transform.parentT.go.dying) g.transform.parentT.children.Remove(g.transform);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				StopRoutines(mb);
				if (mb.awoken) CallMagic(mb, "OnDestroy");
				StopRoutines(mb);
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		// ---- Instantiate ----

		/// <summary>Clones a GameObject tree (or a component's) with its components and their serialized
		/// field values; references inside the tree point at the copies. Returns the copy of the original.</summary>
		internal static Object Instantiate(Object original)
		{
			if (original is null) return null;
			GameObject src = original is Component oc ? oc.go : original as GameObject;
			if (src is null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, null, map, pairs);
			copy.objName = src.objName + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (copy.activeInHierarchy && !holdAwake) WakeObject(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.objName);
			g.tag = src.tag;
			g.activeFlag = src.activeFlag;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localScale = src.transform.localScale;
			g.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent is not null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = g.Attach(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform t in src.transform.children) CloneTree(t.go, g.transform, map, pairs);
			return g;
		}

		/// <summary>Copies fields as Unity serializes them: every field of the engine's own types, and public or
		/// [SerializeField] fields of the others; [NonSerialized] ones never.</summary>
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = from.GetType(); t is not null && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(flags))
				{
#pragma warning disable SYSLIB0050
					if (f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a && a.Rank == 1)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}
}
