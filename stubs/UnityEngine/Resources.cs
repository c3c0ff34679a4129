// Stands in for the Unity engine (part 11): Resources, TextAsset and ScriptableObject, read from EngineLoop.DataRoot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets from the data folder. A path is looked up as DataRoot/&lt;path&gt;.ext, then as
	/// DataRoot/Resources/&lt;path&gt;.ext: ".prefab" for a GameObject (one component type name a line),
	/// ".txt" for a TextAsset, ".json" for a ScriptableObject. A missing file gives null.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static JsonSerializerOptions jsonOptions;

		/// <summary>The prefab GameObject at that path (kept out of the scene until instantiated), else null.</summary>
		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject cached) && cached) return cached;
			string file = Locate(path, ".prefab");
			if (file is null) return null;
			GameObject prefab = new GameObject(Path.GetFileName(path), true);
			foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Type type = ComponentType(line);
				if (type is null) Debug.LogError("Resources.Load: unknown component " + line + " in " + file);
				else if (prefab.FindComponent(type) is null) prefab.AddComponent(type);
			}
			prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>A TextAsset (path.txt), a ScriptableObject (path.json, fields and [SerializeField] fields,
		/// enums by name) or a prefab GameObject at that path, else null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			Type type = typeof(T);
			if (type == typeof(GameObject) || type == typeof(Object)) return Load(path) as T;
			if (type == typeof(TextAsset))
			{
				string file = Locate(path, ".txt");
				if (file is null) return null;
				return new TextAsset { objName = Path.GetFileName(path), text = File.ReadAllText(file, Encoding.UTF8) } as T;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = Locate(path, ".json");
				if (file is null) return null;
				T asset = (T)JsonSerializer.Deserialize(File.ReadAllText(file, Encoding.UTF8), type, Json());
				if (asset is not null) asset.objName = Path.GetFileName(path);
				return asset;
			}
			return null;
		}

		/// <summary>Forgets cached prefabs (EngineLoop.Reset).</summary>
		internal static void Drop() { prefabs.Clear(); }

		private static string Locate(string path, string extension)
		{
			foreach (string dir in new[] { EngineLoop.DataRoot, Path.Combine(EngineLoop.DataRoot, "Resources") })
			{
				string file = Path.Combine(dir, path + extension);
				if (File.Exists(file)) return file;
			}
			return null;
		}

		private static Type ComponentType(string name)
		{
			foreach (Type t in typeof(Object).Assembly.GetTypes())
				if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return t;
			return null;
		}

		/// <summary>Public fields and [SerializeField] private ones, enums as strings, names as written.</summary>
		private static JsonSerializerOptions Json()
		{
			if (jsonOptions is not null) return jsonOptions;
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object) return;
				for (Type t = info.Type; t is not null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsDefined(typeof(SerializeField), false)) continue;
						FieldInfo field = f;
						JsonPropertyInfo p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
						p.Get = o => field.GetValue(o);
						p.Set = (o, v) => field.SetValue(o, v);
						info.Properties.Add(p);
					}
				}
			});
			jsonOptions = new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
			jsonOptions.Converters.Add(new JsonStringEnumConverter());
			return jsonOptions;
		}
	}

	/// <summary>
	/// A text file asset.
	/// </summary>
	public class TextAsset : Object
	{
		/// <summary>The file's text.</summary>
		public string text { get; internal set; } = "";
	}

	/// <summary>
	/// A data asset read from JSON by Resources.Load&lt;T&gt;.
	/// </summary>
	public class ScriptableObject : Object
	{
	}
}
