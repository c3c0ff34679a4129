// Stand-in for EscapeSystem's HintTextDL (downloads a stage's hint texts from the game's server).
// Nothing is downloaded: the texts are read from data/hintdl/stNN.txt (lines "name<TAB>text",
// "\n" in a text is a line break). A stage without a file has no texts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>Hint texts of one stage, by name.</summary>
	public class HintTextDL : MonoBehaviour
	{
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>
		/// Loads the texts of the stage that have one of the names (all of the stage's texts when
		/// no name is given). Texts loaded before are dropped.
		/// </summary>
		public void Init(int stage, string[] names)
		{
			texts.Clear();
			TextAsset asset = Resources.Load<TextAsset>("hintdl/st" + stage.ToString("00"));
			if (asset == null || asset.text == null) {
				return;
			}
			HashSet<string> wanted = names != null && names.Length > 0 ? new HashSet<string>(names) : null;
			foreach (string raw in asset.text.Split('\n')) {
				string line = raw.TrimEnd('\r');
				int tab = line.IndexOf('\t');
				if (tab <= 0 || line.StartsWith("#")) {
					continue;
				}
				string name = line.Substring(0, tab);
				if (wanted == null || wanted.Contains(name)) {
					texts[name] = line.Substring(tab + 1).Replace("\\n", "\n");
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
