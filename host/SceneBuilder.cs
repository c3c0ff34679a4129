// The host (part 2): the scene builder. Does what a Unity scene file does: makes the scene's root
// objects and their components, fills the serialized fields with blank placeholders (reflection),
// applies the scene's values from data/scenes, lays the placeholders out on the screen and then
// wakes everything, the stage's manager last. It writes no game logic.
//
// Names of the objects it makes:
// - a GameObject or library-component field: the field's name with each word capitalised
//   ("st05_key" → "St05_Key"); a struct member gets the struct field's name in front ("Top_Obj");
//   when two fields give one name, the UI one (or both) gets its owner's object name in front
//   ("UI_Menu_Obj"), a stage field keeps the plain name; an object the values or the table made
//   with that name is taken instead;
// - a project-class field: the object named after the field carrying that class, else the scene's
//   instance, else a new object named after the class ("UIManager", "UI_Menu", "ZombieBattle"), or
//   after the field for a stage manager's fields and for SpriteController, Swipe and Scrub;
// - array elements named by the values; a number instead of an array gives "<Field>_<i>".
// Places: stage objects (fields of the stage manager, the commons, the battle and the puzzles, the
// objects the values name) get tag "Touch" and a collider; every object gets its own cell of a
// 4-pixel grid from (60, 1100); close-ups sit at x = 10000 until shown at (0, 0), their insides a
// few pixels off; the blockers and the fade cover the screen in front, the swipe area at the back;
// an object whose local position the values give ("positions") keeps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
	/// <summary>What a host-made object is for; decides its tag, collider and place.</summary>
	public enum Role
	{
		/// <summary>A part the code drives through "call" (NGUI widgets, panels, managers).</summary>
		UI,
		/// <summary>A stage object tapped through the physics: tag "Touch", a collider.</summary>
		Stage,
	}

	/// <summary>What the builder knows about an object it made.</summary>
	public sealed class Made
	{
		/// <summary>The object.</summary>
		public GameObject go;
		/// <summary>Its role.</summary>
		public Role role;
		/// <summary>Made from a field (its name may be qualified by its owner on a clash).</summary>
		public bool fromField;
		/// <summary>The owner's object name and the field's capitalised name, for a qualified name.</summary>
		public string ownerName, baseName;
		/// <summary>The object should be active when the scene wakes.</summary>
		public bool wantActive = true;
		/// <summary>Placed by hand (camera, covers, close-ups): the grid leaves it alone.</summary>
		public bool placed;
		/// <summary>Its local position comes from the values ("positions"): the grid leaves its place alone.</summary>
		public bool positioned;
		/// <summary>A close-up (child of "UpScreen") or inside one.</summary>
		public bool closeUp;
		/// <summary>A close-up itself (a direct child of "UpScreen").</summary>
		public bool upRoot;
	}

	/// <summary>
	/// Builds one scene. One builder lives as long as its scene.
	/// </summary>
	public sealed class SceneBuilder
	{
		/// <summary>Grid of placeholder positions: cell size in pixels, first column, first row, columns.</summary>
		const float Cell = 4f, GridX = 60f, GridY = 1100f;
		const int Columns = 140;

		/// <summary>The scene's buttons: each button object and the method its onClick calls.</summary>
		public readonly List<(GameObject go, string method)> buttons = new List<(GameObject, string)>();

		/// <summary>The scene's table name.</summary>
		public readonly string scene;
		/// <summary>Everything this builder made, in order.</summary>
		public readonly List<Made> made = new List<Made>();
		readonly Dictionary<GameObject, Made> info = new Dictionary<GameObject, Made>();
		/// <summary>Field placeholders by their capitalised field name (for clashes).</summary>
		readonly Dictionary<string, List<Made>> byBase = new Dictionary<string, List<Made>>();
		readonly HashSet<object> filled = new HashSet<object>(ReferenceEqualityComparer.Instance);
		int gridIndex;
		int closeUpIndex;

		/// <summary>Role of the objects the values name on their own ("objects"): stage objects in a stage scene.</summary>
		public Role DataRole { get { return SceneTable.IsStage(scene) ? Role.Stage : Role.UI; } }

		/// <summary>The name the scene is loaded by (Application.loadedLevelName): an old name the code
		/// asked by ("st05", "Sys.Title"), else the table name.</summary>
		public readonly string loaded;

		/// <summary>A builder for that scene (a table name), asked for by that name.</summary>
		public SceneBuilder(string scene, string asked = null)
		{
			this.scene = scene;
			loaded = asked == null || string.Equals(asked, scene, StringComparison.OrdinalIgnoreCase) ? scene : asked;
		}

		/// <summary>The builder of the scene that is loaded now (null before the first).</summary>
		public static SceneBuilder Current { get; private set; }

		//--------------------------------------------------------
		// building
		//--------------------------------------------------------
		/// <summary>
		/// Builds the scene: roots, fields, values, side parts, layout, then wakes it.
		/// </summary>
		public void Build()
		{
			Current = this;
			EngineLoop.ActiveSceneName = loaded;
			SceneValues values = SceneValues.Load(scene);

			if (scene == "Title") MakePersistent();

			Fixed("Main Camera");
			List<Component> roots = new List<Component>();
			foreach (RootPart part in SceneTable.Roots(scene))
			{
				Type t = SceneTable.ProjectType(part.type);
				if (t == null) { Console.WriteLine("host: no class " + part.type + " for " + scene); continue; }
				GameObject go = NewObject(part.obj, null, Role.UI, false);
				roots.Add(go.AddComponent(t));
			}
			bool managed = roots.Any(c => c is GameManager);
			if (managed)
			{
				// the close-ups: an active root whose children are the scene's close-ups, off screen
				GameObject up = NewObject("UpScreen", null, Role.UI, false);
				Made upInfo = info[up];
				upInfo.placed = true;
				foreach (string name in values.Upscreen)
				{
					if (up.transform.Find(name) != null) continue;
					GameObject child = NewObject(name, up.transform, Role.Stage, false);
					Made m = info[child];
					m.closeUp = true;
					m.upRoot = true;
					m.placed = true;
					child.transform.position = new Vector3(10000f, 100f * closeUpIndex++, -10f);
				}
			}

			values.PreCreate(this);
			foreach (Component c in roots) Fill(c);

			foreach (SidePart side in SceneTable.Sides)
				if (side.scenes.Contains(scene) || (SceneTable.IsStage(scene) && (side.scenes.Contains("Stage") || (side.scenes.Contains("stNN") && loaded != scene))))
					PlaceSide(side);

			values.Apply(this);
			DropUnbound();
			Layout();
			Wake();
		}

		/// <summary>
		/// Makes the parts kept across scenes (sound, ads) when no instance of them exists yet, with
		/// their values from Title's scene values (where they are made).
		/// </summary>
		public void MakePersistent()
		{
			List<string> types = new List<string>();
			foreach (RootPart part in SceneTable.Persistent)
			{
				Type t = SceneTable.ProjectType(part.type);
				if (t == null) continue;
				// the ad manager counts as there when any AdManager is (the stand-in base of GameAd)
				Type kind = t.BaseType != null && SceneTable.IsStandIn(t.BaseType) && t.BaseType != typeof(MonoBehaviour) ? t.BaseType : t;
				if (EngineLoop.Objects.Any(g => g.activeInHierarchy && ProjectComponent(g, kind) != null)) continue;
				GameObject go = new GameObject(part.obj);
				go.SetActive(false);
				EngineLoop.MarkPlaceholder(go);
				Component c = go.AddComponent(t);
				Fill(c);
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.SetActive(true);
				types.Add(part.type);
			}
			if (types.Count > 0) SceneValues.Load("Title").ApplyComponents(this, types);
		}

		/// <summary>
		/// Destroys the placeholders made for fields that the values bound to other objects: no field
		/// holds them any more, so the scene would not have them.
		/// </summary>
		void DropUnbound()
		{
			HashSet<GameObject> held = new HashSet<GameObject>();
			foreach (GameObject g in EngineLoop.Objects)
				foreach (Component c in g.GetComponents<Component>())
					if (SceneTable.IsProject(c.GetType()))
						foreach (FieldInfo f in SerializedFields(c.GetType())) Hold(f.GetValue(c), held);
			foreach (Made m in made.ToArray())
			{
				if (!m.fromField || !m.go || m.go.transform.parent != null || m.go.transform.childCount > 0 || held.Contains(m.go)) continue;
				made.Remove(m);
				info.Remove(m.go);
				UnityEngine.Object.Destroy(m.go);
			}
		}

		/// <summary>Adds the objects a field value holds (through arrays, lists and [Serializable] data).</summary>
		static void Hold(object v, HashSet<GameObject> held)
		{
			if (v is GameObject g) held.Add(g);
			else if (v is Component c) { if (c) held.Add(c.gameObject); }
			else if (v is IEnumerable list && !(v is string)) { foreach (object o in list) Hold(o, held); }
			else if (v != null && IsSerializableData(v.GetType()))
				foreach (FieldInfo f in DataFields(v.GetType())) Hold(f.GetValue(v), held);
		}

		/// <summary>Makes a fixed object (camera) with its tag and component.</summary>
		GameObject Fixed(string name)
		{
			var (tag, component) = SceneTable.Fixed[name];
			GameObject existing = Named(name);
			if (existing != null) return existing;
			GameObject go = NewObject(name, null, Role.UI, false);
			go.tag = tag;
			go.AddComponent(component);
			info[go].placed = true;
			go.transform.position = new Vector3(0, 0, -1000f);
			return go;
		}

		/// <summary>Places a side component on its object, after the objects its code finds.</summary>
		void PlaceSide(SidePart side)
		{
			Type t = SceneTable.AnyType(side.type);
			if (t == null) return;
			if (side.needsAsset.Length > 0 && !AssetLoads(side.needsAsset)) return;
			foreach (string find in side.finds)
			{
				if (SceneTable.Fixed.ContainsKey(find)) Fixed(find);
				else if (Named(find) == null) NewObject(find, null, Role.UI, false);
			}
			GameObject go = FindOrCreatePath(side.obj, Role.UI);
			if (ProjectComponent(go, t) != null) return;
			Component c = go.AddComponent(t);
			Fill(c);
		}

		/// <summary>True when Resources loads the asset of that name.</summary>
		static bool AssetLoads(string path)
		{
			try { return Resources.Load(path) != null; }
			catch (Exception) { return false; }
		}

		/// <summary>
		/// A new object made by the host: marked as a placeholder (blank stand-in components on ask),
		/// kept inactive while the scene is built (roots) and remembered with its role.
		/// </summary>
		public GameObject NewObject(string name, Transform parent, Role role, bool fromField)
		{
			GameObject go = new GameObject(name);
			if (parent == null) go.SetActive(false);
			else go.transform.parent = parent;
			EngineLoop.MarkPlaceholder(go);
			Made m = new Made { go = go, role = role, fromField = fromField };
			made.Add(m);
			info[go] = m;
			return go;
		}

		/// <summary>What the builder knows of an object (null for one it did not make).</summary>
		public Made Info(GameObject go) { return go != null && info.TryGetValue(go, out Made m) ? m : null; }

		/// <summary>An object of the scene by name (one this builder made and did not make from a field,
		/// or else any live object; never a close-up, which has its own list), null when none.</summary>
		public GameObject Named(string name)
		{
			foreach (Made m in made)
				if (m.go && !m.fromField && !m.upRoot && m.go.name == name) return m.go;
			foreach (Made m in made)
				if (m.go && !m.upRoot && m.go.name == name) return m.go;
			return null;
		}

		/// <summary>The close-up of that name (a child of "UpScreen"), null when none.</summary>
		public GameObject CloseUp(string name)
		{
			foreach (Made m in made)
				if (m.go && m.upRoot && m.go.name == name) return m.go;
			return null;
		}

		/// <summary>The object of that name, or a new root placeholder of that role.</summary>
		public GameObject FindOrCreate(string name, Role role)
		{
			GameObject go = Named(name);
			return go != null ? go : NewObject(name, null, role, false);
		}

		/// <summary>
		/// The object at a path "A/B/C": A by name (made when missing), then each child by name; a
		/// missing child is an unparented object of that name moved under it, or a new one.
		/// </summary>
		public GameObject FindOrCreatePath(string path, Role role)
		{
			string[] parts = path.Split('/');
			GameObject cur = FindOrCreate(parts[0], role);
			for (int i = 1; i < parts.Length; i++) cur = Child(cur, parts[i]);
			return cur;
		}

		/// <summary>The child of that name: an existing one, a root object of that name moved under the
		/// parent, or a new placeholder with the parent's role.</summary>
		public GameObject Child(GameObject parent, string name)
		{
			Transform t = parent.transform.Find(name);
			if (t != null) return t.gameObject;
			Made pm = Info(parent);
			foreach (Made m in made)
			{
				if (!m.go || m.go.name != name || m.go.transform.parent != null || m.go == parent) continue;
				bool ancestor = false;
				for (Transform a = parent.transform; a != null; a = a.parent) if (a == m.go.transform) ancestor = true;
				if (ancestor || m.placed) continue;
				// moved under the (still inactive) scene first, then switched on, so nothing wakes early
				m.go.transform.parent = parent.transform;
				m.go.SetActive(true);
				if (pm != null && pm.closeUp) m.closeUp = true;
				return m.go;
			}
			GameObject go = NewObject(name, parent.transform, pm != null ? pm.role : Role.UI, false);
			if (pm != null && pm.closeUp) info[go].closeUp = true;
			return go;
		}

		/// <summary>The component of a project type on the object (never added).</summary>
		public static Component ProjectComponent(GameObject go, Type t)
		{
			foreach (Component c in go.GetComponents<Component>())
				if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		//--------------------------------------------------------
		// the reflection filler
		//--------------------------------------------------------
		/// <summary>
		/// Fills a component's serialized fields the way a scene would: blank placeholders for objects and
		/// library components, the scene's instance (or a new object) for project classes, empty arrays,
		/// lists and strings, and the members of [Serializable] structs.
		/// </summary>
		public void Fill(Component comp)
		{
			if (comp == null || !filled.Add(comp)) return;
			foreach (FieldInfo f in SerializedFields(comp.GetType()))
			{
				object value = FillValue(comp, f.DeclaringType, f.Name, Cap(f.Name), f.FieldType, f.GetValue(comp));
				f.SetValue(comp, value);
			}
		}

		/// <summary>The serialized fields of a project class (its own and its project bases'): public or
		/// [SerializeField], not static, readonly, [NonSerialized] or delegates.</summary>
		public static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (Type type = t; type != null && SceneTable.IsProject(type); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("<")) continue;
					if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					yield return f;
				}
			}
		}

		/// <summary>The blank value a scene gives a field of that type (keeping a value already there).</summary>
		object FillValue(Component owner, Type ownerType, string field, string name, Type ft, object current)
		{
			if (ft == typeof(GameObject))
				return current is GameObject g && g ? g : FieldPlaceholder(name, owner, ownerType);
			if (typeof(Component).IsAssignableFrom(ft))
			{
				if (current is Component c && c) return c;
				if (ft == typeof(Transform)) return FieldPlaceholder(name, owner, ownerType).transform;
				if (SceneTable.IsProject(ft)) return ProjectField(ft, field, owner, ownerType);
				if (ft.IsAbstract) return null;
				GameObject go = FieldPlaceholder(name, owner, ownerType);
				return go.GetComponents<Component>().FirstOrDefault(x => ft.IsInstanceOfType(x)) ?? go.AddComponent(ft);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(ft))
				return current ?? (SceneTable.IsProject(ft) ? LoadAsset(ft.Name, ft) : null);
			if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) return current;
			if (ft == typeof(string)) return current ?? "";
			if (ft.IsArray) return current ?? Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return current ?? Activator.CreateInstance(ft);
			if (IsSerializableData(ft))
			{
				object inner = current ?? Activator.CreateInstance(ft, true);
				if (!filled.Add(inner) && !ft.IsValueType) return inner;
				foreach (FieldInfo f in DataFields(ft))
				{
					object v = FillValue(owner, ownerType, f.Name, name + "_" + Cap(f.Name), f.FieldType, f.GetValue(inner));
					f.SetValue(inner, v);
				}
				return inner;
			}
			return current;
		}

		/// <summary>A [Serializable] class or struct of data (not the engine's own value types).</summary>
		public static bool IsSerializableData(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return false;
			if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return false;
			if (SceneTable.IsStandIn(t)) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		/// <summary>The serialized fields of a [Serializable] class or struct.</summary>
		public static IEnumerable<FieldInfo> DataFields(Type t)
		{
			for (Type type = t; type != null && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.Name.Contains("<")) continue;
					if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					yield return f;
				}
		}

		/// <summary>
		/// A project-class field: an object named after the field carrying the class, else the scene's
		/// instance of it (not for the classes that sit on many objects), else a new object carrying it
		/// (named after the field for a stage manager's fields and those classes, else after the class).
		/// </summary>
		Component ProjectField(Type ft, string field, Component owner, Type ownerType)
		{
			string name = Cap(field);
			foreach (Made m in made)
				if (m.go && m.go.name == name && ProjectComponent(m.go, ft) is Component named) return named;
			bool perObject = SceneTable.PerObject.Contains(ft.Name);
			if (!perObject)
				foreach (GameObject g in EngineLoop.Objects)
					if (ProjectComponent(g, ft) is Component shared) return shared;
			// a manager-like class sits on an object named after it (a UI part, not tapped)
			GameObject go = perObject || (ownerType != null && ownerType.Name.StartsWith("ManagerSt"))
				? FieldPlaceholder(name, owner, ownerType)
				: NewObject(ft.Name, null, Role.UI, false);
			Component c = go.AddComponent(ft);
			Fill(c);
			return c;
		}

		/// <summary>
		/// A new placeholder for a field, named after it. A name that some object made by data or the
		/// table already has takes that object (a close-up of that name stays the close-up). When two fields give one name, the UI one (or both) is
		/// qualified by its owner's object name ("UI_Menu_Obj"); a stage field keeps the plain name.
		/// </summary>
		GameObject FieldPlaceholder(string name, Component owner, Type ownerType)
		{
			foreach (Made m in made)
				if (m.go && !m.fromField && !m.upRoot && m.go.name == name) return m.go;

			Role role = SceneTable.IsStageOwner(ownerType, scene) ? Role.Stage : Role.UI;
			string ownerName = owner != null ? owner.gameObject.name : "";
			string finalName = name;
			if (byBase.TryGetValue(name, out List<Made> same) && same.Count > 0)
			{
				foreach (Made other in same)
				{
					if (other.go.name == other.baseName && !(other.role == Role.Stage && role == Role.UI))
						other.go.name = Unique(other.ownerName + "_" + other.baseName, other.go);
				}
				bool stageKeeps = same.Any(o => o.role == Role.Stage && o.go.name == o.baseName);
				if (role == Role.UI || stageKeeps) finalName = Unique(ownerName + "_" + name, null);
			}
			GameObject go = NewObject(finalName, null, role, true);
			Made made1 = info[go];
			made1.ownerName = ownerName;
			made1.baseName = name;
			if (!byBase.ContainsKey(name)) byBase[name] = new List<Made>();
			byBase[name].Add(made1);
			return go;
		}

		/// <summary>The name, or the name with a number when another made object has it.</summary>
		string Unique(string name, GameObject self)
		{
			string n = name;
			for (int i = 2; made.Any(m => m.go && m.go != self && m.go.name == n); i++) n = name + "_" + i;
			return n;
		}

		/// <summary>"st05_key" → "St05_Key": each word (split at "_") with a capital first letter.</summary>
		public static string Cap(string field)
		{
			string[] words = field.Split('_');
			for (int i = 0; i < words.Length; i++)
				if (words[i].Length > 0) words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
			return string.Join("_", words);
		}

		/// <summary>Loads an asset of that type by name through Resources (also under "Resources/").</summary>
		public static object LoadAsset(string path, Type t)
		{
			MethodInfo load = typeof(Resources).GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == "Load" && m.IsGenericMethodDefinition && m.GetParameters().Length == 1);
			if (load == null) return null;
			MethodInfo typed = load.MakeGenericMethod(t);
			foreach (string p in new[] { path, "Resources/" + path })
			{
				try
				{
					object o = typed.Invoke(null, new object[] { p });
					if (o is UnityEngine.Object uo && uo) return o;
				}
				catch (Exception) { }
			}
			return null;
		}

		//--------------------------------------------------------
		// layout and waking
		//--------------------------------------------------------
		/// <summary>
		/// Puts every placeholder on its own grid cell on screen (close-ups' insides near the place
		/// where a close-up is shown), gives stage objects tag "Touch" and a collider, sizes the
		/// screen-covering layers to the screen in front, the swipe area to the screen at the back, and
		/// puts the close-up manager at (0,0).
		/// </summary>
		void Layout()
		{
			float w = Screen.width, h = Screen.height;
			HashSet<GameObject> covers = new HashSet<GameObject>();
			GameObject back = null, origin = null;
			foreach (Made m in made.ToArray())
			{
				if (!m.go) continue;
				ScreenManager sm = ProjectComponent(m.go, typeof(ScreenManager)) as ScreenManager;
				if (sm != null)
				{
					if (sm.blocker) covers.Add(sm.blocker);
					if (sm.blocker_item)
					{
						covers.Add(sm.blocker_item);
						// the item box's blocker is off until the code opens the item box
						if (Info(sm.blocker_item) is Made bi) bi.wantActive = false;
					}
				}
				if (ProjectComponent(m.go, typeof(UI_Fade)) != null) covers.Add(m.go);
				if (ProjectComponent(m.go, typeof(ZombieBattle)) is ZombieBattle zb && zb.swipe_area) back = zb.swipe_area.gameObject;
				if (ProjectComponent(m.go, typeof(UpscreenManager)) != null) origin = m.go;
			}

			int closeUpChild = 0;
			// parents before their children, so that a child's cell is not moved by its parent's
			foreach (Made m in made.Where(m => m.go).OrderBy(m => Depth(m.go)).ToList())
			{
				if (m.placed) continue;
				if (m.role == Role.Stage)
				{
					m.go.tag = "Touch";
					if (m.go.GetComponents<Collider>().Length == 0) m.go.AddComponent(typeof(Collider));
				}
				if (m.positioned) continue;
				if (m.closeUp)
				{
					// a cell of its own near the close-up's place, the deeper in front
					int k = closeUpChild++;
					Transform up = m.go.transform.parent;
					while (up.parent != null && !(Info(up.gameObject) is Made u && u.upRoot)) up = up.parent;
					Vector3 at = up.position;
					m.go.transform.position = new Vector3(at.x + Cell * (k % 10 + 1), at.y + Cell * (k / 10 % 10 + 1), at.z - Depth(m.go));
				}
				else
				{
					m.go.transform.position = NextCell();
				}
			}

			int z = 0;
			foreach (GameObject c in covers)
			{
				Made m = Info(c);
				if (m != null) m.placed = true;
				c.tag = "Untagged";
				foreach (Collider col in c.GetComponents<Collider>()) col.enabled = false;
				c.transform.position = new Vector3(w / 2, h / 2, -20f - z++);
				Collider2D col2 = c.GetComponents<Collider2D>().FirstOrDefault() ?? (Collider2D)c.AddComponent(typeof(Collider2D));
				SetSize(col2, w, h);
				// the fade starts off (the code turns it on when it fades)
				if (ProjectComponent(c, typeof(UI_Fade)) != null) { col2.enabled = false; c.transform.position = new Vector3(w / 2, h / 2, -40f); }
			}
			if (back && SceneTable.IsStage(scene))
			{
				back.tag = "Touch";
				back.transform.position = new Vector3(w / 2, h / 2, 50f);
				Collider col = back.GetComponents<Collider>().FirstOrDefault() ?? (Collider)back.AddComponent(typeof(Collider));
				SetSize(col, w, h);
			}
			if (origin) origin.transform.position = new Vector3(0, 0, 0);
		}

		/// <summary>How many parents the object has.</summary>
		static int Depth(GameObject go)
		{
			int d = 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent) d++;
			return d;
		}

		/// <summary>The next free grid cell (world position).</summary>
		Vector3 NextCell()
		{
			int i = gridIndex++;
			return new Vector3(GridX + Cell * (i % Columns), GridY - Cell * (i / Columns), 0f);
		}

		/// <summary>Sets a collider's box size to the screen (Vector3 or Vector2 size, as the stand-in has it).</summary>
		static void SetSize(Component col, float w, float h)
		{
			PropertyInfo p = col.GetType().GetProperty("size");
			FieldInfo f = col.GetType().GetField("size");
			Type t = p != null ? p.PropertyType : f?.FieldType;
			if (t == null) return;
			object v = t == typeof(Vector2) ? (object)new Vector2(w, h) : new Vector3(w, h, 1f);
			if (p != null && p.CanWrite) p.SetValue(col, v);
			else f?.SetValue(col, v);
		}

		/// <summary>
		/// Wakes the scene as Unity does after loading: every root made active (those the values mark
		/// inactive stay off), the objects carrying a GameManager last, so that its Awake finds the rest.
		/// </summary>
		void Wake()
		{
			foreach (Made m in made)
				if (m.go && m.go.transform.parent != null && !m.wantActive) m.go.SetActive(false);
			List<Made> roots = made.Where(m => m.go && m.go.transform.parent == null).ToList();
			foreach (Made m in roots.Where(m => ProjectComponent(m.go, typeof(GameManager)) == null))
				m.go.SetActive(m.wantActive);
			foreach (Made m in roots.Where(m => ProjectComponent(m.go, typeof(GameManager)) != null))
				m.go.SetActive(m.wantActive);
		}
	}
}
