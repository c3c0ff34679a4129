/*
 * Plays a stage's core interactions through the Play host: opening, advancing and closing
 * dialogue, moving between screens, tapping named objects, and the item slots. Most tests wait
 * five seconds and close the intro with PreTapBtn then PreBackBtn before acting. Results are read
 * from component fields such as SerifuManager.text_data, UpscreenManager.state and now_up,
 * ItemManager.state and pre_state, and ScreenManager.now_staget. Some tests call GameManager or
 * ItemManager methods directly instead of going through Play.Do.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A stage's dialogue, moves, taps and items, played through the host.
/// </summary>
public class StageTests
{
	[Fact]
	public void IntroDialogueShowsAdvancesAndCloses()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5");
		SerifuManager serifu = Play.Get<SerifuManager>();
		Assert.Equal("Intro", serifu.text_data);
		Assert.True(serifu.text_frame.activeSelf);
		Assert.True(Play.Obj("Bottom_Btn_Tap").activeSelf);
		// The shown text is kept so that advancing can be seen to change it.
		string first = Play.Text();

		// After one advance the intro is at its end: text_close is set and the close button is
		// shown.
		Play.Do("call PreTapBtn");
		Assert.NotEqual(first, Play.Text());
		Assert.True(serifu.text_close);
		Assert.True(Play.Obj("Bottom_Btn_Close").activeSelf);

		// Closing hides the frame and leaves the up-screen state at 0.
		Play.Do("call PreBackBtn");
		Assert.False(serifu.text_frame.activeSelf);
		Assert.Equal(0, Play.Get<UpscreenManager>().state);
	}

	[Fact]
	public void TapRunsTheStageGimmicAndLookShowsItsLine()
	{
		Play.Boot("Stage02");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn");
		// "look" reports the current text as "text: " followed by that text.
		string look = Play.Do("tap St01_Door", "look");
		Assert.Equal("St01_Door", Play.Get<SerifuManager>().text_data);
		Assert.Contains("text: " + Play.Text(), look);
	}

	[Fact]
	public void TapWhileTheScreenIsLockedDoesNothing()
	{
		Play.Boot("Stage02");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn");
		// While the screen is locked the tap must not change text_data; after unlocking, the same
		// tap does.
		Play.Get<GameManager>().ChangeScreenLock(true);
		Play.Do("tap St01_Door");
		Assert.NotEqual("St01_Door", Play.Get<SerifuManager>().text_data);

		Play.Get<GameManager>().ChangeScreenLock(false);
		Play.Do("tap St01_Door");
		Assert.Equal("St01_Door", Play.Get<SerifuManager>().text_data);
	}

	[Fact]
	public void MovesChangeTheScreenArrowsAndLocation()
	{
		Play.Boot("Stage06");
		Play.Do("wait 5", "call PreTapBtn", "call PreTapBtn", "call PreBackBtn");
		ScreenManager screen = Play.Get<ScreenManager>();
		// now_staget is the current screen index.
		Assert.Equal(1, screen.now_staget);
		// screen 1: in, and right after stage 5
		Assert.True(Play.Obj("Bottom_Btn_In").activeSelf);
		Assert.True(Play.Obj("Bottom_Btn_Right").activeSelf);
		Assert.False(Play.Obj("Bottom_Btn_Left").activeSelf);

		// Moving right to screen 2 stores 1 in prev_staget, swaps the arrows, sets Top_Location to
		// screen_name[2] and shows screen_obj[2] in place of screen_obj[1].
		Play.Do("call PreRightMove");
		Assert.Equal(2, screen.now_staget);
		Assert.Equal(1, screen.prev_staget);
		Assert.True(Play.Obj("Bottom_Btn_Left").activeSelf);
		Assert.False(Play.Obj("Bottom_Btn_Right").activeSelf);
		Assert.Equal(screen.screen_name[2], Play.Obj("Top_Location").GetComponent<UILabel>().text);
		Assert.True(screen.screen_obj[2].activeSelf);
		Assert.False(screen.screen_obj[1].activeSelf);

		// After returning left to screen 1, the center move goes to the screen that center_to[1]
		// names.
		Play.Do("call PreLeftMove", "call PreCenterMove");
		Assert.Equal(screen.center_to[1], screen.now_staget);
	}

	[Fact]
	public void NoRightArrowOnScreenOneUpToStageFive()
	{
		// Stage04 is before the stage where screen 1 gets its right arrow, so only the in arrow
		// shows.
		Play.Boot("Stage04");
		Play.Do("wait 5");
		Assert.Equal(1, Play.Get<ScreenManager>().now_staget);
		Assert.True(Play.Obj("Bottom_Btn_In").activeSelf);
		Assert.False(Play.Obj("Bottom_Btn_Right").activeSelf);
	}

	[Fact]
	public void ItemIsGotSelectedOpenedReleasedAndUsed()
	{
		Play.Boot("Stage01");
		// Taking the vaccine fills slot Use_Item0 with its sprite and opens its close-up.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose", "tap St01_Vaccine");
		ItemManager item = Play.Get<ItemManager>();
		Assert.True(Play.Obj("Use_Item0").activeSelf);
		Assert.Equal("st01_item_vaccine", Play.Obj("Use_Item0").GetComponent<UISprite>().spriteName);
		Assert.Equal("st01_item_vaccine", Play.Get<UpscreenManager>().now_up);

		// Each push on the slot moves one step: the first selects it (Item1_use), the second opens
		// it on the up screen (Item1_up), and the third releases it, leaving state empty and
		// pre_state 0.
		Play.Do("call PreBackBtn", "call PreItemMenuToggle", "call ItemPush Use_Item0");
		Assert.Equal("Item1_use", item.state);
		Play.Do("call ItemPush Use_Item0");
		Assert.Equal("Item1_up", item.state);
		Assert.Equal("st01_item_vaccine", Play.Get<UpscreenManager>().now_up);
		Play.Do("call ItemPush Use_Item0");
		Assert.Equal("", item.state);
		Assert.Equal(0, item.pre_state);

		// With the vaccine selected, tapping the soldier and then his hand uses it up: the slot
		// hides, state clears and the dialogue becomes St01_Soldier02.
		Play.Do("call PreBackBtn", "call ItemPush Use_Item0", "call PreItemMenuToggle", "tap St01_Soldier", "tap St01_Up_Hand");
		Assert.False(Play.Obj("Use_Item0").activeSelf);
		Assert.Equal("", item.state);
		Assert.Equal("St01_Soldier02", Play.Get<SerifuManager>().text_data);
	}

	[Fact]
	public void DisablingAnItemClearsOnlyItsOwnSelection()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5");
		ItemManager item = Play.Get<ItemManager>();
		// Slots 1 and 2 are filled directly and slot 2 is selected; disabling slot 1 keeps
		// Item2_use, and disabling slot 2 clears state and pre_state.
		item.ItemEnable(1, "a");
		item.ItemEnable(2, "b");
		item.SingleItemSelect(2);
		item.ItemDisable(1);
		Assert.Equal("Item2_use", item.state);
		item.ItemDisable(2);
		Assert.Equal("", item.state);
		Assert.Equal(0, item.pre_state);
	}

	[Fact]
	public void AnItemShownAfterTheCloseUpsClosedOpensAgain()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose", "tap St01_Vaccine");
		GameManager game = Play.Get<GameManager>();
		// Once the close-up is closed, ItemGet with true opens it again on the item, putting the
		// up-screen state at 1.
		game.UpscreenClose();
		game.ItemGet(2, "st01_item_vaccine", true);
		Assert.Equal(1, Play.Get<UpscreenManager>().state);
		Assert.Equal("st01_item_vaccine", Play.Get<UpscreenManager>().now_up);
	}

	[Fact]
	public void ADialogueStopsAtItsSegmentEndAndResumesAfterIt()
	{
		Play.Boot("Stage04");
		Play.Do("wait 5");
		GameManager game = Play.Get<GameManager>();
		SerifuManager serifu = Play.Get<SerifuManager>();
		// Index 0 starts the segment, and one SerifuChange reaches its end (text_close); showing
		// index 2 then resumes with a new line and text_cnt 2.
		game.SerifuShow("St04_Battle", 0, "stage");
		Assert.False(serifu.text_close);
		game.SerifuChange();
		Assert.True(serifu.text_close);
		string second = Play.Text();

		game.SerifuShow("St04_Battle", 2, "stage");
		Assert.NotEqual(second, Play.Text());
		Assert.Equal(2, serifu.text_cnt);
	}

	[Fact]
	public void ALineShownAgainIsVisibleAndClosesWithNoCloseUpOpen()
	{
		Play.Boot("Stage06");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St06_Pipe", "call PreTapBtn", "call PreBackBtn", "tap St06_Barricade",
			"call PreItemMenuToggle", "call ItemPush Use_Item0", "call ItemPush Use_Item0", "call PreBackBtn");
		SerifuManager serifu = Play.Get<SerifuManager>();
		Assert.Equal("St06_Barricade", serifu.text_data);
		Assert.True(serifu.text_frame.activeSelf);

		Play.Do("call PreTapBtn", "call PreBackBtn");
		// Showing the same line again must bring the frame back, and closing it must log no error
		// and leave the up-screen state at 0.
		Play.Get<GameManager>().SerifuShow("St06_Barricade");
		Assert.True(serifu.text_frame.activeSelf);
		string closed = Play.Do("wait 0.1", "call PreTapBtn", "call PreBackBtn");
		Assert.DoesNotContain("error", closed);
		Assert.False(serifu.text_frame.activeSelf);
		Assert.Equal(0, Play.Get<UpscreenManager>().state);
	}
}
