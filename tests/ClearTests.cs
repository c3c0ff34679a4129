/*
 * Plays stages through to their clear, moves between scenes, and checks what is saved in
 * PlayerPrefs and what the title and select screens show from it. Several tests boot again with
 * keepSave set, which keeps the prefs file of the earlier boot and so stands in for restarting the
 * program. The text that Play.Do returns is searched for printed lines such as clearstage and
 * refused, so whether those lines appear, and how often, is part of what is tested.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Stage clear, scene moves, progress and trophies, played through the host.
/// </summary>
public class ClearTests
{
	/// <summary>Stage 1 from its intro to the clear panel.</summary>
	static void ClearStageOne()
	{
		BattleTests.StageOneBattle();
		// Thirty taps win the tutorial battle (29 are not enough, as BattleTests shows); the wait
		// and tap then reach the line that leads to the clear.
		Play.Do(Enumerable.Repeat("tap Mode01", 30).ToArray());
		Play.Do("wait 2", "call PreTapBtn");
	}

	[Fact]
	public void StageOneIsClearedSavedAndOpensTheJointPanelOnce()
	{
		ClearStageOne();
		// The output of this back press and wait is kept, because it is where clearstage 1 must be
		// printed.
		string sent = Play.Do("call PreBackBtn", "wait 2");
		Assert.True(Play.Obj("UI_Clear_Obj").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo1"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));

		// a second start of StageClear does nothing more
		Play.Get<GameManager>().StartCoroutine(Play.Get<GameManager>().StageClear());
		// Starting StageClear a second time prints no further clearstage line, so the clear is
		// sent only once.
		Assert.Contains("clearstage 1", sent);
		Assert.DoesNotContain("clearstage", Play.Do("wait 2"));

		Play.Do("call GoClear", "wait 2");
		Assert.True(Play.Obj("UI_Joint_Obj").activeSelf);
		Assert.False(Play.Obj("UI_Clear_Obj").activeSelf);

		Play.Do("call GoNext", "wait 2");
		Assert.Equal("Stage02", Application.loadedLevelName);

		// after a restart of the program the select screen shows box 2
		Play.Boot("StageSelect", true);
		Play.Do("wait 1");
		// Only stage 1 was cleared, so box 2 shows and box 3 does not.
		Assert.True(Play.Obj("StageBox_2").activeSelf);
		Assert.False(Play.Obj("StageBox_3").activeSelf);
	}

	[Fact]
	public void SceneMoveLoadsTheSceneEachButtonNames()
	{
		// Each row pairs a menu button with the scene it must load. Every pass boots Stage05 anew,
		// because the pass before it has left the stage.
		string[,] moves = { { "GoRetry", "Stage05" }, { "GoSelect", "StageSelect" }, { "GoHome", "Title" } };
		for (int i = 0; i < moves.GetLength(0); i++)
		{
			Play.Boot("Stage05");
			Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call PreMenuOpen", "call " + moves[i, 0], "wait 2");
			Assert.Equal(moves[i, 1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheBestScoreKeepsTheHighestStage()
	{
		Play.Boot("Stage03");
		// Stage 3 is saved and then stage 1, keeping the save: MyScore stays at 3, the highest,
		// while StageNo follows the stage saved last.
		Play.Get<ClearObj>().StageSave();
		Play.Boot("Stage01", true);
		Play.Get<ClearObj>().StageSave();
		Assert.Equal(3, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo"));
	}

	[Fact]
	public void TitleStartsTheOpeningWhichLeadsToStageOne()
	{
		Play.Boot("Title");
		Play.Do("call GoStart", "wait 3");
		Assert.Equal("Opening", Application.loadedLevelName);
		Play.Do("wait 5");
		// Ten Event_Opening calls step through the opening, and Stage01 has loaded once wait 2 has
		// passed.
		Play.Do(Enumerable.Repeat("call Event_Opening", 10).ToArray());
		Play.Do("wait 2");
		Assert.Equal("Stage01", Application.loadedLevelName);
	}

	[Fact]
	public void ABoxOfTheSelectScreenLoadsItsStage()
	{
		Play.Boot("Title");
		Play.Do("call GoSelect", "wait 3");
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Play.Do("call PreSelect StageBox_1", "wait 2");
		Assert.Equal("Stage01", Application.loadedLevelName);
	}

	[Fact]
	public void ATrophyGotInAStageShowsOnTheTitleAfterARestart()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose", "wait 3");
		// Closing the tutorial and waiting is enough to earn trophy 0, which is saved as "get"
		// under Trophy_0.
		Assert.Equal("get", PlayerPrefs.GetString("Trophy_0"));
		UI_Trophy stage = Play.Get<UI_Trophy>();
		Assert.Equal(stage.param[0].title, stage.trophy[0].transform.Find("Trophy_Title").GetComponent<UILabel>().text);

		Play.Boot("Title", true);
		Play.Do("call OpenTrophy");
		UI_Trophy title = Play.Get<UI_Trophy>();
		Assert.Equal(title.param[0].title, title.trophy[0].transform.Find("Trophy_Title").GetComponent<UILabel>().text);
		// After the restart, the title's trophy list shows the title of trophy 0 but not that of
		// trophy 1, which was never earned.
		Assert.NotEqual(title.param[1].title, title.trophy[1].transform.Find("Trophy_Title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void BadEndingStepsThroughItsTextsAndNoGoesToTitle()
	{
		Play.Boot("BadEnding");
		Play.Do("wait 5");
		BadEnding ending = Play.Get<BadEnding>();
		Play.Do(Enumerable.Repeat("call Event_Ending", 6).ToArray());
		// After six Event_Ending calls the label shows ending_text[6]: each call moves one text
		// on.
		Assert.Equal(ending.ending_text[6], ending.ending_label_01.GetComponent<UILabel>().text);
		// Two BadContinueNo presses are needed before Title loads after wait 2.
		Play.Do("wait 16", "call BadContinueNo", "call BadContinueNo", "wait 2");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void TrueEndingStepsThroughAllItsTexts()
	{
		Play.Boot("TrueEnding");
		Play.Do("wait 6");
		TrueEnding ending = Play.Get<TrueEnding>();
		Play.Do(Enumerable.Repeat("call Event_Ending", 15).ToArray());
		// Fifteen calls bring up ending_text[15] with its label visible; a sixteenth call prints
		// refused, because the button can no longer be pressed.
		Assert.Equal(ending.ending_text[15], ending.ending_label.GetComponent<UILabel>().text);
		Assert.True(ending.ending_label.activeInHierarchy);
		Assert.Contains("refused", Play.Do("call Event_Ending"));
	}
}
