/*
 * Drives one stage scene: Start resets a stored toy flag, fades in and opens the intro dialogue,
 * then Gimmic handles named taps from the scene and BackBtnAction advances state on each forward
 * press. The integer sam_talk carries the duct and cargo sequence across both handlers: Gimmic
 * raises it on the first duct view and on the coin unlock, and BackBtnAction raises it at 1, 3 and
 * 4. St11_GoMove moves the lift in three steps counted by move_cnt, and St10_CargoMove sets
 * clear_flg so the next forward press starts StageClear.
 */
using UnityEngine;
using System.Collections;
//-----------------------
public class ManagerSt10 : GameManager {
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
	public GameObject st09_coin;
	public GameObject st10_lock;
	public GameObject subway_lift;
	public GameObject[] st10_lift;
	public GameObject subway_duct;
	public GameObject st10_duct;
	public GameObject st10_move;
	private int move_cnt;
	public GameObject st10_hand;
	public GameObject st10_duct_lock;
	public GameObject subway_duct_close;
	public GameObject subway_duct_open;
	public GameObject subway_duct_up;
	private int sam_talk;
	public GameObject st10_sam_01;
	public GameObject st10_sam_02;
	public GameObject st10_cargo;
	public GameObject st11_toy;
    //---------------------------------------------
    // シーン開始
    //---------------------------------------------
    protected override IEnumerator Start() {
		//最初に遊んでいたときのトイが残っていたら強制的に削除
		if(PlayerPrefs.GetString("st11_item_toy_04","not")=="get") {
			// Resets the key that the St11_Toy_04 case below sets to "get" and that
			// ManagerSt11.Start reads, so a toy taken in an earlier play is not carried over.
			PlayerPrefs.SetString("st11_item_toy_04","not");
		}
		// UIFadeIn is awaited so UIFadeOff runs only after the 1.5 second fade has finished.
		yield return new WaitForSeconds(2.0f);
		yield return StartCoroutine(fade.UIFadeIn(1.5f));
		fade.UIFadeOff();

        //広告表示
        if (stage_num != 0)
        {
            // Banners are requested only when stage_num is nonzero.
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }

        //セリフ処理
        yield return new WaitForSeconds(1.0f);
		// The top toolbar stays hidden here and is shown by the first forward press, when
		// intro_flg is set.
		screen.blocker.SetActive(false);
		ui.tool.bottom.obj.SetActive(true);
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
	}
	//特殊処理+++++++++++++++++++++++++++++++++++++++
	public override void Gimmic(string Name){
		base.Gimmic(Name);
		// base.Gimmic has already run for every name, including names that match no case.
		switch(Name) {
		case "St09_Cargo":
			SerifuShow("St09_Cargo",0,"stage");
			break;
		case "St10_Lift":
			SerifuShow("St09_Lift",0,"stage");
			break;
		case "St09_Rod":
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St09_Rod",0,"stage");
			break;
		case "St10_Coin":
			st09_coin.SetActive(false);
			ItemGet(1,"st10_item_coin",true);
			SerifuShow("St10_Coin",0,"stage");
			break;
		case "St10_Duct":
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St10_Duct",0,"stage");
			break;
		case "St10_Lock":
			// The lock and lift colliders are disabled so neither can be tapped again, and
			// st10_move is activated so the St10_Move taps can begin.
			st10_lock.transform.localEulerAngles = new Vector3(0,0,0);
			st10_lock.GetComponent<Collider>().enabled = false;
			subway_lift.GetComponent<Collider>().enabled = false;
			st10_move.SetActive(true);
			SerifuShow("St10_Lock",0,"stage");
			break;
		case "St10_Move":
			// Each tap starts its own coroutine, and move_cnt decides which lift step it plays.
			StartCoroutine(St11_GoMove());
			break;
		case "Cmn_Subway_Duct":
			//最初に見たときだけ
			if(sam_talk==0) {
				// Runs only while sam_talk is 0; moving it to 1 lets the next forward press enable
				// the duct lock collider.
				ui.tool.top.obj.SetActive(false);
				SerifuShow("St10_Duct2",0,"stage");
				sam_talk++;
			}
			break;
		case "St10_Duct_Lock":
			// Item slot 1 is the one filled with the coin in the St10_Coin case.
			if(item.state=="Item1_use") {
				ItemUse(1);
				st10_duct_lock.SetActive(false);
				SubwayDuctToggle();
				SerifuShow("St10_Duct4",0,"stage");
				// Reached after the forward press that moved sam_talk from 1 to 2, so this
				// normally makes it 3 and the next forward press brings in Sam.
				sam_talk++;
			} else {
				SerifuShow("St10_Duct3",0,"stage");
			}
			break;
		case "St10_Cargo":
			StartCoroutine(St10_CargoMove());
			break;
		case "St11_Toy_04":
			st11_toy.SetActive(false);
			// Writing "get" lets ManagerSt11.Start treat toy 4 as already collected.
			PlayerPrefs.SetString("st11_item_toy_04","get");
			ItemGet(2,"st11_item_toy_04",true);
			SerifuShow("St11_Toy",0,"stage");
			break;
		}
	}
	//テキスト処理========================================
	public override void TextAction(string eve){
		base.TextAction(eve);
		if(eve=="Hand") {
			// The hand is hidden again by the forward press that handles sam_talk 1.
			st10_hand.SetActive(true);
		}
	}
	// 進むボタン処理
	public override void BackBtnAction() {
		base.BackBtnAction();
		//最初のセリフ表示後の処理
		if (!intro_flg) {
			intro_flg =true;
			ui.tool.top.obj.SetActive(true);
		}
		//クリアパート
		if(clear_flg) {
			// clear_flg is set only at the end of St10_CargoMove, so this press closes the cargo
			// dialogue and starts the clear.
			UpscreenClose();
			StartCoroutine(StageClear());
		}
		//イベントパート・次送るセリフ
		if(sam_talk==1) {
			// The else-if chain advances at most one step per press; sam_talk 2 has no branch and
			// waits for the duct lock tap.
			st10_duct_lock.GetComponent<Collider>().enabled = true;
			ui.tool.top.obj.SetActive(true);
			st10_hand.SetActive(false);
			sam_talk++;
		}else if(sam_talk==3) {
			st10_sam_01.SetActive(true);
			UpscreenClose();
			StartCoroutine(St10_SamShow());
			sam_talk++;
		}else if(sam_talk==4) {
			// Moving sam_talk to 5 ends the chain, since no branch matches 5.
			sam_talk++;
			SamHide();
			st10_cargo.GetComponent<Collider>().enabled = true;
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
	//St11へ行く
	private IEnumerator St11_GoMove() {
		// The counter is raised before the branches, so the fourth and later taps match none and
		// only lock and unlock the screen.
		move_cnt++;
		// One TweenPosition is reused: after each play its from becomes the old to, a new target
		// is set and ResetToBeginning lets the next PlayForward start there. For example, tap 1
		// plays to the target set in the scene and retargets to x -1.5, tap 2 plays there and
		// retargets to x -1.2, and tap 3 plays to x -1.2.
		TweenPosition _move = subway_lift.GetComponent<TweenPosition>();
		ChangeScreenLock(true);
		if(move_cnt==1) {
			_move.PlayForward();
			yield return new WaitForSeconds(2.0f);
			_move.from = _move.to;
			_move.to = new Vector3(-1.5f,-1.68f,-0.02f);
			_move.ResetToBeginning();
		}else if(move_cnt==2) {
			_move.PlayForward();
			yield return new WaitForSeconds(2.0f);
			_move.from = _move.to;
			_move.to = new Vector3(-1.2f,-1.68f,-0.02f);
			_move.ResetToBeginning();
		}else if(move_cnt==3) {
			_move.PlayForward();
			// The third step waits longer, then hides the lift and trigger and shows subway_duct
			// and st10_lift[0], replacing it with st10_lift[1] after 0.5 seconds.
			yield return new WaitForSeconds(3.0f);
			st10_move.SetActive(false);
			subway_duct.SetActive(true);
			st10_duct.SetActive(false);
			subway_lift.SetActive(false);
			st10_lift[0].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			st10_lift[0].SetActive(false);
			st10_lift[1].SetActive(true);
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St10_Lift",0,"stage");
		}
		ChangeScreenLock(false);
	}
	//トイ渡し
	private IEnumerator St10_SamShow() {
		// The two colliders are enabled before Sam appears, and SamShow is awaited before the
		// screen is unlocked and the dialogue opens.
		subway_duct_up.GetComponent<Collider>().enabled = true;
		st11_toy.GetComponent<Collider>().enabled = true;
		UpscreenShow("TextUp","Upscreen");
		yield return StartCoroutine(SamShow());
		ChangeScreenLock(false);
		SerifuShow("St10_Sam_Talk",0,"stage");
	}
	//荷物投下
	private IEnumerator St10_CargoMove() {
		// The cargo collider is disabled right after the tween starts so it plays only once;
		// clear_flg is set after the 8 second wait and the dialogue.
		ChangeScreenLock(true);
		st10_sam_01.SetActive(false);
		st10_sam_02.SetActive(true);
		st10_cargo.GetComponent<TweenPosition>().PlayForward();
		st10_cargo.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(8.0f);
		st10_sam_02.SetActive(false);
		ChangeScreenLock(false);
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("St10_Cargo",0,"stage");
		clear_flg = true;
	}
}
