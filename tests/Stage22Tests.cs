using Xunit;

/// <summary>
/// Stage 22: the cursor window and its OK check, played through the host.
/// </summary>
public class Stage22Tests
{
	[Fact]
	public void OkRefusesTheCursorElsewhereAndClearsAtFifteenThirty()
	{
		Play.Boot("Stage22");
		Play.Do("wait 5", "call PreTapBtn", "call PreBackBtn", "tap St22_Usb", "call PreBackBtn",
			"call PreCenterMove", "call PreTapBtn", "call PreBackBtn", "tap St22_PC",
			"call PreItemMenuToggle", "call ItemPush Use_Item0", "call PreItemMenuToggle", "tap St22_Up_PC", "call PreTapBtn", "wait 5.2", "call PreTapBtn");
		SerifuManager serifu = Play.Get<SerifuManager>();
		Assert.True(Play.Obj("St22_Window_01").activeSelf);

		// 102 px right: reading 25,00
		Play.Do("drag St22_Cursor 102 0", "tap St22_Btn_Ok");
		Assert.Equal("St22_Btn_Ok2", serifu.text_data);
		Assert.True(Play.Obj("St22_Window_01").activeSelf);

		// from there to local (-0.38, 0.22): reading 15,30
		Play.Do("wait 1.1", "drag St22_Cursor -40 122", "tap St22_Btn_Ok");
		Assert.Equal("St22_Btn_Ok", serifu.text_data);
		Assert.False(Play.Obj("St22_Window_01").activeSelf);
		Assert.True(Play.Obj("St22_Window_02").activeSelf);
	}
}
