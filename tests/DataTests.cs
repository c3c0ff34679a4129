/*
 * Checks the game's data against the names that the stage code uses, and plays a few hints and
 * code puzzles to confirm that the data and the code agree. The first test reads each stage
 * manager's C# source as plain text, picks out the literal keys passed to SerifuShow, ItemGet,
 * UpscreenShow and UpscreenChange with regular expressions, and looks each one up in the booted
 * stage. A lookup counts as resolved when it prints nothing, so any error it logs fails the test.
 * The hint data is loaded straight through Resources.Load rather than from a scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The dialogue, hint and scene data the program loads, against the names its code uses.
/// </summary>
public class DataTests
{
	/// <summary>The source of a stage manager.</summary>
	static string Source(int stage)
	{
		string dir = AppContext.BaseDirectory;
		// Walks up from the test binary's folder to the one that holds Game.csproj, then reads
		// src/ManagerStNN.cs; stage 5 gives ManagerSt05.cs. If no such folder lies above,
		// GetDirectoryName returns null at the root and Path.Combine throws.
		while (!File.Exists(Path.Combine(dir, "Game.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return File.ReadAllText(Path.Combine(dir, "src", "ManagerSt" + stage.ToString("00") + ".cs"));
	}

	[Fact]
	public void EveryDialogueKeyItemAndCloseUpTheStagesUseResolves()
	{
		for (int stage = 1; stage <= 23; stage++)
		{
			string code = Source(stage);
			Play.Boot("Stage" + stage.ToString("00"));
			SerifuManager serifu = Play.Get<SerifuManager>();
			string[] closeups = Play.Get<UpscreenManager>().obj.Select(o => o.name).ToArray();

			// Group 1 is the first string argument of SerifuShow. Group 2 matches only when a
			// "cmn" literal follows before the next semicolon, and then the key is looked up in
			// the common set instead of the stage's own; for example, SerifuShow("Door", "cmn")
			// looks up Door in cmn.
			foreach (Match m in Regex.Matches(code, "SerifuShow\\s*\\(\\s*\"([^\"]+)\"(?:[^;]*\"(cmn)\")?"))
			{
				string log = Play.Capture(() => serifu.SelectEvent(m.Groups[1].Value, m.Groups[2].Success ? "cmn" : "stage"));
				Assert.True(log == "", "stage " + stage + ": " + m.Groups[1].Value);
			}
			// Item keys are the string that follows the number in ItemGet. Each one must have item
			// dialogue and a close-up object of the same name.
			foreach (Match m in Regex.Matches(code, "ItemGet\\s*\\(\\s*\\d+\\s*,\\s*\"([^\"]+)\""))
			{
				Assert.True(Play.Capture(() => serifu.SelectEvent(m.Groups[1].Value, "item")) == "", "item " + m.Groups[1].Value);
				Assert.Contains(m.Groups[1].Value, closeups);
			}
			foreach (Match m in Regex.Matches(code, "Upscreen(?:Show|Change)\\s*\\(\\s*\"([^\"]+)\""))
			{
				Assert.Contains(m.Groups[1].Value, closeups);
			}
		}
	}

	[Fact]
	public void EveryHintTheStagesBuildHasTextsThenExit()
	{
		HintSetting setting = Resources.Load<HintSetting>("HintSetting");
		for (int stage = 1; stage <= 23; stage++)
		{
			foreach (string mode in new[] { "Hint_01", "Hint_02", "Hint_03" })
			{
				// Hint names are built from the stage number: stage 5 with Hint_01 gives
				// Hint_010_5, and stage 23 gives Hint_012_3. Single throws if no entry, or more
				// than one, has that name.
				string name = mode + (stage / 10 % 10) + "_" + (stage % 10);
				HintSetting.Data data = setting.data.Single(d => d.name == name);
				// Every hint ends with an EXIT entry, and every entry before it has text.
				Assert.Equal(HintSetting.Chara.EXIT, data.param.Last().chara);
				Assert.All(data.param.Take(data.param.Length - 1), p => Assert.NotEqual("", p.text));
			}
		}
	}

	[Fact]
	public void AHintOpensForTheStageAndClosesAtItsExit()
	{
		Play.Boot("Stage05");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call PreHintOpen", "call PreHint_01", "wait 3");
		HintSetting.Data data = Resources.Load<HintSetting>("HintSetting").data.Single(d => d.name == "Hint_010_5");
		UILabel label = Play.Get<UI_Hint>().hint_label;
		Assert.Equal(data.param[0].text, label.text);
		Play.Do("call HintChange");
		Assert.Equal(data.param[1].text, label.text);
		// The second HintChange moves past param[1], and after wait 2 the hint's Main object is
		// inactive.
		Play.Do("call HintChange", "wait 2");
		Assert.False(Play.Obj("Main").activeSelf);
	}

	[Fact]
	public void TheKeypadTakesTheCodeItsAnswerHintGivesAndRefusesAnother()
	{
		Assert.Contains("358", Resources.Load<HintSetting>("HintSetting").data.Single(d => d.name == "Hint_030_8").param[0].text);
		Play.Boot("Stage08");
		// Entering 1-2-3 gives Input_Ng; the second boot enters 3-5-8, the code that the hint
		// contains, and gives Input_Clear.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St08_Lock", "tap InputTenkey_01", "wait 0.2", "tap InputTenkey_02", "wait 0.2", "tap InputTenkey_03", "wait 0.3");
		Assert.Equal("Input_Ng", Play.Get<SerifuManager>().text_data);

		Play.Boot("Stage08");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St08_Lock", "tap InputTenkey_03", "wait 0.2", "tap InputTenkey_05", "wait 0.2", "tap InputTenkey_08", "wait 0.3");
		Assert.Equal("Input_Clear", Play.Get<SerifuManager>().text_data);
	}

	[Fact]
	public void TheDialsTakeTheCodeItsAnswerHintGives()
	{
		// The middle dots are stripped from the hint text before 213 is searched for.
		Assert.Contains("213", Resources.Load<HintSetting>("HintSetting").data.Single(d => d.name == "Hint_030_6").param[1].text.Replace("・", ""));
		Play.Boot("Stage06");
		// Each dial counts its taps: 01 twice and 02 once is not yet the code, and three taps on
		// 03 then make 2-1-3, which clears.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St06_InputSelect", "tap InputSelect_01", "tap InputSelect_01", "tap InputSelect_02");
		Assert.NotEqual("St06_InputClear", Play.Get<SerifuManager>().text_data);
		Play.Do("tap InputSelect_03", "tap InputSelect_03", "tap InputSelect_03");
		Assert.Equal("St06_InputClear", Play.Get<SerifuManager>().text_data);

		// the reset key (InputSelect_0102, ToggleInput 101) puts the dials and their counts back to 0
		Play.Boot("Stage06");
		// Without the reset, the 01 and 03 taps made before it would spoil the code; after the
		// reset, the same 2-1-3 taps clear.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St06_InputSelect", "tap InputSelect_01", "tap InputSelect_03", "call Gimmic InputSelect_0102",
			"tap InputSelect_01", "tap InputSelect_01", "tap InputSelect_02", "tap InputSelect_03", "tap InputSelect_03", "tap InputSelect_03");
		Assert.Equal("St06_InputClear", Play.Get<SerifuManager>().text_data);
	}

	[Fact]
	public void EveryStageIntroShowsItsOwnLines()
	{
		string[] intros = Enumerable.Range(1, 23).Select(stage =>
		{
			Play.Boot("Stage" + stage.ToString("00"));
			SerifuManager serifu = Play.Get<SerifuManager>();
			serifu.SelectEvent("Intro", "stage");
			string lines = "";
			// TextChange is called with 0, 1, 2 and so on until text_close is set, and always at
			// least once. All 23 joined intros must differ, so no stage shows another stage's
			// intro.
			for (int i = 0; i == 0 || !serifu.text_close; i++)
			{
				serifu.TextChange(i);
				lines += Play.Text();
			}
			return lines;
		}).ToArray();
		Assert.Equal(23, intros.Distinct().Count());
	}
}
