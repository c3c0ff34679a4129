/*
 * Runs a stage that mixes scripted zombie fights with item puzzles. Two counters order the events.
 * intro_flg advances on the first three back presses, which start the zombie reveal, then a zombie
 * show and battle, then the shutter closing. zombie_cnt advances on each BattleEvent call,
 * starting the next show and battle and finally revealing the crutch. The slot-1 crutch frees the
 * nameplate into slot 2, and solving the selection reveals the spray. Spending the spray at the
 * duct sets clear_flg, so the next back press starts the stage clear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ManagerSt21 : GameManager {


	// 固有
	//---------------------------------

	int intro_flg;

	/// <summary>
	/// Counts BattleEvent calls: 0 and 1 start further zombie shows, 2 reveals the crutch, and
	/// later calls do nothing here.
	/// </summary>
	int zombie_cnt;

	public GameObject st21_crutc;		// うつぎに
	public GameObject st21_nameplate;	// ねーむぷれーと
	public GameObject st21_spray;		// まりのおくすり

	public GameObject st21_zombie;
	public GameObject st21_elevator_open;

	public SpriteController st21_up_nameplate;	// うえでめのやつ
	bool st21_nameplate_state;		// しかくけど

	public Quest_ToggleObject st21_select;
	public GameObject st21_select_dummy;

	/// <summary>
	/// 1 after the selection is solved, and 2 once the next back press has shown St21_Box2, which
	/// St21_Box then repeats.
	/// </summary>
	int clear_input;

	//---------------------------------


	// 初期化
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		ui.tool.top.obj.SetActive (false);	
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro");

		// Sets all three entries of the selection's input_num to 2 after base.Start has run.
		st21_select.input_num [0] = 2;
		st21_select.input_num [1] = 2;
		st21_select.input_num [2] = 2;
	}

	// ギミックにスイッチ
	public override void Gimmic(string Name) {
		base.Gimmic (Name);

		switch (Name) {
	
		// 上木
		case "St21_Crutc":
			st21_crutc.SetActive (false);
			ItemGet(1, "st21_item_crutch");
			SerifuShow ("St21_Crutc");
			break;
	
		// 上木
		case "St21_Spray":
			st21_spray.SetActive (false);
			ItemGet(3, "st21_item_spray");
			SerifuShow ("St21_Spray");
			break;
	
		// ねーむぷれーと
		case "St21_Nameplate":
			// Without the crutch selected, the upper screen opens with a different line instead.
			if ( item.state == "Item1_use" ) {
				ItemUse (1);
				st21_nameplate.SetActive (false);
				ItemGet(2, "st21_item_nameplate");
				SerifuShow ("St21_Nameplate");
			} else {
				UpscreenShow ("TextUp", "Upscreen");
				SerifuShow ("St21_Nameplate2");
			}
			break;
	
		// ねーむぷれーとはっけんご
		case "St21_Up_Nameplate":
			St21_NameplateToggle ();
			break;

		// 箱
		case "St21_Box":
			if ( clear_input == 2 ) {
				SerifuShow ("St21_Box2");
			} else {
				SerifuShow ("St21_Box");
			}
			break;

		case "St21_InputSelect":
			SerifuShow ("St21_InputSelect");
			break;
	
		// スプレーガン
		case "Cmn_Hospital_DuctIn":
			// Spending the spray starts UseSpray, which locks the screen for two seconds before
			// setting clear_flg.
			if (item.state == "Item3_use") {
				ItemUse (3);
				StartCoroutine (UseSpray ());
			}
			break;
	
		case "St21_Shutter":
			SerifuShow ("St21_Shutter");
			break;
		}

		// セレクト
		if (Name.Contains ("InputSelect_0")) {
			int num;
			int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
			st21_select.ToggleInput (num-1);
			st21_select.ToggleCheck ();
			if (st21_select.input_state == "input_clear") {
				InputAfter ();
			}
		}
	}

	// ネームプレート梯子
	void St21_NameplateToggle() {
		if (!st21_nameplate_state) {
			SerifuShow ("St21_Up_Nameplate");
			st21_up_nameplate.ChangeNum (1);
			st21_nameplate_state = true;
		} else {
			st21_up_nameplate.ChangeNum (0);
			st21_nameplate_state = false;
		}
	}

	// ゾンビイベ
	IEnumerator ZombieEvent() {
		// Shows the zombie and the open elevator and waits one second. It then hides the blocker
		// and shows the bottom toolbar before the next dialogue.
		ChangeScreenLock (true);
		st21_zombie.SetActive (true);
		st21_elevator_open.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		screen.blocker.SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro2");
	}

	/// <summary>
	/// Waits for ZombieShow with the given number to finish, then unlocks and calls StartBattle(2,
	/// 2.0f). ZombieEvent3 does the same with 6 and StartBattle(1, 10.0f).
	/// </summary>
	IEnumerator ZombieEvent2(int num) {
		ChangeScreenLock (true);
		yield return StartCoroutine (commons.zombie.ZombieShow (num));
		ChangeScreenLock (false);
		StartBattle (2, 2.0f);
	}

	IEnumerator ZombieEvent3() {
		ChangeScreenLock (true);
		yield return StartCoroutine (commons.zombie.ZombieShow (6));
		ChangeScreenLock (false);
		StartBattle (1, 10.0f);
	}

	// 家で振り落としたときにシャッター閉まる
	IEnumerator ZombieEvent4() {
		AudioController.Play ("shutter");
		yield return StartCoroutine (Shutter_Move ("down"));
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro4");
	}

	// スプレー使用
	IEnumerator UseSpray() {
		ChangeScreenLock (true);
		yield return new WaitForSeconds (2.0f);
		ChangeScreenLock (false);
		clear_flg = true;
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St21_SprayUse");
	}

	// セレクト後
	void InputAfter() {
		SerifuShow ("St21_InputSelect2");
		st21_select_dummy.SetActive (false);
		st21_spray.SetActive (true);
		clear_input++;
	}
	//---------------------------------




	

	// セリフ内容に呼応して進行するギミック
	//---------------------------------
	public override void TextAction(string eve) {
		base.TextAction (eve);
	}
	//---------------------------------


	// 戻る
	//---------------------------------
	public override void BackBtnAction() {
		base.BackBtnAction ();

		if (intro_flg == 0) {
			intro_flg++;
			StartCoroutine (ZombieEvent ());
		} else if (intro_flg == 1 ) {
			intro_flg++;
			StartCoroutine (ZombieEvent2(5));
		} else if ( intro_flg == 2) {
			intro_flg++;
			StartCoroutine (ZombieEvent4());
		}

		if (clear_flg) {
			UpscreenClose ();
			StartCoroutine (StageClear ());
		}

		// Any back press resets the nameplate sprite to 0, so the flipped view does not stay once
		// the player goes back.
		if ( st21_nameplate_state ) {
			st21_up_nameplate.ChangeNum(0);
			st21_nameplate_state = false;
		}

		if (clear_input == 1) {
			clear_input++;
			SerifuShow ("St21_Box2");
		}
	}
	//---------------------------------

	// 動画セリフ終了時にギミックの処理
	//---------------------------------
	public override void BgAction(int num) {
		base.BgAction (num);
	}
	//---------------------------------


	// バトル
	//---------------------------------
	protected override void BattleEvent() {
		base.BattleEvent ();

		// ぞんびいべんと
		if (zombie_cnt == 0) {
			zombie_cnt++;
			StartCoroutine (ZombieEvent2 (4));

		} else if (zombie_cnt == 1) {
			zombie_cnt++;
			StartCoroutine (ZombieEvent3 ());

		} else if (zombie_cnt == 2) {
			zombie_cnt++;
			st21_crutc.SetActive (true);
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("Intro3");
		}
	}
	//---------------------------------


}
