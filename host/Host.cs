// The host (part 4): the start. Main, Boot and the typed commands (tap, call, swipe, drag, wait,
// look, quit). It does what the Unity player does: loads a scene (SceneBuilder), runs frames on the
// engine stand-in, and turns each command into pointer input or an NGUI-style button call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using GameHost;

/// <summary>
/// The host's public face: <c>dotnet run --project Game.csproj -- [Scene]</c>, then commands on
/// standard input. Tests call <see cref="Boot"/> and <see cref="Command"/>.
/// </summary>
public static class Host
{
	/// <summary>True while "look" runs: it asks for components and must not add blank ones.</summary>
	static bool looking;

	/// <summary>Starts at the scene named (Title when none) and reads commands until quit or the end of input.</summary>
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Boot(args.Length > 0 ? args[0] : "Title");
		bool echo = Console.IsInputRedirected;
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			if (!Command(line)) break;
		}
		return 0;
	}

	/// <summary>
	/// Resets the engine, registers the scene loader, loads the scene (Title when the name is not in
	/// the table) with the parts kept across scenes, and runs one frame.
	/// </summary>
	public static void Boot(string scene)
	{
		EngineLoop.Reset();
		EngineLoop.AutoAddFilter = t => !looking && SceneTable.IsStandIn(t);
		EngineLoop.SceneLoader = LoadRequested;
		EngineLoop.SceneInBuild = n => SceneTable.Resolve(n) != null;
		string name = SceneTable.Resolve(scene);
		if (name == null)
		{
			Console.WriteLine("no such scene: " + scene);
			name = scene = "Title";
		}
		// as if the player had passed the title: the sound and ad parts are there from the start
		new SceneBuilder(name).MakePersistent();
		Load(name, scene);
		Frame();
	}

	/// <summary>Builds a scene of the table; an old name the code asked by stays the loaded name.</summary>
	static void Load(string name, string asked)
	{
		try { new SceneBuilder(name, asked).Build(); }
		catch (Exception e) { Console.WriteLine("host: building " + name + " failed: " + e); }
	}

	/// <summary>The engine asks for a scene (end of frame): the table's scene of that name or old name.</summary>
	static void LoadRequested(string requested)
	{
		Load(SceneTable.Resolve(requested), requested);
	}

	/// <summary>One frame; an exception escaping the game code is printed and the host goes on.</summary>
	static void Frame()
	{
		try { EngineLoop.Frame(); }
		catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e)); }
	}

	/// <summary>
	/// Runs one typed command and the frame(s) after it. False on "quit". An unknown command,
	/// scene or name says so and nothing else happens.
	/// </summary>
	public static bool Command(string line)
	{
		if (line == null) return false;
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		try
		{
			w[0] = w[0].ToLowerInvariant();
			switch (w[0])
			{
				case "quit": return false;
				case "tap": if (Need(w, 2)) Tap(w[1]); break;
				case "call": if (Need(w, 2)) Call(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
				case "swipe": if (Need(w, 2)) Swipe(w[1]); break;
				case "drag": if (Need(w, 4)) Drag(w[1], w[2], w[3]); break;
				case "wait": if (Need(w, 2)) Wait(w[1]); break;
				case "look": Look(); Frame(); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		return true;
	}

	/// <summary>Says so when a command lacks its arguments.</summary>
	static bool Need(string[] w, int n)
	{
		if (w.Length >= n) return true;
		Console.WriteLine("usage: " + (w[0] == "tap" ? "tap NAME" : w[0] == "call" ? "call METHOD [ARG]" : w[0] == "swipe" ? "swipe left|right|up|down"
			: w[0] == "drag" ? "drag NAME DX DY" : "wait SECONDS"));
		return false;
	}

	//--------------------------------------------------------
	// tap, swipe, drag, wait
	//--------------------------------------------------------
	/// <summary>
	/// The pointer goes down on the object's screen point for one frame and is released the next.
	/// </summary>
	static void Tap(string name)
	{
		// a close-up of the same name is not the object on the scene that the player taps
		GameObject go = Find(name, g => !(SceneBuilder.Current?.Info(g) is Made m && m.upRoot)) ?? Find(name);
		if (go == null)
		{
			Console.WriteLine("no object named " + name);
			return;
		}
		Vector3 p = ScreenPoint(go);
		// hidden, or off the screen (inside a close-up that is not shown): no touch reaches it
		bool off = !go.activeInHierarchy || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height;
		if (off) Console.WriteLine("(" + name + " is not on screen)");
		else if (SceneBuilder.Current?.Info(go) is Made m && m.role == Role.UI && go.GetComponents<Collider>().Length == 0)
			Console.WriteLine("(" + name + " is a UI part: its button is pressed with call METHOD)");
		if (off)
		{
			Frame();
			return;
		}
		SetPointer(p, TouchPhase.Began);
		Frame();
		SetPointer(p, TouchPhase.Ended);
		Frame();
	}

	/// <summary>A touch from the screen centre: Began, Moved frames, Ended, about 200 px that way.</summary>
	static void Swipe(string dir)
	{
		Vector2 d;
		switch (dir.ToLowerInvariant())
		{
			case "left": d = new Vector2(-1, 0); break;
			case "right": d = new Vector2(1, 0); break;
			case "up": d = new Vector2(0, 1); break;
			case "down": d = new Vector2(0, -1); break;
			default: Console.WriteLine("unknown direction: " + dir + " (left, right, up, down)"); return;
		}
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Stroke(start, d.x * 200f, d.y * 200f);
	}

	/// <summary>A touch that starts on the object and moves by DX, DY in a few steps.</summary>
	static void Drag(string name, string dx, string dy)
	{
		// the stage object, as a tap takes it, before a close-up of the same name
		GameObject go = Find(name, g => !(SceneBuilder.Current?.Info(g) is Made m && m.upRoot)) ?? Find(name);
		if (go == null) { Console.WriteLine("no object named " + name); return; }
		if (!float.TryParse(dx, NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ||
			!float.TryParse(dy, NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		{
			Console.WriteLine("usage: drag NAME DX DY (numbers)");
			return;
		}
		if (!go.activeInHierarchy) Console.WriteLine("(" + name + " is not on screen)");
		Stroke(ScreenPoint(go), x, y);
	}

	/// <summary>Began at the start, five Moved frames, Ended at start + (dx, dy).</summary>
	static void Stroke(Vector3 start, float dx, float dy)
	{
		const int steps = 5;
		SetPointer(start, TouchPhase.Began);
		Frame();
		for (int i = 1; i <= steps; i++)
		{
			SetPointer(new Vector3(start.x + dx * i / steps, start.y + dy * i / steps, 0), TouchPhase.Moved);
			Frame();
		}
		SetPointer(new Vector3(start.x + dx, start.y + dy, 0), TouchPhase.Ended);
		Frame();
	}

	/// <summary>Runs frames until the simulated clock has moved on that many seconds.</summary>
	static void Wait(string seconds)
	{
		if (!double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out double s) || s < 0)
		{
			Console.WriteLine("usage: wait SECONDS");
			return;
		}
		int frames = Math.Max(1, (int)Math.Ceiling(s / EngineLoop.FrameStep - 1e-6));
		for (int i = 0; i < frames; i++) Frame();
	}

	/// <summary>The pointer for the next frame.</summary>
	static void SetPointer(Vector3 p, TouchPhase phase) { EngineLoop.SetPointer(p, phase); }

	/// <summary>Where an object is on screen (the camera maps world to screen one to one).</summary>
	static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 w = go.transform.position;
		Camera cam = Camera.main;
		Vector3 s = cam != null ? cam.WorldToScreenPoint(w) : w;
		return new Vector3(s.x, s.y, 0);
	}

	/// <summary>The object of that name (and kind): one active in the hierarchy first, else any.</summary>
	static GameObject Find(string name, Func<GameObject, bool> kind = null)
	{
		GameObject any = null;
		foreach (GameObject g in EngineLoop.Objects)
		{
			if (g.name != name || (kind != null && !kind(g))) continue;
			if (g.activeInHierarchy) return g;
			if (any == null) any = g;
		}
		return any;
	}

	//--------------------------------------------------------
	// call
	//--------------------------------------------------------
	/// <summary>Components searched first for a method (the button targets of the scenes).</summary>
	static readonly string[] callOrder = { "BtnManager", "TitleManager", "SelectManager", "ResultManager", "GameManager" };

	/// <summary>
	/// What an NGUI button's onClick (or its SendMessage) does: calls METHOD on the scene's component
	/// that has it (only components on active objects), a public method before a private one (a
	/// SendMessage target); "Class.METHOD" picks the component's class. ARG is an int, a word, or the
	/// name of an object on screen for a GameObject parameter. A method that returns a coroutine is
	/// started on its component.
	/// </summary>
	static void Call(string method, string arg)
	{
		// a method that buttons name runs only while one of them can be pressed (with or without its class)
		string name = method.Substring(method.LastIndexOf('.') + 1);
		List<GameObject> buttons = Buttons(name);
		GameObject pressed = buttons.FirstOrDefault(Pressable);
		if (buttons.Count > 0 && pressed == null)
		{
			Console.WriteLine("refused: no " + method + " button is on screen");
			return;
		}
		// a press runs every method its button names, in the data's order (the typed one with ARG)
		IEnumerable<string> methods = pressed == null ? new[] { method }
			: SceneBuilder.Current.buttons.Where(x => x.go == pressed).Select(x => x.method == name ? method : x.method);
		bool ran = false;
		foreach (string m in methods.ToList())
		{
			if (!Invoke(m, m == method ? arg : null, buttons.Count > 0)) break;
			ran = true;
		}
		if (ran) Frame();
	}

	/// <summary>Calls the method on the component that has it (a button's target wherever it sits);
	/// false (and says why) when none can take it.</summary>
	static bool Invoke(string method, string arg, bool button)
	{
		List<(Component comp, MethodInfo m)> found = new List<(Component, MethodInfo)>();
		MethodInfo otherArity = null;
		int dot = method.LastIndexOf('.');
		string cls = dot > 0 ? method.Substring(0, dot) : null;
		method = method.Substring(dot + 1);
		foreach (GameObject g in EngineLoop.Objects.ToArray())
		{
			// a button's onClick reaches its target component wherever that sits
			if (!g.activeInHierarchy && !button) continue;
			foreach (Component c in g.GetComponents<Component>())
			{
				if (!(c is MonoBehaviour) || !SceneTable.IsProject(c.GetType()) || (cls != null && c.GetType().Name != cls)) continue;
				// the project's own methods (not the engine's or a library base's)
				MethodInfo[] named = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == method && SceneTable.IsProject(x.DeclaringType) && !x.IsGenericMethodDefinition
						&& x.GetParameters().All(p => !p.ParameterType.IsByRef)).ToArray();
				MethodInfo m = named.Where(x => Arity(x, arg != null)).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) found.Add((c, m));
				else if (named.Length > 0) otherArity = named[0];
			}
		}
		if (found.Count == 0)
		{
			if (otherArity != null)
			{
				ParameterInfo[] wanted = otherArity.GetParameters();
				Console.WriteLine(method + " takes " + (wanted.Length == 0 ? "no argument" : string.Join(", ", wanted.Select(p => p.ParameterType.Name + " " + p.Name))));
			}
			else
				Console.WriteLine("no component on screen has " + method);
			return false;
		}
		var (target, mi) = found.OrderBy(f => f.m.IsPublic ? 0 : 1).ThenBy(f => Rank(f.comp)).First();

		ParameterInfo[] ps = mi.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			if (i == 0 && arg != null)
			{
				if (!Argument(ps[0].ParameterType, arg, out args[0])) return false;
			}
			else if (ps[i].IsDefined(typeof(ParamArrayAttribute), false)) args[i] = Array.CreateInstance(ps[i].ParameterType.GetElementType(), 0);
			else args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
		}
		try
		{
			object r = mi.Invoke(target, args);
			if (r is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
		}
		catch (TargetInvocationException e)
		{
			Exception inner = e.InnerException ?? e;
			Console.WriteLine("error in " + target.GetType().Name + "." + method + ": " + inner.GetType().Name + ": " + inner.Message);
		}
		return true;
	}

	/// <summary>The scene's button objects whose onClick calls the method.</summary>
	static List<GameObject> Buttons(string method)
	{
		SceneBuilder b = SceneBuilder.Current;
		return b == null ? new List<GameObject>() : b.buttons.Where(x => x.method == method && x.go).Select(x => x.go).ToList();
	}

	/// <summary>
	/// True when a player could press the object: active, every collider on it enabled, and the
	/// fade not covering the screen.
	/// </summary>
	static bool Pressable(GameObject go)
	{
		if (!go.activeInHierarchy || go.GetComponents<Collider>().Any(c => !c.enabled) || go.GetComponents<Collider2D>().Any(c => !c.enabled)) return false;
		return !EngineLoop.Objects.Any(g => g.activeInHierarchy && SceneBuilder.ProjectComponent(g, typeof(UI_Fade)) != null
			&& g.GetComponents<Collider2D>().Any(c => c.enabled));
	}

	/// <summary>True when the method can be called with no argument, or with one (a params array may stay empty).</summary>
	static bool Arity(MethodInfo m, bool withArg)
	{
		ParameterInfo[] ps = m.GetParameters();
		int required = ps.Count(p => !p.HasDefaultValue && !p.IsOptional && !p.IsDefined(typeof(ParamArrayAttribute), false));
		return withArg ? ps.Length >= 1 && required <= 1 : required == 0;
	}

	/// <summary>Search order of components for "call".</summary>
	static int Rank(Component c)
	{
		for (int i = 0; i < callOrder.Length; i++)
			for (Type t = c.GetType(); t != null; t = t.BaseType)
				if (t.Name == callOrder[i]) return i;
		return callOrder.Length;
	}

	/// <summary>The typed argument for a parameter; false (and says why) when it does not fit.</summary>
	static bool Argument(Type t, string arg, out object value)
	{
		value = null;
		if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
		{
			GameObject go = Find(arg);
			if (go == null) { Console.WriteLine("no object named " + arg); return false; }
			if (!Pressable(go)) { Console.WriteLine("refused: " + arg + " is not on screen"); return false; }
			if (t == typeof(GameObject)) { value = go; return true; }
			value = t == typeof(Transform) ? go.transform : go.GetComponents<Component>().FirstOrDefault(x => t.IsInstanceOfType(x));
			if (value == null) { Console.WriteLine(arg + " has no " + t.Name); return false; }
			return true;
		}
		try
		{
			if (t == typeof(string)) value = arg;
			else if (t == typeof(string[])) value = arg.Split(' ');
			else if (t.IsEnum) value = Enum.Parse(t, arg, true);
			else if (t == typeof(bool)) value = bool.Parse(arg);
			else value = Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
			return true;
		}
		catch (Exception)
		{
			Console.WriteLine("argument " + arg + " is not a " + t.Name);
			return false;
		}
	}

	//--------------------------------------------------------
	// look
	//--------------------------------------------------------
	/// <summary>
	/// Prints what is on screen: the scene, the dialogue line, the location, the items held, the
	/// close-up shown, the sounds playing, what covers the screen, the stage objects on screen, the
	/// active buttons and panels, the labels and sprite names of active widgets, faded sprites,
	/// the particle effects the code made, and where the bars are.
	/// </summary>
	static void Look()
	{
		looking = true;
		try
		{
			SceneBuilder b = SceneBuilder.Current;
			List<GameObject> live = EngineLoop.Objects.Where(g => g.activeInHierarchy).ToList();
			GameManager gm = live.Select(g => SceneBuilder.ProjectComponent(g, typeof(GameManager)) as GameManager).FirstOrDefault(x => x != null);
			string screen = gm != null && gm.screen != null && b != null && SceneTable.IsStage(b.scene) ? " (screen " + gm.screen.now_staget + ")" : "";
			Console.WriteLine("scene: " + EngineLoop.ActiveSceneName + screen + "  time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");

			if (gm != null && gm.serifu != null && gm.serifu.text_frame && gm.serifu.text_frame.activeInHierarchy && gm.serifu.text_label)
				Console.WriteLine("text: " + Label(gm.serifu.text_label));
			GameObject location = gm?.ui?.tool.top.location;
			if (location && location.activeInHierarchy) Console.WriteLine("location: " + Label(location));
			if (gm != null && gm.item != null && gm.item.item_obj != null)
			{
				List<string> items = gm.item.item_obj.Where(o => o && o.activeInHierarchy).Select(o => Sprite(o) ?? o.name).ToList();
				Console.WriteLine("items: " + (items.Count > 0 ? string.Join(", ", items) : "-"));
			}
			if (gm != null && gm.up_screen != null && gm.up_screen.state > 0) Console.WriteLine("close-up: " + gm.up_screen.now_up);
			List<AudioSource> playing = live.SelectMany(g => g.GetComponents<AudioSource>()).Where(s => s.isPlaying && s.clip != null).ToList();
			if (playing.Count > 0)
			{
				Console.WriteLine("playing: " + string.Join(", ", playing.Select(s => s.clip.name)));
				Console.WriteLine("volume: " + string.Join(", ", playing.Select(s => s.clip.name + " " + (s.volume == 0 ? "muted" : s.volume.ToString("0.00", CultureInfo.InvariantCulture)))));
			}
			// the sprites that a SpriteController shows (dials, readouts, documents), in the scene's order
			List<string> shown = live.Where(g => SceneBuilder.ProjectComponent(g, typeof(SpriteController)) != null)
				.Select(g => g.GetComponents<SpriteRenderer>().FirstOrDefault()).Where(r => r != null && r.sprite != null)
				.Select(r => r.sprite.name).ToList();
			if (shown.Count > 0) Console.WriteLine("sprites: " + string.Join(", ", shown));

			List<string> covers = new List<string>(), objects = new List<string>(), buttons = new List<string>(), panels = new List<string>(), widgets = new List<string>();
			float w = Screen.width, h = Screen.height;
			foreach (GameObject g in live)
			{
				Made m = b?.Info(g);
				if (m != null)
				{
					Collider2D c2 = g.GetComponents<Collider2D>().FirstOrDefault();
					Vector3 p = g.transform.position;
					bool onScreen = p.x >= 0 && p.x <= w && p.y >= 0 && p.y <= h;
					if (c2 != null && c2.enabled && Covers(c2)) covers.Add(g.name);
					else if (m.role == Role.Stage && onScreen && g.GetComponents<Collider>().Any(c => c.enabled)) objects.Add(g.name);
					else if (m.role == Role.UI && g.GetComponents<Camera>().Length == 0 && g.name != "UpScreen" && g.name != "Manager"
						&& !g.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == g.name))
						(g.name.IndexOf("btn", StringComparison.OrdinalIgnoreCase) >= 0 ? buttons : panels).Add(g.name);
				}
				string text = g.GetComponents<UILabel>().Select(l => l.text).FirstOrDefault(s => !string.IsNullOrEmpty(s));
				if (text != null) widgets.Add(g.name + " \"" + text.Replace("\n", "\\n") + "\"");
				string sprite = Sprite(g);
				if (sprite != null) widgets.Add(g.name + " [" + sprite + "]");
				SpriteRenderer sr = g.GetComponents<SpriteRenderer>().FirstOrDefault();
				if (sr != null && sr.color.a < 1f) widgets.Add(g.name + " alpha " + sr.color.a.ToString("0.00", CultureInfo.InvariantCulture));
				if (m == null && g.GetComponents<ParticleSystem>().Length > 0) widgets.Add(g.name + " (particles)");
			}
			if (covers.Count > 0) Console.WriteLine("covered by: " + string.Join(", ", covers));
			Console.WriteLine("objects: " + List(objects));
			Console.WriteLine("buttons: " + List(buttons));
			Console.WriteLine("panels: " + List(panels));
			Console.WriteLine("widgets: " + List(widgets));
			if (b != null && b.buttons.Count > 0)
			{
				// the methods that can be pressed now, each with its buttons
				List<string> press = b.buttons.Where(x => x.go && Pressable(x.go)).GroupBy(x => x.method)
					.Select(x => x.Key + " (" + string.Join(", ", x.Select(y => y.go.name)) + ")").ToList();
				Console.WriteLine("press: " + List(press));
			}
			// the bars: the anchors UI_Toolbar.Init_Height sets, where the bar managers put the bars and ad views
			List<string> bars = new List<string>();
			foreach (GameObject o in gm?.ui?.tool != null ? new[] { gm.ui.tool.top.obj, gm.ui.tool.bottom.obj } : new GameObject[0])
			{
				UI2DSprite s = o ? o.GetComponents<UI2DSprite>().FirstOrDefault() : null;
				if (s != null) bars.Add(o.name + " anchors " + s.topAnchor.absolute + "/" + s.bottomAnchor.absolute);
			}
			foreach (GameObject g in live.Where(g => barNames.Contains(g.name)))
			{
				UIAnchor a = g.GetComponents<UIAnchor>().FirstOrDefault();
				bars.Add(g.name + (a != null ? " offset " + a.pixelOffset.y.ToString(CultureInfo.InvariantCulture) : " " + g.transform.position));
			}
			if (bars.Count > 0) Console.WriteLine("bars: " + string.Join(", ", bars));
		}
		finally { looking = false; }
	}

	/// <summary>The bars and ad views the bar managers place (StageSelect's and the stages').</summary>
	static readonly string[] barNames = { "BottomBar", "AdViewTop", "AdViewBottom", "FooterBannerBase", "HeaderBannerBase", "TopToolbar", "BottomToolbarAnchor", "BottomCursorbarAnchor" };

	/// <summary>The names, or "-".</summary>
	static string List(List<string> names) { return names.Count > 0 ? string.Join(", ", names) : "-"; }

	/// <summary>The text of the object's label ("" when none).</summary>
	static string Label(GameObject go)
	{
		UILabel l = go.GetComponents<UILabel>().FirstOrDefault();
		return l != null ? l.text : "";
	}

	/// <summary>The sprite name of the object's UISprite (null when none or empty).</summary>
	static string Sprite(GameObject go)
	{
		UISprite s = go.GetComponents<UISprite>().FirstOrDefault();
		return s != null && !string.IsNullOrEmpty(s.spriteName) ? s.spriteName : null;
	}

	/// <summary>True for a 2D collider that covers the screen (the blockers and the fade).</summary>
	static bool Covers(Collider2D c)
	{
		object size = c.GetType().GetProperty("size")?.GetValue(c) ?? c.GetType().GetField("size")?.GetValue(c);
		if (size is Vector3 v3) return v3.x >= Screen.width && v3.y >= Screen.height;
		if (size is Vector2 v2) return v2.x >= Screen.width && v2.y >= Screen.height;
		return false;
	}
}
