/*
 * Runs a stage whose goal is to align an on-screen cursor with a target coordinate. After the
 * slot-1 USB is used on the PC, StageUpdate times how long the PC view stays open. Past five
 * seconds it opens the first window and starts copying the cursor position into four digit sprites
 * every frame. Pressing OK with the cursor at (15, 30) sets clear_flg and swaps the windows, and
 * the next back press starts the stage clear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ManagerSt22 : GameManager {


	// 固有
	//---------------------------------

	bool intro_flg;

	bool first_move;

	bool use_usb;
	/// <summary>
	/// Seconds spent on the St22_PC view since the USB was used, reset to 0 whenever another view
	/// is up.
	/// </summary>
	float wait_and_see;		// pc画面みてるのを判定する
	public GameObject st22_usb;
	public GameObject st22_memo;		// まよな

	public GameObject st22_memo_dummy;	// まよなの

	public GameObject st22_up_pc;	// うえのgmmj-

	public GameObject st22_window_01;	// きっど
	public GameObject st22_window_02;	// かんせー

	// gmmj-
	bool clear_cursor;
	int cursor_x;
	int cursor_y;
	public GameObject st22_cursor;		// かーそる

	public SpriteController st22_x10;
	public SpriteController st22_x01;
	public SpriteController st22_y10;
	public SpriteController st22_y01;

	public SpriteController st22_document;

	//---------------------------------


	// 初期化
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro");
	}

	// 常時
	//---------------------------------
	protected override void StageUpdate() {
		base.StageUpdate ();

		// gmmj-
		if (clear_cursor) {
			// Maps the local position to a whole number as (p + 1) * 25, truncated. For example, x
			// = -0.4 gives 0.6 * 25 = 15 and y = 0.2 gives 30, the pair the OK button accepts.
			cursor_x = (int)((st22_cursor.transform.localPosition.x + 1.0f) * 100.0f / 4.0f);
			cursor_y = (int)((st22_cursor.transform.localPosition.y + 1.0f) * 100.0f / 4.0f);

			// Splits each value into tens and ones digits, so 15 shows 1 and 5. Only the last two
			// digits are shown, which means 125 also shows 2 and 5.
			int x10 = cursor_x / 10 % 10;
			int x01 = cursor_x / 1 % 10;
			int y10 = cursor_y / 10 % 10;
			int y01 = cursor_y / 1 % 10;

			st22_x10.ChangeNum (x10);
			st22_x01.ChangeNum (x01);
			st22_y10.ChangeNum (y10);
			st22_y01.ChangeNum (y01);
		}

		// ファイルいれてからごびょうたってキーボードをだす
		if (up_screen.now_up == "St22_PC" && use_usb) {
			wait_and_see += Time.deltaTime;
		}

		// きーぼーどでる前に画面じゃなくなったら
		if (up_screen.now_up != "St22_PC" && use_usb) {
			wait_and_see = 0;
		}

		// pcがみられてmgmmjーでる
		if (wait_and_see > 5.0f && use_usb) {
			wait_and_see = 0;
			use_usb = false;
			st22_up_pc.GetComponent<Collider> ().enabled = false;	// タッチ不可にする
			st22_window_01.SetActive (true);
			clear_cursor = true;
			AudioController.Play ("select_stage");
			SerifuShow ("St22_Up_PC");
		}
	}
	//---------------------------------

	// ギミックにスイッチ
	public override void Gimmic(string Name) {
		base.Gimmic (Name);

		switch (Name) {
	
		// たま
		case "St22_Usb":
			st22_usb.SetActive (false);
			ItemGet(1, "st22_item_usb");
			SerifuShow ("St22_Usb");
			break;

		// える
		case "St22_Memo":
			st22_memo.SetActive (false);
			st22_memo_dummy.SetActive (false);
			ItemGet(2, "st22_item_memo");
			SerifuShow ("St22_Memo");
			break;

		// pc
		case "St22_Up_PC":
			if (item.state == "Item1_use") {
				ItemUse (1);
				// Starts the five-second watch in StageUpdate, whose timer only runs while this
				// flag is set.
				use_usb = true;
				SerifuShow ("St22_Up_PC3");
			} else {
				SerifuShow ("St22_Up_PC2");
			}
			break;

		// みる
		case "St22_PC":
			SerifuShow ("St22_PC");
			break;

		// おっけ-
		case "St22_Btn_Ok":
			AudioController.Play ("select_stage");
			// Compares the last values StageUpdate computed, which only change while clear_cursor
			// is true.
			if (cursor_x == 15 && cursor_y == 30) {
				clear_flg = true;
				clear_cursor = false;
				st22_window_01.SetActive (false);
				st22_window_02.SetActive (true);
				ui.tool.top.obj.SetActive (false);
				SerifuShow ("St22_Btn_Ok");
			} else {
				StartCoroutine (CursorNg ());
			}
			break;


		}


	}
	//---------------------------------

	// セリフ内容に呼応して進行するギミック
	//---------------------------------
	public override void TextAction(string eve) {
		base.TextAction (eve);

		// きめられた
		if (eve == "change_report") {
			st22_document.ChangeNum (1);
		}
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
		if (clear_flg) {
			UpscreenClose ();
			StartCoroutine (StageClear ());
		}
	}
	//---------------------------------

	// 動画セリフ終了時にギミックの処理
	//---------------------------------
	public override void BgAction(int num) {
		base.BgAction (num);

		// next_bgのたびにTextStart呼ばれるから一回しか実行させない
		if (num == 9 && !first_move) {
			first_move = true;
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("Firstmove");
		}
	}
	//---------------------------------

	// バトル
	//---------------------------------
	protected override void BattleEvent() {
		base.BattleEvent ();
	}
	//---------------------------------

	// しーぶいおっけ-しっぱい
	IEnumerator CursorNg() {
		// Blocks input and hides the top toolbar and gimmick button for one second while the
		// failure line shows. It then restores them and returns to the PC line.
		screen.blocker.SetActive (true);
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.btn_gimmic.SetActive (false);
		SerifuShow ("St22_Btn_Ok2");
		yield return new WaitForSeconds (1.0f);
		screen.blocker.SetActive (false);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.btn_gimmic.SetActive (true);
		SerifuShow ("St22_PC");
	}


}
