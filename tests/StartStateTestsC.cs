using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Stages 13 to 18 start as their code expects: tried out of order through the host.
/// </summary>
public class StartStateTestsC
{
	[Fact]
	public void Stage15LidAndLeversWaitForTheCode()
	{
		Play.Boot("Stage15");
		Play.Do("wait 6.2", "call PreTapBtn", "call PreBackBtn");
		GameManager manager = Play.Get<GameManager>();
		GameObject open = Play.Obj("St15_SwitchBoard_Open");

		// the levers sit in the board's open view, the lid's collider is off before the code
		Play.Do("tap St15_SwitchBoard", "tap St15_Lever_01", "tap St15_Lever_02", "tap St15_Lever_03", "tap St15_Up_SwitchBoard", "wait 2");
		Assert.False(open.activeSelf);
		Assert.False(manager.clear_flg);

		// 6-2-4 turns on the collider of the lid that is tapped
		Play.Do(Enumerable.Repeat("tap InputSelect_01", 6).Concat(Enumerable.Repeat("tap InputSelect_02", 2)).Concat(Enumerable.Repeat("tap InputSelect_03", 4)).ToArray());
		Play.Do("call PreTapBtn", "tap St15_Up_SwitchBoard", "tap St15_Lever_01", "tap St15_Lever_02", "tap St15_Lever_03", "wait 2");
		Assert.True(open.activeSelf);
		Assert.True(manager.clear_flg);
	}
}
