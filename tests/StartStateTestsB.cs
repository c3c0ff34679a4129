using Xunit;

/// <summary>
/// Stages 7 to 12 start as their code expects: tried out of order through the host.
/// </summary>
public class StartStateTestsB
{
	[Fact]
	public void TheFlashlightSwitchWaitsForTheBattery()
	{
		Play.Boot("Stage12");
		Play.Do("wait 6.2", "call PreTapBtn", "call PreBackBtn", "tap St12_Flash", "call PreTapBtn", "call PreBackBtn",
			"tap St12_Rubble", "call PreTapBtn", "call PreBackBtn", "tap St12_Buttery", "call PreBackBtn",
			"call PreItemMenuToggle", "call ItemPush Use_Item0", "call ItemPush Use_Item0", "call PreItemMenuToggle", "tap St12_Flash_Btn");
		// the switch's collider is on only once the battery is in
		Assert.False(Play.Obj("St12_Up_Light").activeSelf);

		Play.Do("call PreItemMenuToggle", "call ItemPush Use_Item1", "call PreItemMenuToggle", "tap St11_Up_Toy_02", "tap St12_Flash_Btn");
		Assert.True(Play.Obj("St12_Up_Light").activeSelf);
	}

	[Fact]
	public void TheDuctButtonsAreOnlyInTheDuct()
	{
		Play.Boot("Stage12");
		Play.Do("wait 6.2", "call PreTapBtn", "call PreBackBtn");
		foreach (string b in new[] { "1", "2", "3", "3", "1" })
		{
			Play.Do("tap St12_Btn_0" + b, "wait 0.7");
		}
		Assert.False(Play.Obj("St12_Tag").activeSelf);
	}
}
