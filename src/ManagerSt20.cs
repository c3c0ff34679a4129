/*
 * Runs another puzzle stage through Gimmic, which maps tapped object names to dialogue, item
 * pickups and item use, and through BackBtnAction, which finishes steps on the next back press.
 * Scissors in slot 1 remove the bulge to reveal the watch. They also take the watch plate into
 * slot 2, which is spent on the hint board. Three dials turn through twelve angles, and solving
 * the Quest_ToggleObject selection shows the ramp. After that, one back press sets clear_flg and
 * the press after it starts the stage clear. The medical record's collider follows the shutter
 * position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ManagerSt20 : GameManager {


	// 固有
	//---------------------------------

	bool intro_flg;

	public GameObject st20_medical_record;		// カルテ
	public GameObject[] st20_up_medical_record;	// あとから挿絵で表示
	/// <summary>
	/// False shows page 0 of st20_up_medical_record and true shows page 1, so the array needs two
	/// entries.
	/// </summary>
	bool st20_up_medical_record_state;			// ボタンで切り替え

	public GameObject st20_scissors;			// はさみ

	public GameObject st20_watch;				// はかりのぎゃるぎゃる
	public GameObject st18_bulge;				// まえのステージでかくれたでっぱり

	public GameObject st20_up_watch;			// 上はのやつ
	public GameObject st20_up_hint;				// ヒントボード

	// ダイアル
	public Vector3[] st20_dial_pos;				// ダイヤルアングル
	public GameObject[] st20_dial;				// ダイヤルオブジェ
	/// <summary>
	/// One step count per dial, cycling through 0..11 and used to index st20_dial_pos.
	/// </summary>
	int[] st20_dial_state = new int[3];			// 現在の値

	public Quest_ToggleObject st20_select;
	public GameObject st20_ramp;				// 階段出現

	/// <summary>
	/// Set by InputAfter and cleared by the next BackBtnAction, which turns it into clear_flg.
	/// </summary>
	bool clear_input;

	//---------------------------------


	// 初期化
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro");

	}

	// ギミックにスイッチ
	public override void Gimmic(string Name) {
		base.Gimmic (Name);

		switch (Name) {
	
		// 挿絵
		case "St20_Medical_Record":
			SerifuShow ("St20_Medical_Record");
			break;
	
		// 挿絵
		case "St20_Up_Medical_Record":
			St20_MedicalRecordToggle ();
			break;
	
		// はさみが見つかる
		case "St20_Scissors":
			st20_scissors.SetActive (false);
			ItemGet(1, "st20_item_scissors");
			SerifuShow ("St20_Scissors");
			break;
	
		// はかりの針
		case "St20_WatchPlate":
			// Unlike the hint board case, no ItemUse call follows here for the selected slot-1
			// item.
			if (item.state == "Item1_use") {
				UpscreenClose ();
				ItemGet(2, "st20_item_watch_plate");
				st20_medical_record.SetActive (false);
				SerifuShow ("St20_WatchPlate");
			}
			break;
	
		// ステージ上のでっぱり
		case "St18_Bulge":
			if (item.state == "Item1_use") {
				st18_bulge.SetActive (false);
				st20_watch.SetActive (true);
				SerifuShow ("St18_Bulge");
			} else {
				SerifuShow ("St18_Bulge2");
			}
			break;
	
		// はかり
		case "St20_Watch":
			ItemGet(3, "st20_item_watch");
			st20_watch.SetActive (false);
			SerifuShow ("St20_Watch");
			break;
	
		// ヒントボード
		case "St20_Up_Hint":
			if ( item.state == "Item2_use" ) {
				ItemUse (2);
				st20_up_hint.GetComponent<SpriteController>().ChangeNum(1);
				st20_up_watch.GetComponent<SpriteController>().ChangeNum(1);
				SerifuShow ("St20_Up_Hint");
			}
			break;

		case "St20_Btn_01":
			AudioController.Play ("btn_tenkey");
			St20_Dial (0);
			break;
	
		case "St20_Btn_02":
			AudioController.Play ("btn_tenkey");
			St20_Dial (1);
			break;
	
		case "St20_Btn_03":
			AudioController.Play ("btn_tenkey");
			St20_Dial (2);
			break;

		case "St20_InputSelect":
			SerifuShow ("St20_InputSelect");
			break;
	
		}

		// セレクト
		if (Name.Contains ("InputSelect_0")) {
			int num;
			int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
			st20_select.ToggleInput (num-1);
			st20_select.ToggleCheck ();
			if (st20_select.input_state == "input_clear") {
				InputAfter ();
			}
		}

	}

	// カルテ表示切り替え
	public void St20_MedicalRecordToggle() {
		if (!st20_up_medical_record_state) {
			SerifuShow ("St20_Up_Medical_Record2");
			st20_up_medical_record [1].SetActive (true);
			st20_up_medical_record [0].SetActive (false);
			st20_up_medical_record_state = true;
		} else {
			st20_up_medical_record [0].SetActive (true);
			st20_up_medical_record [1].SetActive (false);
			st20_up_medical_record_state = false;
		}
	}

	// ダイアル
	void St20_Dial(int num) {
		// Wraps after twelve positions, so the press after 11 returns to 0 and st20_dial_pos needs
		// twelve entries.
		if (st20_dial_state [num] == 11) {
			st20_dial_state [num] = 0;
		} else {
			st20_dial_state [num]++;
		}

		st20_dial [num].transform.localEulerAngles = st20_dial_pos [st20_dial_state [num]];
	}


	// セレクト後
	void InputAfter() {
		st20_ramp.SetActive (true);
		SerifuShow ("St20_InputSelect2");
		clear_input = true;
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

		if (!intro_flg) {
			intro_flg = true;
			ui.tool.top.obj.SetActive (true);
		}
		// This check runs before clear_input is converted below, so the clear_flg set there starts
		// StageClear only on the following back press.
		if (clear_flg) {
			UpscreenClose ();
			StartCoroutine (StageClear ());
		}
		// Closing the flipped medical record comes first. While it shows page 1, a back press only
		// resets it, and clear_input waits for a later press.
		if (st20_up_medical_record_state) {
			st20_up_medical_record[0].SetActive (true);
			st20_up_medical_record[1].SetActive (false);
			st20_up_medical_record_state = false;
		} else if (clear_input) {
			clear_flg = true;
			clear_input = false;
			UpscreenClose ();
			ui.tool.top.obj.SetActive (false);
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St20_PowerOn");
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
	}
	//---------------------------------

	// シャッターコントローラーから呼ばれる
	//---------------------------------
	public override IEnumerator Shutter_Move(string mode) {
		yield return StartCoroutine (base.Shutter_Move (mode));

		// あげ状態でタッチ判定ON
		if (mode == "up") {
			st20_medical_record.GetComponent<Collider> ().enabled = true;
		// さげ状態で判定OFF
		} else if (mode == "down") {
			st20_medical_record.GetComponent<Collider> ().enabled = false;
		}
	}
	//---------------------------------


}
