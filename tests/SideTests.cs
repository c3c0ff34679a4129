/*
 * Drives each side component through the Play host and checks the result. Each test boots a scene,
 * sends command strings (wait, call, tap, drag, swipe) through Play.Do, and then checks the output
 * log that call returns, component fields, PlayerPrefs or the loaded scene name. Many tests wait
 * first so that the scene's timed start-up has run before anything is called. Ad, browser and
 * plug-in actions are checked as output lines tagged [ad], [open], [imobile], [webview] or
 * [screenshot]. BootWith boots twice so that saved values written between the boots are in place
 * when the second start runs.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The side components (sound, review, share, ads, layouts, touch effects, hints, old-template
/// parts), each doing its job once on the input made for it.
/// </summary>
public class SideTests
{
	/// <summary>Boots the scene with those saved values set first.</summary>
	static void BootWith(string scene, params (string key, int value)[] prefs)
	{
		// The first boot runs without keepSave; the values are written after it, and only the
		// second boot, with keepSave: true, starts the scene with them already saved.
		Play.Boot(scene);
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Play.Boot(scene, keepSave: true);
	}

	[Fact]
	public void SoundManagerPlaysAndStopsANamedBgmAndSe()
	{
		Play.Boot("Title");
		// The first AudioSource on the SoundManager's object is the one checked for BGM; the sound
		// effect may land on any of the others, so the check scans the rest.
		AudioSource[] src = Play.Get<SoundManager>().gameObject.GetComponents<AudioSource>();
		Play.Do("call PlayBGM title", "call PlaySE ドアが開く音");
		Assert.True(src[0].isPlaying && src[0].clip.name == "title");
		Assert.Contains(src.Skip(1), s => s.isPlaying && s.clip.name == "ドアが開く音");

		// After both stops no source may still be playing, and an unknown BGM name shows up as a
		// message in the returned output.
		Play.Do("call StopBGM", "call StopSE ドアが開く音");
		Assert.DoesNotContain(src, s => s.isPlaying);
		Assert.Contains("BGMName \"none\" Not Found", Play.Do("call PlayBGM none"));
	}

	[Fact]
	public void ReviewOpensTheStoreTheReportMailAndMoreApps()
	{
		Play.Boot("Result");
		// The 8.1-second wait lets the result scene's start-up run before any review button is
		// called; ReviewClose comes between the report call and the more-apps call.
		string output = Play.Do("wait 8.1", "call PreReview", "call PreReport", "call ReviewClose", "call PreAsobi");
		Assert.Contains("[open] http://store.example/review", output);
		Assert.Contains("[open] mailto:support@game.example?subject=", output);
		Assert.Contains("[open] http://apps.example/more", output);
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
	}

	[Fact]
	public void TwitterBtnOpensTheTweetWithTheServersReply()
	{
		Play.Boot("Result");
		// The final one-second wait gives the server reply time to arrive before the tweet address
		// is checked.
		string output = Play.Do("wait 8.1", "call ReviewClose", "call SendTwitterBtn", "wait 1");
		// no server here: the reply, and so the tweet's text, is empty
		Assert.Contains("[open] https://twitter.com/intent/tweet?&text=\n", output.Replace("\r", ""));
	}

	/// <summary>
	/// Each row gives a flag set and the networks expected after the fullscreen ad, comma-separated
	/// in order, with "nend" widened below. For example, Imobile with ImobileText expects no
	/// network, and 31 expects nend, unityads and zucks but no imobile.
	/// </summary>
	[Theory]
	[InlineData(AdType.AdInterstitialType.Nend, "nend")]
	[InlineData(AdType.AdInterstitialType.Imobile, "interstitial imobile")]
	[InlineData(AdType.AdInterstitialType.ImobileText, "text popup imobile")]
	[InlineData(AdType.AdInterstitialType.Imobile | AdType.AdInterstitialType.ImobileText, "")]
	[InlineData(AdType.AdInterstitialType.UnityAds | AdType.AdInterstitialType.Zucks, "video unityads,interstitial zucks")]
	[InlineData((AdType.AdInterstitialType)31, "nend,video unityads,interstitial zucks")]
	public void GameAdShowsTheNetworksItsFlagsSelectOnStageSelect(AdType.AdInterstitialType flags, string shown)
	{
		Play.Boot("Title");
		// InterstitialType is a private instance field declared on AdManager, so reflection on
		// that type writes it into the GameAd component before StageSelect loads.
		typeof(AdManager).GetField("InterstitialType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Play.Get<GameAd>(), flags);
		SceneManager.LoadScene("StageSelect");
		// Only lines starting with "[ad] " count; those five characters are cut off and the rest
		// is trimmed.
		string[] ads = Play.Do("wait 0.1").Split('\n').Where(l => l.StartsWith("[ad] ")).Select(l => l.Substring(5).Trim()).ToArray();
		// An empty expectation must become no entries, because splitting an empty string gives one
		// empty element.
		string[] want = shown.Length == 0 ? new string[0] : shown.Replace("nend", "interstitial nend").Split(',');
		// Every row expects a fullscreen ad first, ahead of the flagged networks.
		Assert.Equal(new[] { "fullscreen" }.Concat(want), ads);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void BarManagerPlacesTheBarsForEachAdEnableMode(int mode)
	{
		BootWith("StageSelect", ("adEnable", mode));
		BarManager bar = Play.Get<BarManager>();
		// Modes 2 and 3 put the bottom bar at BottomPos_y and the others at 0. Modes 1 and 3 place
		// the top ad view at (320, 1136, 0), and modes 2 and 3 the bottom ad view at (320, 0, 0).
		// So mode 3 uses both views and mode 0 neither.
		float barY = mode >= 2 ? bar.BottomPos_y : 0;
		Assert.Equal(new Vector3(320, barY, 0), bar.BottomBar.transform.position);
		Assert.Equal(mode == 1 || mode == 3, bar.AdViewTop.transform.position.Equals(new Vector3(320, 1136, 0)));
		Assert.Equal(mode >= 2, bar.AdViewBottom.transform.position.Equals(new Vector3(320, 0, 0)));
	}

	[Fact]
	public void MenuBarTapHidesTheAdViewsOfItsModeAndOpensTheMenu()
	{
		BootWith("StageSelect", ("adEnable", 3));
		MenuBarManager menu = Play.Get<MenuBarManager>();
		// With adEnable 3 the tap must hide the icon, then the top view, then the bottom view, and
		// no other [ad] line may appear.
		string output = Play.Do("wait 13.1", "tap MenuBarManager");
		Assert.True(menu.MenuBg.activeSelf);
		Assert.Equal(new[] { "[ad] icon AdWebViewIcon hide", "[ad] view AdViewTop hide", "[ad] view AdViewBottom hide" }, output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[ad]")));
		// A second tap on the same bar closes the menu again.
		Play.Do("tap MenuBarManager");
		Assert.False(menu.MenuBg.activeSelf);
	}

	[Fact]
	public void TheImobileBannerOfASpotIsMadeOnceThenShownAndHiddenByItsView()
	{
		Play.Boot("Stage05");
		string output = Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call PreMenuOpen", "wait 1", "call PreMenuClose");
		// Only show and view lines count; each show line ends with the id of the view it made.
		string[] imobile = output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[imobile] show") || l.StartsWith("[imobile] view")).ToArray();
		// the plug-in's view ids go on counting from the runs before
		int v = int.Parse(imobile[0].Substring(imobile[0].LastIndexOf(' ') + 1));
		// Tap and back each make one BANNER view, v and v+1. Opening the menu hides both and makes
		// a MEDIUM_RECTANGLE view v+2. Closing the menu shows the two banners again and hides v+2,
		// with no new view made.
		Assert.Equal(new[] {
			$"[imobile] show BANNER  CENTER BOTTOM -> view {v}", $"[imobile] show BANNER  CENTER BOTTOM -> view {v + 1}",
			$"[imobile] view {v} hide", $"[imobile] view {v + 1} hide", $"[imobile] show MEDIUM_RECTANGLE  CENTER BOTTOM -> view {v + 2}",
			$"[imobile] view {v} show", $"[imobile] view {v + 1} show", $"[imobile] view {v + 2} hide" }, imobile);
	}

	[Fact]
	public void StageToolbarsSitOnTheBannerAndTheSavedHeights()
	{
		// With toolpos 7 and cursorpos 3 the anchors' pixel offsets are 8 and 4. With tool_top 50
		// and tool_bottom 20 the toolbar anchors end at -634 and 196.
		BootWith("Stage01", ("toolpos", 7), ("cursorpos", 3), ("tool_top", 50), ("tool_bottom", 20));
		Assert.Equal(new Vector3(320, 0, 0), Play.Obj("FooterBannerBase").transform.position);
		Assert.Equal(new Vector3(320, 1136, 0), Play.Obj("HeaderBannerBase").transform.position);
		Assert.Equal(new Vector3(320, 1136, 0), Play.Obj("TopToolbar").transform.position);
		Assert.Equal(8f, Play.Obj("BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		Assert.Equal(4f, Play.Obj("BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		UI_Toolbar tool = Play.Get<UI_Toolbar>();
		Assert.Equal(-634, tool.top.obj.GetComponent<UI2DSprite>().bottomAnchor.absolute);
		Assert.Equal(196, tool.bottom.obj.GetComponent<UI2DSprite>().topAnchor.absolute);
	}

	[Fact]
	public void ADragLeavesTouchEffectsThatGoAway()
	{
		Play.Boot("Stage02");
		Play.Do("drag Scrub 0 -300");
		// One drag leaves two effects, named from TouchEffect1, each under the ParticleCamera
		// object; five seconds later none is left.
		GameObject[] effects = EngineLoop.Objects.Where(o => o.name.StartsWith("TouchEffect")).ToArray();
		Assert.Equal(new[] { "TouchEffect1", "TouchEffect2" }, effects.Select(o => o.name));
		Assert.All(effects, o => Assert.Equal("ParticleCamera", o.transform.parent.gameObject.name));
		Play.Do("wait 5");
		Assert.DoesNotContain(EngineLoop.Objects, o => o.name.StartsWith("TouchEffect"));

		// more than ten effects at once: the names come round again while the first are alive
		Play.Do(Enumerable.Repeat("drag Scrub 0 -300", 6).ToArray());
		// A 5.1-second wait must clear every effect, including those that reused a name while an
		// earlier one still lived.
		Play.Do("wait 5.1");
		Assert.DoesNotContain(EngineLoop.Objects, o => o.name.StartsWith("TouchEffect"));
	}

	[Fact]
	public void AScrubFadesItsSprite()
	{
		Play.Boot("Stage02");
		// The intro is closed first with tap then back; a 1000-pixel drag must bring the scrub
		// sprite's alpha below 0.2.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "drag Scrub 0 -1000");
		Assert.True(Play.Obj("Scrub").GetComponent<SpriteRenderer>().color.a < 0.2f);
	}

	[Fact]
	public void ASwipeOnTheSwipeAreaGivesItsDirection()
	{
		Play.Boot("Stage02");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "swipe left");
		// swipe_area keeps the last direction as a lowercase word.
		Assert.Equal("left", Play.Get<ZombieBattle>().swipe_area.swipe);
	}

	[Fact]
	public void HintViewsLoadTheWebHintAndTheDownloadedOne()
	{
		Play.Boot("Stage05");
		// HintWebView.Init takes the stage number, which the loaded hint address carries as
		// stage=5 next to the os, adenable and answer settings.
		string output = Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call PreHintOpen", "call HintWebView.Init 5", "call HintWebView.Show");
		Assert.Contains("[webview] load " + ServerExamination.BaseURL + "/hint.php?os=android&stage=5&adenable=adon&answer=on", output);
		Assert.Contains("[webview] show", output);
		Assert.True(HintWebView.IsView);
		// TextUpdate with a hint name hides Editor_Button and fills Textlabel with that hint's
		// first two param texts joined by a newline.
		Play.Do("call UIHintView.Init", "call UIHintView.TextUpdate Hint_020_5");
		Assert.False(Play.Obj("Editor_Button").activeSelf);
		// The expected text is read from the HintSetting resource rather than written into the
		// test.
		HintSetting.Param[] hint = Resources.Load<HintSetting>("HintSetting").data.First(d => d.name == "Hint_020_5").param;
		Assert.Equal(hint[0].text + "\n" + hint[1].text, Play.Obj("Textlabel").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// From st05, code 1 reloads st05, 2 loads st06, 3 loads StageSelect, 4 loads Result and 5
	/// loads Title. Each case first saves, which sets MyScore to 5 and ClearStage5 to "Clear".
	/// </summary>
	[Theory]
	[InlineData(1, "st05")]
	[InlineData(2, "st06")]
	[InlineData(3, "Sys.StageSelect")]
	[InlineData(4, "Result")]
	[InlineData(5, "Sys.Title")]
	public void StageManagerSavesAndMovesByItsCodes(int code, string scene)
	{
		Play.Boot("st05");
		Play.Do("call StageManager.StageSave", "call StageManager.SceneMove " + code);
		Assert.Equal(5, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage5"));
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void DoorRefusesUntilClearedThenOpens()
	{
		Play.Boot("st05");
		GameObject door = Play.Obj("Door");
		// With the flag false the door answers with a line on the up screen (SerifuUp), throws
		// nothing and keeps its collider.
		string output = Play.Do("call Flg false", "call DoorMove");
		Assert.Equal("SerifuUp", Play.Get<GameManager>().up_screen.now_up);
		Assert.DoesNotContain("Exception", output);
		Assert.True(door.GetComponent<Collider>().enabled);

		// ClearObj's collider is switched off first, so that seeing it enabled again shows the
		// door opening did it.
		Play.Obj("ClearObj").GetComponent<Collider>().enabled = false;
		// Half a second after opening, the door's collider is off, ClearObj's is on and the named
		// door sound is playing.
		Play.Do("call Flg true", "call DoorMove", "wait 0.5");
		Assert.False(door.GetComponent<Collider>().enabled);
		Assert.True(Play.Obj("ClearObj").GetComponent<Collider>().enabled);
		Assert.True(Play.Get<SoundManager>().IsPlaySE("ドアが開く音"));
	}

	[Fact]
	public void MenuBtnGoesHomeOrToStageSelect()
	{
		Play.Boot("StageSelect");
		// HomeBtnGo destroys the web-view ad icon and loads Title.
		string output = Play.Do("wait 13", "tap MenuBarManager", "call HomeBtnGo", "wait 1");
		Assert.Contains("[ad] icon AdWebViewIcon destroy", output);
		Assert.Equal("Title", Application.loadedLevelName);
		// The scene is booted again so that the SelectBtnGo path starts from a fresh StageSelect.
		Play.Boot("StageSelect");
		Play.Do("wait 13", "tap MenuBarManager", "call SelectBtnGo", "wait 1");
		Assert.Equal("StageSelect", Application.loadedLevelName);
	}

	[Fact]
	public void CapTestWritesItsScreenshotCall()
	{
		Play.Boot("Title");
		// The screenshot is written to screenshotz.png directly under Application.dataPath.
		Assert.Contains("[screenshot] " + Application.dataPath + "/screenshotz.png", Play.Do("call ScreenShot"));
	}
}
