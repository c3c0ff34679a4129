// Stand-in for EscapeSystem's HintTextDL (downloads a stage's hint texts from the game's server).
// Nothing is downloaded: the texts are the stage's hints in the game's own hint data (Resources
// "HintSetting", data/Resources/HintSetting.json), by hint name, each hint's lines up to its EXIT
// joined by line breaks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>Hint texts of one stage, by name.</summary>
	public class HintTextDL : MonoBehaviour
	{
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>
		/// Loads the texts of the stage's hints (names ending in "T_O" for stage TO, as
		/// SystemManager.HintView builds them) that have one of the names (all of the stage's when no
		/// name is given). Texts loaded before are dropped.
		/// </summary>
		public void Init(int stage, string[] names)
		{
			texts.Clear();
			HintSetting setting = Resources.Load<HintSetting>("HintSetting");
			if (setting == null || setting.data == null) {
				return;
			}
			string end = stage / 10 % 10 + "_" + stage % 10;
			foreach (HintSetting.Data data in setting.data) {
				if (data.name.EndsWith(end) && (names == null || names.Length == 0 || names.Contains(data.name))) {
					texts[data.name] = string.Join("\n", data.param.TakeWhile(p => p.chara != HintSetting.Chara.EXIT).Select(p => p.text));
				}
			}
		}

		/// <summary>The text of that name, or "" when there is none.</summary>
		public string GetData(string name)
		{
			string text;
			return name != null && texts.TryGetValue(name, out text) ? text : "";
		}
	}
}
