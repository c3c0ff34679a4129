// Stands in for the Unity engine (part 10): PlayerPrefs, a key store kept in a text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Saved settings and progress. Loaded lazily from EngineLoop.PrefsPath and written back on every Set.
	/// File: one entry a line, "type TAB key TAB value" (type i, f or s; tab, newline and backslash escaped).
	/// A missing key, or one stored with another type, gives 0, "" or the default.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, KeyValuePair<char, string>> store;
		private static string loadedFrom;

		/// <summary>The int stored under the key, else 0.</summary>
		public static int GetInt(string key) { return GetInt(key, 0); }

		/// <summary>The int stored under the key, else the default.</summary>
		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>The float stored under the key, else 0.</summary>
		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		/// <summary>The float stored under the key, else the default.</summary>
		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>The string stored under the key, else "".</summary>
		public static string GetString(string key) { return GetString(key, ""); }

		/// <summary>The string stored under the key, else the default.</summary>
		public static string GetString(string key, string defaultValue)
		{
			return Get(key, 's', out string v) ? v : defaultValue;
		}

		/// <summary>Stores an int and writes the file.</summary>
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

		/// <summary>Stores a string and writes the file.</summary>
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		/// <summary>True when the key is stored (any type).</summary>
		public static bool HasKey(string key) { return Store().ContainsKey(key); }

		/// <summary>Forgets the loaded values (EngineLoop.Reset); the next call reads the file again.</summary>
		internal static void Drop() { store = null; }

		private static bool Get(string key, char type, out string value)
		{
			value = null;
			if (!Store().TryGetValue(key, out KeyValuePair<char, string> e) || e.Key != type) return false;
			value = e.Value;
			return true;
		}

		private static void Set(string key, char type, string value)
		{
			Store()[key] = new KeyValuePair<char, string>(type, value);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in store)
				sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(loadedFrom, sb.ToString(), new UTF8Encoding(false));
		}

		private static Dictionary<string, KeyValuePair<char, string>> Store()
		{
			if (store is not null && loadedFrom == EngineLoop.PrefsPath) return store;
			store = new Dictionary<string, KeyValuePair<char, string>>();
			loadedFrom = EngineLoop.PrefsPath;
			if (!File.Exists(loadedFrom)) return store;
			foreach (string line in File.ReadAllLines(loadedFrom, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1) continue;
				store[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
			}
			return store;
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
