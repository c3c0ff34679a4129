/*
 * Runs one puzzle stage. Gimmic maps each tapped object name to dialogue, item pickups and item
 * use, while BackBtnAction acts on flags set earlier. Items chain through slots: the slot-3 scoop
 * is spent on the card, which arrives in slot 1 and is spent on the shutter button, and the
 * umbrella gives the slot-2 key that is spent on the box. The flags umbrella_open, clear_input and
 * clear_flg are set in Gimmic or St19_InputSwitch and acted on by the next BackBtnAction, so
 * rewards and the stage clear come on a later back press.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ManagerSt19 : GameManager {


	// 固有
	//---------------------------------

	bool intro_flg;

	public GameObject st19_card;			// カード
	public GameObject st19_scoop;			// スコップ

	bool umbrella_open;						// 傘開いているか
	public GameObject st19_umbrella;		// ぐちゃぐちゃ傘
	public GameObject st19_umbrella_open;	// 開く

	public GameObject st19_box_on;			// 設置ボックスクリック判定
	public GameObject st19_inputswitch;		// 番号入力 - 4896

	public GameObject st19_input_mark;		// スイッチカーソル
	public GameObject[] st19_input_btn;		// ボタンオブジェクト
	public Vector3[] st19_mark_pos;			// 位置
	/// <summary>
	/// Index into st19_mark_pos, kept within 0..9 by the reflection in St19_InputSwitch, so that
	/// array needs at least ten entries.
	/// </summary>
	int st19_mark_state;					// 現在位置
	/// <summary>
	/// True while the cursor moves downward: it is set when the cursor bounces off 9 and cleared
	/// when it bounces off 0.
	/// </summary>
	bool st19_pos_flip;						// 反対方向へ戻る

	/// <summary>
	/// 0 before the code is found. It becomes 1 when St19_InputSwitch lands on 2, and 2 once the
	/// next back press has shown St19_Box4.
	/// </summary>
	int clear_input;						// クリア
	public GameObject st19_up_box;			// うえのはこ
	public GameObject st19_open_box;		// あいたはこ

	public GameObject st18_vine_cut;		// ツタのはさみかかったあと

	public SpriteController st19_sign;			// 標識
	public SpriteController st19_sign_dummy;	// 標識ダミー

	public GameObject st19_shutter_btn;	// シャッターボタン


	//---------------------------------


	// 初期化
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro");
	}

	// ギミックのスイッチ
	//---------------------------------
	public override void Gimmic(string Name) {
		base.Gimmic (Name);

		switch (Name) {
	
		// 葉っぱ
		case "St18_Vine_Cut":
			SerifuShow ("St18_Vine_Cut");
			break;

		// カード
		case "St19_Card":
			// The card can only be taken with the slot-3 scoop selected, and taking it also hides
			// st18_vine_cut.
			if ( item.state == "Item3_use" ) {
				ItemUse (3);
				st19_card.SetActive (false);
				UpscreenClose ();
				st18_vine_cut.SetActive (false);		// ツタのところの葉っぱがなくなっている
				ItemGet(1, "st19_item_card");
				SerifuShow ("St19_Card");
			} else {
				SerifuShow ("St19_Card2");
			}
			break;
	
		// スコップ
		case "St19_Scoop":
			st19_scoop.SetActive (false);
			ItemGet(3, "st19_item_scoop");
			SerifuShow ("St19_Scoop");
			break;
	

		// 傘
		case "St19_Umbrella":
			SerifuShow ("St19_Umbrella");
			break;
	
		// 上画面の傘
		case "St19_Up_Umbrella":
			SerifuShow ("St19_Up_Umbrella");
			break;
	
		// レバーをあげるボタン
		case "St19_Handle_Btn":
			SerifuShow ("St19_Handle_Btn");
			st19_umbrella_open.SetActive (false);
			umbrella_open = true;
			break;

		// シャッターあげるやつ
		case "St19_Shutter_Btn":
			// Success sets clear_flg and changes both signs, but the stage clear itself starts in
			// the next BackBtnAction. Once clear_flg is set, tapping without the item shows
			// nothing.
			if ( item.state == "Item1_use" ) {
				ItemUse (1);
				SerifuShow ("St19_OpenShutter");
				st19_sign.ChangeNum(1);
				st19_sign_dummy.ChangeNum(1);
				clear_flg = true;
			} else if ( !clear_flg ) {
				SerifuShow ("St19_Shutter_Btn");
			}
			break;
	
		// ナンバー入力
		case "St19_InputSwitch":
			SerifuShow ("St19_InputSwitch");
			break;
	
		// 数字かけた箱
		case "St19_Box":
			if ( clear_input == 2 ) {
				SerifuShow ("St19_Box4");
			} else {
				SerifuShow ("St19_Box");
			}
			break;
	
		// ふたした箱
		case "St19_Box_On":
			if ( item.state == "Item2_use" ) {
				ItemUse (2);
				SerifuShow ("St19_Box2");
				// Showing the sprite while disabling the collider leaves the box unclickable after
				// placement, and the input switch appears.
				st19_box_on.GetComponent<SpriteRenderer> ().enabled = true;
				st19_box_on.GetComponent<Collider> ().enabled = false;
				st19_inputswitch.SetActive (true);
			} else {
				SerifuShow ("St19_Box3");
			}
			break;

		case "St19_Btn_01":
			St19_InputSwitch (3);
			break;

		case "St19_Btn_02":
			St19_InputSwitch (4);
			break;

		// 上で鍵探し探索後
		case "St18_Bulge":
			SerifuShow ("St18_Bulge");
			break;
		}
	
	}
	//---------------------------------

	// 番号入力
	void St19_InputSwitch(int num) {
		// Button 01 moves the cursor by 3 and button 02 by 4, in the current direction.
		if (!st19_pos_flip) {
			st19_mark_state += num;
		} else {
			st19_mark_state -= num;
		}

		// Out-of-range values are reflected back. From 8, +4 gives 12, which becomes 9 - 3 = 6 and
		// reverses direction. From 1 while reversed, -4 gives -3, which becomes 3 and moves
		// forward again. A single step of at most 4 from 0..9 always lands back in 0..9.
		if (st19_mark_state > 9) {
			st19_mark_state = 9 - (st19_mark_state - 9);
			st19_pos_flip = true;
		} else if (st19_mark_state < 0) {
			st19_mark_state *= -1;
			st19_pos_flip = false;
		} 

		st19_input_mark.transform.localPosition = st19_mark_pos [st19_mark_state];	// 位置

		// 2の位置でストップ
		if (st19_mark_state == 2) {
			SerifuShow ("St19_InputSwitch2");
			st19_input_btn [0].GetComponent<Collider> ().enabled = false;
			st19_input_btn [1].GetComponent<Collider> ().enabled = false;
			st19_up_box.SetActive (false);
			st19_open_box.SetActive (true);
			clear_input++;
		}
	}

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

		// The first back press after Start restores the top toolbar that Start hid.
		if (!intro_flg) {
			intro_flg = true;
			ui.tool.top.obj.SetActive (true);
		}
		if (clear_flg) {
			UpscreenClose ();
			StartCoroutine (StageClear ());
		}

		// 傘
		if (umbrella_open) {
			umbrella_open = false;
			st19_umbrella.SetActive (false);
			UpscreenClose ();
			ItemGet (2, "st19_item_key");
			SerifuShow ("St19_Key");
		} else if ( clear_input == 1 ) {		// はこ
			clear_input++;
			SerifuShow ("St19_Box4");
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


}
