using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays scenes through the host, as a player would, with a PlayerPrefs file of the test's own.
/// </summary>
public static class Play
{
	/// <summary>Starts the scene with an empty save (or keeps the last one) and returns what it printed.</summary>
	public static string Boot(string scene, bool keepSave = false)
	{
		EngineLoop.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		if (!keepSave)
		{
			File.Delete(EngineLoop.PrefsPath);
		}
		return Capture(() => Host.Boot(scene));
	}

	/// <summary>Runs the commands one after another and returns what they printed.</summary>
	public static string Do(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
			{
				Host.Command(command);
			}
		});
	}

	/// <summary>The scene's component of that type.</summary>
	public static T Get<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>The live object of that name (active or not).</summary>
	public static GameObject Obj(string name)
	{
		return EngineLoop.Objects.First(o => o.name == name);
	}

	/// <summary>The dialogue line on screen.</summary>
	public static string Text()
	{
		return Get<SerifuManager>().text_label.GetComponent<UILabel>().text;
	}

	/// <summary>What the action printed.</summary>
	public static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}
}
