using Xunit;

/// <summary>
/// Stages 19 to 23 start as their code expects, played out of order through the host.
/// </summary>
public class StartStateTestsD
{
	[Fact]
	public void MedicalRecordOpensOnlyAfterTheShutterIsRaised()
	{
		Play.Boot("Stage20");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St20_Medical_Record");
		Assert.NotEqual("St20_Medical_Record", Play.Get<SerifuManager>().text_data);

		Play.Do("tap Cmn_Shutter_Switch", "wait 1.2", "tap St20_Medical_Record");
		Assert.Equal("St20_Medical_Record", Play.Get<SerifuManager>().text_data);
	}

	[Fact]
	public void CursorButtonsSitInTheSwitchCloseUpThatOpensAfterTheKey()
	{
		Play.Boot("Stage19");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St19_InputSwitch",
			"tap St19_Btn_01", "tap St19_Btn_01", "tap St19_Btn_01", "tap St19_Btn_01", "tap St19_Btn_02");
		Assert.False(Play.Obj("St19_Open_Box").activeSelf);
	}
}
