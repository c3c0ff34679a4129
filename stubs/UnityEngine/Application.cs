// Stands in for the Unity engine (part 12): Application and Debug, printing what the player would do.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The running player (legacy members).
	/// </summary>
	public static class Application
	{
		/// <summary>The active scene's name (EngineLoop.ActiveSceneName).</summary>
		public static string loadedLevelName { get { return EngineLoop.ActiveSceneName; } }

		/// <summary>The data folder (EngineLoop.DataRoot).</summary>
		public static string dataPath { get { return EngineLoop.DataRoot; } }

		/// <summary>Loads the scene at the end of the frame (see EngineLoop.SceneLoader).</summary>
		public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }

		/// <summary>Prints "[open] url".</summary>
		public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }

		/// <summary>Prints "[screenshot] path".</summary>
		public static void CaptureScreenshot(string filename) { Console.WriteLine("[screenshot] " + filename); }
	}

	/// <summary>
	/// Log output: one line each on standard output.
	/// </summary>
	public static class Debug
	{
		/// <summary>Prints "[log] message".</summary>
		public static void Log(object message) { Console.WriteLine("[log] " + Text(message)); }

		/// <summary>Prints "[warn] message".</summary>
		public static void LogWarning(object message) { Console.WriteLine("[warn] " + Text(message)); }

		/// <summary>Prints "[error] message".</summary>
		public static void LogError(object message) { Console.WriteLine("[error] " + Text(message)); }

		private static string Text(object message) { return message is null ? "Null" : message.ToString(); }
	}
}
