/*
 * Runs a stage where a flashlight and battery power a light that opens a duct maze. Pressing the
 * flash button sets light_on, and with it set the duct tap switches to the duct view and hides
 * both toolbars. Each of three buttons appends its digit to move_pos and counts in move_cnt, and
 * after a short fade St12_DuctMove checks the fifth move: "12331" shows the tag and sets
 * duct_clear, while any other sequence resets both and shows the missing dialogue. The next
 * forward press turns duct_clear into clear_flg and the closing Sam talk, and the press after that
 * starts StageClear.
 */
using UnityEngine;
using System.Collections;
//-----------------------
public class ManagerSt12 : GameManager {
	/*Sam会話フラグ(StageManager)======
	sam_talk  SetL11~15
	0:Sam事件パート開始(アイテム使用終了)
	1:事件パート中(パート中)
	=================================*/
	/*Sam会話フラグ(個別設定) ========
	intro_flg	Start~操作可能(次へボタンで進む会話全般)
	0:会話スタート
	1:会話終了
	==============================*/
	//会話フラグ
	private bool intro_flg;
	public GameObject st12_flash;
	public GameObject st12_buttery;
	public GameObject st12_up_flash;
	public GameObject st12_up_btn;
	public GameObject st12_up_light;
	private bool light_on;
	public GameObject st12_rubble;
	public GameObject st12_btns;
	public TweenAlpha st12_black;
	public GameObject st12_tag;
	/// <summary>
	/// Starts as null; appending "1" to a null string in C# yields "1", so the first move needs no
	/// initial value.
	/// </summary>
	private string move_pos;
	private int move_cnt;
	private bool duct_clear;
    //---------------------------------------------
    // シーン開始
    //---------------------------------------------
    protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
		//トップ非表示
		ui.tool.top.obj.SetActive(false);
		//サムからの連絡表示
		StartCoroutine(St12_SamShow());
	}
	//特殊処理+++++++++++++++++++++++++++++++++++++++
	public override void Gimmic(string Name){
		base.Gimmic(Name);
		switch(Name) {
		case "St09_Cargo":
			SerifuShow("St09_Cargo",0,"stage");
			break;
		case "St12_Sam":
			StartCoroutine(St12_SamShow3());
			break;
		case "St12_Shutter":
			SerifuShow("St12_Shutter",0,"stage");
			break;
		case "Cmn_Subway_Map":
			SerifuShow("St12_Subway_Map",0,"stage");
			break;
		case "St12_Duct":
			if(light_on) {
				St12_DuctIn();
			}else {
				SerifuShow("St12_Duct",0,"stage");
			}
			break;
		case "St12_Flash":
			st12_flash.SetActive(false);
			ItemGet(1,"st12_item_flash",true);
			SerifuShow("St12_Flash",0,"stage");
			break;
		case "St12_Buttery":
			st12_buttery.SetActive(false);
			ItemGet(2,"st12_item_buttery",true);
			SerifuShow("St12_Buttery",0,"stage");
			break;
		case "St11_Up_Toy_02" :
			// Using the battery from slot 2 disables the flash collider and enables the button
			// collider, which the St12_Flash_Btn case needs.
			if(item.state=="Item2_use") {
				ItemUse(2);
				SerifuShow("St11_Up_Toy_02",0,"stage");
				st12_up_flash.GetComponent<Collider>().enabled = false;
				st12_up_btn.GetComponent<Collider>().enabled = true;
			}else {
				SerifuShow("St11_Up_Toy_02_Non",0,"stage");
			}
			break;
		case "St12_Rubble" :
			// Clearing the rubble reveals the battery object so the St12_Buttery case can be
			// tapped.
			st12_rubble.SetActive(false);
			st12_buttery.SetActive(true);
			SerifuShow("St12_Rubble",0,"stage");
			break;
		case "St12_Flash_Btn":
			st12_up_btn.GetComponent<TweenPosition>().PlayForward();
			st12_up_btn.GetComponent<Collider>().enabled = false;
			st12_up_light.SetActive(true);
			light_on = true;
			SerifuShow("St12_Flash_Btn",0,"stage");
			break;
		case "St12_Btn_01":
			move_cnt++;
			// For example, taps 1, 2, 3, 3, 1 build "12331" and bring move_cnt to 5.
			move_pos += "1";
			StartCoroutine(St12_DuctMove());
			break;
		case "St12_Btn_02":
			move_cnt++;
			move_pos += "2";
			StartCoroutine(St12_DuctMove());
			break;
		case "St12_Btn_03":
			move_cnt++;
			move_pos += "3";
			StartCoroutine(St12_DuctMove());
			break;
		}
	}
	//テキスト処理========================================
	public override void TextAction(string eve){
		base.TextAction(eve);
	}
	// 進むボタン処理
	public override void BackBtnAction() {
		base.BackBtnAction();
		// Every forward press shows the buttons again and hides Sam, including presses that close
		// dialogues opened in the duct.
		st12_btns.SetActive(true);
		SamHide();
		//クリア処理
		if(clear_flg) {
			// clear_flg is checked before the duct_clear block sets it, so StageClear starts one
			// press later.
			UpscreenClose();
			StartCoroutine(StageClear());
		}
		//ダクト最後のセリフ
		if(duct_clear) {
			duct_clear = false;
			clear_flg = true;
			UpscreenClose();
			ui.tool.top.obj.SetActive(true);
			ui.tool.bottom.obj.SetActive(true);
			//最後のセリフ
			StartCoroutine(St12_SamShow2());
		}
		//最初のセリフ表示後の処理
		if (!intro_flg) {
			intro_flg =true;
			ui.tool.top.obj.SetActive(true);
			SamHide();
		}
	}
	//BG表示処理
	public override void BgAction(int num) {
		base.BgAction(num);
	}
	//バトル処理
	protected override void BattleEvent() {
		base.BattleEvent();
	}
	//サリ固有処理==================================
	//アクション処理++++++++++++++++++++++++++++++++++++
	//セリフ表示
	private IEnumerator St12_SamShow() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
		yield return StartCoroutine(SamShow());
		ui.tool.top.obj.SetActive(false);
	}
	private IEnumerator St12_SamShow2() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St12_Clear",0,"stage");
		yield return StartCoroutine(SamShow());
	}
	private IEnumerator St12_SamShow3() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St12_Sam",0,"stage");
		yield return StartCoroutine(SamShow());
	}
	//ダクト内部
	private void St12_DuctIn() {
		UpscreenChange("St12_Duct_In");
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
	}
	//ダクト外
	private void St12_DuctOut() {
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
	}
	//移動処理
	private IEnumerator St12_DuctMove() {
		// The buttons stay hidden through the 0.6 second fade so the next move waits until the
		// fade ends.
		st12_btns.SetActive(false);
		st12_black.PlayForward();
		yield return new WaitForSeconds(0.3f);
		st12_black.PlayReverse();
		yield return new WaitForSeconds(0.3f);
		// Before the fifth move the buttons simply come back; after it the sequence is judged
		// once.
		if(move_cnt == 5) {
			if( move_pos=="12331") {
				// On success only the bottom toolbar returns here; the top toolbar returns with
				// duct_clear on the next forward press.
				ui.tool.bottom.obj.SetActive(true);
			duct_clear = true;
			st12_tag.SetActive(true);
			SerifuShow("St12_Tag_Find",0,"stage");
			} else {
				// St12_DuctOut restores both toolbars, and the cleared counter and string let a
				// new five-move attempt start.
				St12_DuctOut();
				move_cnt=0;
				move_pos=string.Empty;
				SerifuShow("St12_Tag_Missing",0,"stage");
			}
		}else {
			st12_btns.SetActive(true);
		}
	}
}
