/*
 * Runs a stage where the flashlight from the previous stage is granted at start, picking up a box
 * leads through two forward presses to a zombie battle, and an input panel exchanges the box for a
 * key. box_get and input_clear are counters stepped by Gimmic, InputAfter and BackBtnAction, with
 * each branch firing once as the value passes 1 and then 2. BattleEvent runs the base handler,
 * then a Sam talk that reveals the conductor. Using the key on the shutter sets shutter_open; the
 * next forward press sets clear_flg and the warp target, and the press after that starts
 * StageClear.
 */
using UnityEngine;
using System.Collections;
//-----------------------
public class ManagerSt13 : GameManager {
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
	public GameObject st13_box;
	public GameObject st13_hint;
	public GameObject st13_conductor;
	private int box_get;
	private bool light_on;
	public Quest_ToggleObject st13_input;
	private int input_clear;
	public GameObject st13_key;
	public GameObject st13_dummy;
	private bool shutter_open;
    //---------------------------------------------
    // シーン開始
    //---------------------------------------------
    protected override IEnumerator Start() {
		//フラッシュライトを構える(懐中電灯所持)
		ItemGet(1,"st12_item_flash",false);
		// The flashlight is added to slot 1 before base.Start, so the St13_Hint case can use it at
		// once.
		yield return StartCoroutine(base.Start());
		//トップ非表示
		ui.tool.top.obj.SetActive(false);
		//サムからの連絡表示
		StartCoroutine(St13_SamShow());
	}
	//特殊処理+++++++++++++++++++++++++++++++++++++++
	public override void Gimmic(string Name){
		base.Gimmic(Name);
		switch(Name) {
		case "St09_Cargo":
			SerifuShow("St09_Cargo",0,"stage");
			break;
		case "St12_Shutter":
			SerifuShow("St12_Shutter",0,"stage");
			break;
		case "St13_Box":
			//一度だけのイベント処理
			box_get++;
			st13_box.SetActive(false);
			UpscreenClose();
			ItemGet(2,"st13_item_box",true);
			SerifuShow("St13_Box",0,"stage");
			break;
		case "St13_Hint" :
			// The hint is shown only while its dialogue is up, because light_on makes the next
			// forward press hide it again and re-enable its collider.
			if(item.state=="Item1_use") {
				st13_hint.GetComponent<SpriteRenderer>().enabled = true;
				st13_hint.GetComponent<Collider>().enabled = false;
				SerifuShow("St13_Hint",0,"stage");
				light_on = true;
			} else {
				SerifuShow("St13_Hint2",0,"stage");
			}
			break;
		case "St13_Conductor" :
			st13_conductor.SetActive(false);
			ItemGet(3,"st13_item_conductor",true);
			SerifuShow("St13_Conductor",0,"stage");
			break;
		case "St13_Mark":
			SerifuShow("St13_Mark",0,"stage");
			break;
		case "St13_InputSelect":
			//アイテム名・SE入力(サブウェイマップは空白で)
			temp_serifu_data = "st13_item_box";
			SerifuShow("St13_InputSelect",0,"stage");
			break;
		case "St12_Up_Shutter":
			if(item.state=="Item4_use") {
				ItemUse(4);
				SerifuShow("St13_Shutter",0,"stage");
				shutter_open = true;
			}
			break;
		}
		// For "InputSelect_02" the remainder "2" gives val 2, so input index 1 is toggled;
		// InputAfter runs each time the check reports "input_clear".
		if(Name.Contains("InputSelect_0")) {
			int val;
			int.TryParse(Name.Replace("InputSelect_0",string.Empty),out val);
			st13_input.ToggleInput(val-1);
			st13_input.ToggleCheck();
			if(st13_input.input_state == "input_clear") {
				//正解処理
				InputAfter();
			}
		}
	}
	//テキスト処理========================================
	public override void TextAction(string eve){
		base.TextAction(eve);
	}
	// 進むボタン処理
	public override void BackBtnAction() {
		base.BackBtnAction();
		SamHide();
		//クリア処理
		if(clear_flg) {
			UpscreenClose();
			StartCoroutine(StageClear());
		}
		//最初のセリフ表示後の処理
		if (!intro_flg) {
			intro_flg =true;
			ui.tool.top.obj.SetActive(true);
			SamHide();
		}
		//シャッターが開いたらクリア
		if(shutter_open) {
			// The flag is cleared first so this block runs only once.
			shutter_open = false;
			//クリアしたら地下鉄マップ追加
			clear_flg = true;
			BgAction(5);
			PreStagewarp("Screen_05");
			StartCoroutine(St13_SamShow3());
		}
		//アイテムイベント後のセリフ
		if(box_get==1) {
			// The else-if makes each press advance box_get by at most one: 1 shows the zombie
			// dialogue and 2 starts ZombieEvent, leaving it at 3.
			box_get++;
			UpscreenClose();
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St13_ZombieEvent",0,"stage");
		}else if(box_get==2) {
			box_get++;
			StartCoroutine(ZombieEvent());
		}
		if(light_on) {
			light_on = false;
			st13_hint.GetComponent<SpriteRenderer>().enabled = false;
			st13_hint.GetComponent<Collider>().enabled = true;
		}
		if(input_clear==1) {
			// input_clear 1, set by InputAfter, uses up the box in slot 2 and gives key item 4; at
			// 2 the next press swaps the dummy for st13_key.
			input_clear++;
			ItemUse(2);
			UpscreenClose();
			ItemGet(4,"st13_item_key",true);
			SerifuShow("St13_Key",0,"stage");
		}else if(input_clear==2) {
			input_clear++;
			st13_key.SetActive(true);
			st13_dummy.SetActive(false);
		}
	}
	//BG表示処理
	public override void BgAction(int num) {
		base.BgAction(num);
	}
	//バトル処理
	protected override void BattleEvent() {
		base.BattleEvent();
		// The conductor object is shown only after this SamShow has finished.
		StartCoroutine(St13_SamShow2());
	}
	//サリ固有処理==================================
	//アクション処理++++++++++++++++++++++++++++++++++++
	//サム表示
	private IEnumerator St13_SamShow() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
		yield return StartCoroutine(SamShow());
	}
	private IEnumerator St13_SamShow2() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St13_ZombieEvent2",0,"stage");
		yield return StartCoroutine(SamShow());
		st13_conductor.SetActive(true);					//車掌さん
	}
	private IEnumerator St13_SamShow3() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St13_Clear",0,"stage");
		yield return StartCoroutine(SamShow());
	}
	//ゾンビイベント
	private IEnumerator ZombieEvent() {
		// The screen stays locked while ZombieShow is awaited and is unlocked before StartBattle
		// is called.
		ChangeScreenLock(true);
		yield return StartCoroutine(commons.zombie.ZombieShow(7));
		//ゾンビ出現
		ChangeScreenLock(false);
		StartBattle(1,5.0f);
	}
	//正解処理
	private void InputAfter() {
		SerifuShow("St13_InputSelect2",0,"stage");
		input_clear++;
	}
}
