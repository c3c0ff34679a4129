/*
 * Plays stages out of their intended order through the Play host to check their start-up state. A
 * tap that comes too early must do nothing, and an object tied to a close-up or a stage must
 * answer only while that close-up or stage is in use. Checks read activeSelf and the "(name is not
 * on screen)" message that Play.Do returns for targets that can't be reached.
 */
using Xunit;

/// <summary>
/// Stages start as their code expects (a collider the code enables later, a close-up's content, a
/// field bound to its tap), played out of order through the host.
/// </summary>
public class StartStateTests
{
	[Fact]
	public void RubbleWhoseColliderTheCodeEnablesLaterWaitsForItsTurn()
	{
		Play.Boot("Stage03");
		// Tapping St03_Rubble_02 before the poster, dust box and first rubble leaves Town_Hydrant
		// hidden; after those taps the same tap shows it.
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialMoveClose", "tap St03_Rubble_02");
		Assert.False(Play.Obj("Town_Hydrant").activeSelf);

		Play.Do("tap Cmn_Town_Poster", "tap St03_Poster", "call PreBackBtn", "tap St03_Town_DustBox", "tap St03_Rubble_01", "tap St03_Rubble_02");
		Assert.True(Play.Obj("Town_Hydrant").activeSelf);
	}

	[Fact]
	public void HandInsideItsCloseUpTakesTheVaccineOnlyWhileItShows()
	{
		Play.Boot("Stage01");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "call TutorialScreenClose", "wait 2.5",
			"tap St01_Vaccine", "call PreTapBtn", "call PreBackBtn",
			"call PreItemMenuToggle", "call ItemPush Use_Item0", "call PreItemMenuToggle", "tap St01_Up_Hand");
		// Tapping the hand with the vaccine selected, before the soldier's close-up, leaves the
		// item in its slot.
		Assert.True(Play.Obj("Use_Item0").activeSelf);

		Play.Do("tap St01_Soldier", "tap St01_Up_Hand");
		Assert.False(Play.Obj("Use_Item0").activeSelf);
	}

	[Fact]
	public void BarricadeFieldHidesTheTappedBarricadeOnceTaken()
	{
		Play.Boot("Stage05");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap Cmn_Town_Fence", "wait 1.1", "call PreTapBtn", "call PreBackBtn");
		Play.Do("tap St02_Barricade_02");
		Assert.True(Play.Obj("Use_Item1").activeSelf);

		// Once the barricade is in slot Use_Item1 and the close-up is left, that barricade can no
		// longer be reached.
		Assert.Contains("(St02_Barricade_02 is not on screen)", Play.Do("call PreBackBtn", "tap St02_Barricade_02"));
	}

	[Fact]
	public void ACommonObjectIsReachedOnlyInAStageThatUsesIt()
	{
		Play.Boot("Stage05");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn");
		// Stage05 can't reach the shutter switch, while Stage00 can, and there a tap shows
		// Blocker.
		Assert.Contains("(Cmn_Shutter_Switch is not on screen)", Play.Do("tap Cmn_Shutter_Switch"));
		Assert.False(Play.Obj("Blocker").activeSelf);

		Play.Boot("Stage00");
		Play.Do("wait 5");
		Assert.False(Play.Obj("Blocker").activeSelf);
		Play.Do("tap Cmn_Shutter_Switch");
		Assert.True(Play.Obj("Blocker").activeSelf);
	}
}
