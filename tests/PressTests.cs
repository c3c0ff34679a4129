/*
 * Checks that a command reaches a button only where a player could press it: a press on a hidden
 * button, one whose collider is off, or one under the fade prints refused and changes nothing.
 * Each test shows the refusal first and then the same press accepted once the button can be
 * reached.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A button press reaches the game only where a player could press it, played through the host.
/// </summary>
public class PressTests
{
	[Fact]
	public void AHiddenButtonIsRefusedUntilItShows()
	{
		Play.Boot("Result");
		Assert.Contains("refused", Play.Do("wait 1", "call GoHome", "wait 2"));
		Assert.Equal("Result", Application.loadedLevelName);

		// wait 8 and ReviewClose make the home button reachable, so the same GoHome now loads
		// Title.
		Play.Do("wait 8", "call ReviewClose", "call GoHome", "wait 2");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void AButtonWithItsColliderOffOrUnderTheFadeIsRefused()
	{
		Play.Boot("StageSelect");
		Play.Do("call PageNext Page_Next_0", "wait 2");
		Assert.Contains("refused", Play.Do("call PreSelect StageBox_1", "wait 2"));
		Assert.Equal("StageSelect", Application.loadedLevelName);

		Play.Do("call PageBack Page_Back_0", "wait 2", "call PreSelect StageBox_1");
		// During the load that PreSelect started, the home press is refused, and Stage01 still
		// loads.
		Assert.Contains("refused", Play.Do("call PreHome"));
		Play.Do("wait 2");
		Assert.Equal("Stage01", Application.loadedLevelName);
	}

	[Fact]
	public void APressRunsEveryMethodItsButtonNames()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose");
		string press = Play.Do("call PreMenuOpen");
		Assert.True(Play.Obj("UI_Menu_Obj").activeSelf);
		// A single press runs every method its button names: the menu opens and the banner hides,
		// and a later open prints rectangle show.
		Assert.Contains("banner hide 下段バナー", press);

		Play.Do("call TutorialMenuClose", "call PreMenuClose");
		Assert.Contains("rectangle show", Play.Do("call PreMenuOpen"));
	}
}
