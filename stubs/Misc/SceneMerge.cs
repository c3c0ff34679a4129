// Stand-in for SceneMerge (the scene helper of the maker's shared library); only the active
// stage number is used.
using UnityEngine;

/// <summary>Scene helper.</summary>
public static class SceneMerge
{
	/// <summary>
	/// Stage number of the active scene: the digits at the end of its name ("Stage07" → 7), or 0
	/// when the name does not end in digits.
	/// </summary>
	public static int GetActiveSceneID()
	{
		string name = Application.loadedLevelName ?? "";
		int start = name.Length;
		while (start > 0 && char.IsDigit(name[start - 1])) {
			start--;
		}
		int id;
		return start < name.Length && int.TryParse(name.Substring(start), out id) ? id : 0;
	}
}
