/*
 * Runs a toy-placing puzzle stage: Start restores toy 4 from the PlayerPrefs key written by the
 * previous stage, then runs base Start and Sam's intro. item_event_cnt tracks progress across
 * Gimmic and BackBtnAction: the two toy events bring it to 2, two forward presses bring it to 4,
 * and a Sam tap at 4 starts the second Sam talk and makes 5. Each St11_Input_0N tap places the toy
 * item in use into slot N, and the fourth placement runs InputCheck, which either grants the key
 * or hands all four toys back and clears the slots. Using the key on the upper door sets
 * clear_event, which leads to StageClear two forward presses later.
 */
using UnityEngine;
using System.Collections;
//-----------------------
public class ManagerSt11 : GameManager {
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
	private int intro_flg;
	public GameObject st11_toy_04;
	public GameObject st11_rod;
	private int item_event_cnt;
	public GameObject st11_gate_bottom;
	public GameObject st11_toy_up_02;
	public GameObject st11_toy_dummy;
	private bool toy_get;
	public GameObject[] st11_input;
	private int st11_input_cnt;
	private int[] st11_input_num = new int[4];
	public GameObject st11_up_key;
	public GameObject st11_key_dummy;
	private bool key_get;
	private bool clear_event;
    //---------------------------------------------
    // シーン開始
    //---------------------------------------------
    protected override IEnumerator Start() {
		//トイが残っていたら強制的に削除
		if(PlayerPrefs.GetString("st11_item_toy_04","not")=="get") {
			// Either this restore or the St11_Toy_04 pickup adds exactly one to item_event_cnt, so
			// the count rises the same way on both paths.
			st11_toy_04.SetActive(false);
			ItemGet(4,"st11_item_toy_04",false);
			item_event_cnt++;
		}
		// base.Start is awaited before the top toolbar is hidden, while St11_SamShow is started
		// without waiting.
		yield return StartCoroutine(base.Start());
		//トップ非表示
		ui.tool.top.obj.SetActive(false);
		//サムからの連絡表示
		StartCoroutine(St11_SamShow());
	}
	//特殊処理+++++++++++++++++++++++++++++++++++++++
	public override void Gimmic(string Name){
		base.Gimmic(Name);
		switch(Name) {
		case "St09_Cargo":
			SerifuShow("St09_Cargo",0,"stage");
			break;
		case "St11_Rod":
			st11_rod.SetActive(false);
			ItemGet(5,"st11_item_rod",true);
			SerifuShow("St11_Rod",0,"stage");
			break;
		case "St11_Toy_04":
			st11_toy_04.SetActive(false);
			ItemGet(4,"st11_item_toy_04",true);
			SerifuShow("St11_Toy_04",0,"stage");
			item_event_cnt++;
			break;
		case "St11_Toy_01":
			// Needs the rod placed in slot 5 by the St11_Rod case; toys 2 and 3 are given, and
			// toy_get makes the next forward press swap the dummy for st11_toy_up_02.
			if(item.state=="Item5_use") {
				toy_get =true;
				st11_gate_bottom.SetActive(false);
				ItemUse(5);
				UpscreenClose();
				ItemGet(2,"st11_item_toy_02",true);
				ItemGet(3,"st11_item_toy_03",false);
				SerifuShow("St11_Toy_01",0,"stage");
				item_event_cnt++;
			} else {
				//棒を渡してないときの会話
				SerifuShow("St11_Toy_01_gate",0,"stage");
			}
			break;
		case "St11_Under_Door_Top":
			SerifuShow("St11_Under_Door_Top",0,"stage");
			break;
		case "St11_Under_Door_Bottom":
			SerifuShow("St11_Under_Door_Bottom",0,"stage");
			break;
		case "St11_Up_Under_Door_Top":
			// Without item 6 in use nothing happens here beyond base.Gimmic.
			if(item.state=="Item6_use") {
				ItemUse(6);
				SerifuShow("St11_GateOpen",0,"stage");
				clear_event = true;
			}
			break;
		case "St11_Sam":
			// With both toy events done and two forward presses made, the value is 4; a correct
			// InputCheck later makes it 6, so Sam taps then fall to the last branch.
			if(item_event_cnt==4) {
				item_event_cnt++;
				StartCoroutine(St11_SamShow2());
			}else if(item_event_cnt==5) {
				UpscreenShow("St11_Input","Upscreen");
				SerifuShow("St11_Sam_Event2",0,"stage");
			}else {
				UpscreenShow("TextUp","Upscreen");
				SerifuShow("St11_Sam_Event3",0,"stage");
			}
			break;
		}
		// This check runs after the switch for every name; for "St11_Input_03" the remainder "3"
		// gives val 3, so slot 3 is array index 2.
		if(Name.Contains("St11_Input_0")) {
			int val;
			int.TryParse(Name.Replace("St11_Input_0",string.Empty),out val);
			// Each branch uses up toy item N, disables that slot's collider so it cannot be
			// refilled, shows N on its sprite and records N; if no toy is in use nothing is
			// counted.
			if(item.state=="Item1_use") {
				ItemUse(1);
				st11_input[val-1].GetComponent<Collider>().enabled = false;
				st11_input[val-1].GetComponent<SpriteController>().ChangeNum(1);
				st11_input_num[val-1] = 1;
				st11_input_cnt++;
			}else if(item.state=="Item2_use") {
				ItemUse(2);
				st11_input[val-1].GetComponent<Collider>().enabled = false;
				st11_input[val-1].GetComponent<SpriteController>().ChangeNum(2);
				st11_input_num[val-1] = 2;
				st11_input_cnt++;
			}else if(item.state=="Item3_use") {
				ItemUse(3);
				st11_input[val-1].GetComponent<Collider>().enabled = false;
				st11_input[val-1].GetComponent<SpriteController>().ChangeNum(3);
				st11_input_num[val-1] = 3;
				st11_input_cnt++;
			}else if(item.state=="Item4_use") {
				ItemUse(4);
				st11_input[val-1].GetComponent<Collider>().enabled = false;
				st11_input[val-1].GetComponent<SpriteController>().ChangeNum(4);
				st11_input_num[val-1] = 4;
				st11_input_cnt++;
			}
			// The count is reset to 0 by a failed check, so a new round needs four more
			// placements.
			if(st11_input_cnt==4) {
				StartCoroutine(InputCheck());
			}
		}
	}
	//テキスト処理========================================
	public override void TextAction(string eve){
		base.TextAction(eve);
		if(eve=="show") {
			// The "show" text event hides Sam and switches the upper screen to the input panel.
			SamHide();
			UpscreenChange("St11_Input");
		}
	}
	// 進むボタン処理
	public override void BackBtnAction() {
		base.BackBtnAction();
		//クリア処理
		if(clear_flg) {
			// clear_flg is checked before the clear_event block below sets it, so StageClear
			// starts on the press after the one that handles clear_event.
			UpscreenClose();
			StartCoroutine(StageClear());
		}
		//クリアイベント
		if(clear_event) {
			StartCoroutine(St11_SamShow3());
			clear_flg = true;
			clear_event = false;
		}
		//最初のセリフ表示後の処理
		if (intro_flg==0) {
			// intro_flg steps 0 to 1 on the first press, which gives toy 1, and 1 to 2 on the
			// second, which shows the top toolbar; at 2 neither branch runs again.
			intro_flg++;
			SamHide();
			ItemGet(1,"st11_item_toy_01",true);
			SerifuShow("St11_Toy_01",0,"stage");
		} else if(intro_flg==1) {
			intro_flg++;
			ui.tool.top.obj.SetActive(true);
		}
		if(toy_get) {
			// toy_get and key_get are one-shot flags cleared on the next forward press, after the
			// pickup dialogue, to replace the dummies with the real objects.
			toy_get = false;
			st11_toy_dummy.SetActive(false);
			st11_toy_up_02.SetActive(true);
		}
		if(key_get) {
			key_get = false;
			st11_key_dummy.SetActive(false);
			st11_up_key.SetActive(true);
		}
		if(item_event_cnt==2) {
			// At 2 the toy event dialogue is shown with the top toolbar hidden; the next press
			// moves 3 to 4 and shows the toolbar again.
			item_event_cnt++;
			ui.tool.top.obj.SetActive(false);
			UpscreenClose();
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St11_Toy_Event",0,"stage");
		}else if(item_event_cnt==3) {
			item_event_cnt++;
			ui.tool.top.obj.SetActive(true);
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
	//入力チェック
	private IEnumerator InputCheck () {
		// The accepted order for slots 1 to 4 is items 1, 4, 3, 2. On success item_event_cnt goes
		// from 5 to 6 and key item 6 is given; on failure all four toys are given back without a
		// notice, each slot's value, collider and sprite are reset, and the input count returns to
		// 0.
		if(st11_input_num[0]==1 && st11_input_num[1]==4 && 
		st11_input_num[2]==3 && st11_input_num[3]==2) {
			ChangeScreenLock(true);
			item_event_cnt++;
			yield return new WaitForSeconds(1.0f);
			UpscreenClose();
			ItemGet(6,"st11_item_key",true);
			SerifuShow("St11_Key",0,"stage");
			key_get = true;
			ChangeScreenLock(false);
		}else {
			ChangeScreenLock(true);
			yield return new WaitForSeconds(1.0f);
			ItemGet(1,"st11_item_toy_01",false);
			ItemGet(2,"st11_item_toy_02",false);
			ItemGet(3,"st11_item_toy_03",false);
			ItemGet(4,"st11_item_toy_04",false);
			st11_input_cnt = 0;
			for(int i=0; i<st11_input_num.Length ; i++) {
				st11_input_num[i] = 0;
				st11_input[i].GetComponent<Collider>().enabled = true;
				st11_input[i].GetComponent<SpriteController>().ChangeNum(0);
			}
			ChangeScreenLock(false);
			SerifuShow("St11_Ng",0,"stage");
		}
	}
	//サム表示
	private IEnumerator St11_SamShow() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
		yield return StartCoroutine(SamShow());
		// SamShow is awaited before the top toolbar is hidden again.
		ui.tool.top.obj.SetActive(false);
	}
	//サム渡し その②
	private IEnumerator St11_SamShow2() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St11_Sam_Event",0,"stage");
		yield return StartCoroutine(SamShow());
	}
	//処理後表示
	private IEnumerator St11_SamShow3() {
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St11_Sam_Event4",0,"stage");
		yield return StartCoroutine(SamShow());
	}
}
