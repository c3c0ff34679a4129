/*
 * Drives the battle scenes as a player would: Play boots a scene with an empty save, sends command
 * lists and returns what they printed, and the tests then check which objects are active and what
 * the managers hold. Small helpers replay the same commands to reach a battle's start, so each
 * test begins from one known point; StageOneBattle is also used by ClearTests. Where a test splits
 * a wait into parts, it checks the state between them, so the sums of the waits matter. The tests
 * run one at a time, because Play turns off parallel runs and every test shares one prefs file and
 * the engine's list of objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Zombie battles, game over and the common stage events, played through the host.
/// </summary>
public class BattleTests
{
	/// <summary>Stage 1 up to the tutorial battle.</summary>
	internal static void StageOneBattle()
	{
		// Boot deletes the prefs file first, so the tutorial starts from an empty save.
		Play.Boot("Stage01");
		// The order matters: each call or tap must reach a button that the step before it made
		// pressable, and ItemPush Use_Item0 is sent only while the item menu is toggled open.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose", "tap St01_Vaccine",
			"call PreBackBtn", "call PreItemMenuToggle", "call ItemPush Use_Item0", "call PreItemMenuToggle",
			"tap St01_Soldier", "tap St01_Up_Hand", "call PreTapBtn", "call PreBackBtn", "wait 3",
			"call PreTapBtn", "call PreBackBtn", "call TutorialBattle01Close");
	}

	[Fact]
	public void TheTutorialBattleIsWonByTappingUpToTheZombiesLimit()
	{
		StageOneBattle();
		Assert.True(Play.Obj("Mode01").activeSelf);
		// Twenty-nine taps still leave Mode01 open, so the limit is reached only by the thirtieth
		// tap below.
		Play.Do(Enumerable.Repeat("tap Mode01", 29).ToArray());
		Assert.True(Play.Obj("Mode01").activeSelf);

		// The wait lets the won battle close before the test checks that the mode and the zombie
		// are inactive, that the dialogue is at St01_Soldier04 and that clear_flg is set.
		Play.Do("tap Mode01", "wait 2");
		Assert.False(Play.Obj("Mode01").activeSelf);
		Assert.False(Play.Obj("Zombie").activeSelf);
		Assert.Equal("St01_Soldier04", Play.Get<SerifuManager>().text_data);
		Assert.True(Play.Get<GameManager>().clear_flg);
	}

	/// <summary>Stage 6 with its battle tutorial shown, as the back press after the guard scene shows it.</summary>
	static void StageSixTutorial()
	{
		Play.Boot("Stage06");
		Play.Do("wait 5");
		// The tutorial panel is switched on by hand rather than by replaying the guard scene.
		// Closing it with its own button then starts the battle.
		Play.Obj("Tutorial_Battle02").SetActive(true);
	}

	[Fact]
	public void TargetsAreShotOneByOneAndTheThirdWinsTheWave()
	{
		StageSixTutorial();
		Play.Do("call TutorialBattle02Close", "wait 1.5");
		Assert.True(Play.Obj("Mode02").activeSelf);
		// After Target_Obj_0, Target_Obj_0 and Target_Obj_1, target 0 is hidden but the wave is
		// still on, so tapping a target that is already hit does not count toward the third.
		Play.Do("tap Target_Obj_0", "tap Target_Obj_0", "tap Target_Obj_1");
		Assert.False(Play.Obj("Target_Obj_0").activeSelf);
		Assert.True(Play.Obj("Mode02").activeSelf);

		Play.Do("tap Target_Obj_2");
		Assert.False(Play.Obj("Mode02").activeSelf);
		// the won wave leads to the next zombie and its battle
		Play.Do("wait 2.5");
		Assert.True(Play.Obj("Mode02").activeSelf);
		Assert.True(Play.Obj("Target_Obj_0").activeSelf);
	}

	[Fact]
	public void ABattleLostOnTimeShowsGameOverAndNoNeedsASecondPress()
	{
		StageSixTutorial();
		// The waits are split so that Mode02 is checked still open 2.9 after the tutorial closes;
		// the next 2.8 then runs past the time limit.
		Play.Do("call TutorialBattle02Close", "wait 1.1", "wait 1.8");
		Assert.True(Play.Obj("Mode02").activeSelf);
		Play.Do("wait 0.3", "wait 2.5");
		Assert.False(Play.Obj("Mode02").activeSelf);
		Assert.True(Play.Obj("UI_Gameover_Obj").activeSelf);
		Assert.True(Play.Obj("UI_Gameover_Btn_Frame").activeSelf);

		// After the first No, continue_tgl is false and Stage06 is still loaded; only the second
		// No leaves for Title.
		Play.Do("call GoContinueNo", "wait 2");
		Assert.False(Play.Get<GameManager>().continue_tgl);
		Assert.Equal("Stage06", Application.loadedLevelName);
		Play.Do("call GoContinueNo", "wait 2");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void YesOnTheGameOverPanelRetriesTheSameStage()
	{
		StageSixTutorial();
		// Waiting 6 with no taps loses the battle on time, which brings up the game-over panel.
		Play.Do("call TutorialBattle02Close", "wait 6");
		ManagerSt06 before = Play.Get<ManagerSt06>();
		Play.Do("call GoContinueYes", "wait 2");
		Assert.Equal("Stage06", Application.loadedLevelName);
		// The retry loads the stage anew rather than just hiding the panel: the ManagerSt06 found
		// afterwards is a different instance.
		Assert.NotSame(before, Play.Get<ManagerSt06>());
		Assert.False(Play.Obj("UI_Gameover_Obj").activeSelf);
	}

	/// <summary>Stage 23 from the start to the first heliport leap.</summary>
	static void HeliportLeap()
	{
		Play.Boot("Stage23");
		// The last wait 1.1 ends just as the first leap opens Mode03, the point from which the
		// leap tests start.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call PreCenterMove", "call PreTapBtn", "call PreBackBtn", "wait 1.1");
	}

	[Fact]
	public void ALeapIsDodgedBySwiping()
	{
		HeliportLeap();
		Assert.True(Play.Obj("Mode03").activeSelf);
		Play.Do("swipe up", "wait 0.1");
		Assert.False(Play.Obj("Mode03").activeSelf);
		// the next leap of the chain follows the won one
		Play.Do("wait 2.5");
		Assert.True(Play.Obj("Mode03").activeSelf);
		Assert.False(Play.Obj("UI_Gameover_Obj").activeSelf);
	}

	[Fact]
	public void ALeapNotDodgedEndsTheGame()
	{
		HeliportLeap();
		// the leap's tween goes toward the player, as the scene sets it
		ZombieBattle zombie = Play.Get<ZombieBattle>();
		zombie.zombie_main.GetComponent<TweenPosition>().to = new Vector3(0.0f, -1.5f, -3.0f);
		// Without a swipe, the leap runs its course during wait 5, closes Mode03 and shows the
		// game-over panel.
		Play.Do("wait 5");
		Assert.False(Play.Obj("Mode03").activeSelf);
		Assert.True(Play.Obj("UI_Gameover_Obj").activeSelf);
		// and the zombie is back on its resting place after it
		Assert.Equal(new Vector3(0.0f, -0.55f, -2.01f), zombie.zombie_main.transform.localPosition);
	}

	[Fact]
	public void TheFirstFloorRunStartsWhenTheFloorsLineIsClosed()
	{
		HeliportLeap();
		// Each swipe is followed by a wait before the next one, and the dialogue calls and the
		// St23_Event_Area tap after them run up to the St23_Floor01 line that is checked below.
		Play.Do("swipe left", "wait 2.1", "swipe left", "wait 2.1", "swipe right", "wait 1.2", "call PreTapBtn", "call PreBackBtn", "wait 1.1",
			"call PreBackBtn", "wait 1.1", "call PreTapBtn", "tap St23_Event_Area", "call PreTapBtn", "call PreBackBtn", "wait 1.1",
			"call PreTapBtn", "call PreBackBtn", "wait 1.1");
		Assert.Equal("St23_Floor01", Play.Get<SerifuManager>().text_data);
		// time_limit is still 0 while the floors line is open and becomes 30 only once it is
		// closed, so the run's timer starts at that close.
		Assert.Equal(0f, Play.Get<StageCommons>().time_limit);
		Play.Do("call PreTapBtn", "call PreBackBtn");
		Assert.Equal(30f, Play.Get<StageCommons>().time_limit);
	}

	[Fact]
	public void TheElevatorMovesToTheFloorBeforeTheScreenIsRead()
	{
		Play.Boot("Stage23");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn");
		ScreenManager screen = Play.Get<ScreenManager>();
		GameManager game = Play.Get<GameManager>();
		// The coroutine is started directly, and its first step runs inside StartCoroutine:
		// now_staget is already f1_staget before any wait.
		game.StartCoroutine(game.HospitalFloorMove("f1"));
		Assert.Equal(screen.f1_staget, screen.now_staget);
		Play.Do("wait 2");
		Assert.False(screen.blocker.activeSelf);
	}

	[Fact]
	public void SamAppearsAndLeavesInStageTen()
	{
		Play.Boot("Stage10");
		// This replays Stage 10 up to the line that carries the Hand event; the check for the hand
		// depends on this exact order.
		Play.Do("wait 5", "call PreBackBtn", "tap St10_Coin", "call PreTapBtn", "call PreBackBtn",
			"tap St10_Lock", "call PreTapBtn", "call PreBackBtn", "tap St10_Move", "wait 2.1", "tap St10_Move", "wait 2.1", "tap St10_Move", "wait 3.6",
			"call PreTapBtn", "call PreBackBtn", "tap Cmn_Subway_Duct", "call PreTapBtn");
		// the line with the Hand event shows the hand
		Assert.True(Play.Obj("St10_Hand").activeSelf);
		Play.Do("call PreTapBtn", "call PreBackBtn",
			"call PreItemMenuToggle", "call ItemPush Use_Item0", "call PreItemMenuToggle", "tap St10_Duct_Lock");
		// Sam is still hidden right after the duct lock is tapped. He shows only after the next
		// line and wait 2, once the blocker is off, and the line after that hides him again.
		Assert.False(Play.Obj("Cmn_Sam").activeSelf);
		Play.Do("call PreTapBtn", "call PreBackBtn", "wait 2");
		Assert.True(Play.Obj("Cmn_Sam").activeSelf);
		Assert.False(Play.Get<ScreenManager>().blocker.activeSelf);
		Play.Do("call PreTapBtn", "call PreBackBtn");
		Assert.False(Play.Obj("Cmn_Sam").activeSelf);
	}
}
