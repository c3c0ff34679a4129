/*
 * Runs stage 23 as several step counters that advance on gimmick taps, background changes,
 * back-button presses and battle ends, all delivered through the GameManager overrides below. Most
 * steps show a dialogue and bump a counter, so the next back press starts the following coroutine.
 * The heliport chain ends with a move to the hospital floor. The floor chain then runs two timed
 * sections ticked from StageUpdate. After that, two routes (one through a battle, one through the
 * timer item) each swap the capsule and arm the cold switch that sets clear_flg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerSt23 : GameManager {

	/// <summary>
	/// Set by the first back press, so the top toolbar appears only once, after the intro dialogue.
	/// </summary>
	private bool intro_flg = false;
	
	public TweenPosition st23_screen;
	
	public GameObject st23_switch;
	public GameObject hospital_switch;

	public GameObject st23_timer;
	private bool timer_get = false;

	/// <summary>
	/// Indexed 0 to 6 below, so the array needs at least seven entries: 0–2 belong to the heliport
	/// scenes, 3 and 5 to the two time-outs, 4 to the hide scene and 6 to the timer route.
	/// </summary>
	public GameObject[] st23_event_zombies;
	/// <summary>
	/// Heliport step from 0 to 10: 1 at background 10, 2–4 across three battles, 7 while the tap
	/// choice is open, 8 once either choice is taken, 10 after the floor move starts.
	/// </summary>
	private int event_heliport = 0;

	private int zombie_swipe_clear = 0;

	public TweenAlpha st23_event_flash;
	public TweenAlpha st23_hide;
	
	public GameObject st23_event_hand;
	public GameObject st23_event_area;
	public GameObject st23_event_sig;

	/// <summary>
	/// Floor step from 0 to 7: 2 during the 30 second run, 3 after background 7 is reached with
	/// shutter_state true, 5 during the 20 second section, 7 once the hospital is opened.
	/// </summary>
	private int event_floor = 0;
	/// <summary>
	/// Gate the per-frame countdowns in StageUpdate; each is cleared before its time-out coroutine
	/// starts, so a time-out fires once.
	/// </summary>
	private bool count01 = false;
	private bool count02 = false;




	public GameObject st23_event_shutter;
	public GameObject[] hospital_shutter;
	public GameObject st23_shutter_btn;
	public GameObject hospital_door;
	
	public GameObject hospital_container;
	public GameObject st23_box;

	public GameObject capsel_01;
	public GameObject capsel_02;

	/// <summary>
	/// Battle route step: 1 when the hospital opens, 2 at background 9, 3 when the zombie is shown,
	/// 4 once the battle starts.
	/// </summary>
	private int event_gorioshi = 0;
	private bool gorioshi_clear = false;
	
	/// <summary>
	/// Timer route step: 1 when the hospital opens, 2 after the timer pickup, 3 after it is used on
	/// the capsule, then 4 and 5 on back presses.
	/// </summary>
	private int event_seikouhou = 0;
	private bool seikouhou_clear = false;

	
	private static new Dictionary<string, int> pp;

	protected override IEnumerator Start () {


		yield return new WaitForSeconds (2f);

		yield return StartCoroutine (fade.UIFadeIn (1.5f));
		fade.UIFadeOff();

		st23_screen.PlayForward();
		yield return new WaitForSeconds (0.5f);
		// Set half a second into the slide so the tween finishes this pass and does not repeat.
		st23_screen.style = UITweener.Style.Once;

		yield return new WaitForSeconds (1f);

		screen.blocker.SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		// Stage number 0 shows no banners.
		if (stage_num != 0) {
			Singleton<AdManager>.Instance.BannerShow ("上段バナー"); 
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}
		
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("Intro", 0, "stage");


	}

	protected override void StageUpdate() {

		base.StageUpdate ();

		// Countdowns add time only while both the menu and the hint are closed, so opening either
		// pauses the clock.
		if (count01 && !ui.menu.obj.activeSelf && !ui.hint.obj.activeSelf) {
			St23Time01 ();
		}
		if (count02 && !ui.menu.obj.activeSelf && !ui.hint.obj.activeSelf) {
			St23Time02 ();
		}


	}
	
	public override void Gimmic (string Name) {

		base.Gimmic (Name);

		switch (Name) {
			
		case "St22_PC":
			SerifuShow ("St22_PC", 0, "stage");
			break;
			
		case "St23_Switch":
			SerifuShow ("St23_Switch", 0, "stage");
			break;

		case "St23_Capsel":
			// The item-use check comes first. If the timer is held but unused (step 2), the
			// Capsel2 line is shown instead.
			if(item.state == "Item1_use"){
				event_seikouhou ++;
				ItemUse (1);
				ui.tool.top.obj.SetActive (false);
				UpscreenShow ("TextUp", "Upscreen");
				SerifuShow ("St23_Seikouhou01",0 ,"stage");
			}else if(event_seikouhou == 2){
				UpscreenShow ("TextUp", "Upscreen");
				SerifuShow ("St23_Capsel2",0 ,"stage");
			}else{
				UpscreenShow ("TextUp", "Upscreen");
				SerifuShow ("St23_Capsel",0 ,"stage");
			}
			break;

		case "St23_Shutter_Btn":
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Shutter_Btn",0 ,"stage");
			break;

		// Both taps answer the Heliport04 prompt and raise the step from 7 to 8. Disabling both
		// colliders lets only the first tap count.
		case "St23_Event_Zombie_02":
			event_heliport ++;
			st23_event_zombies [1].GetComponent<Collider>().enabled = false;
			st23_event_area.GetComponent<Collider>().enabled = false;
			StartCoroutine(Event_HeliportDead ());
			break;

		case "St23_Event_Area":
			event_heliport ++;
			st23_event_sig.SetActive (true);
			st23_event_zombies [1].GetComponent<Collider>().enabled = false;
			st23_event_area.GetComponent<Collider>().enabled = false;
			
			ChangeScreenLock (false);
			ui.tool.bottom.btn_gimmic.SetActive (true);
			st23_event_hand.SetActive (false);
			
			SerifuShow ("St23_Heliport05",0 ,"stage");
			break;

		// Reaching the box stops the 20 second count and zeroes the shared timer.
		case "St23_Box":
			count02 = false;
			commons.timer_count = 0;
			commons.time_limit = 0;		
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Floor03",0 ,"stage");			
			break;
			
		case "St23_Timer":
			event_seikouhou ++;
			st23_timer.SetActive (false);
			ItemGet (1, "st23_item_timer", true);
			SerifuShow ("St23_Timer",0 ,"stage");
			break;

		case "Hospital_Cold_Switch":
			// The battle route is checked first and gives trophy 5. With neither route cleared,
			// the tap only runs the base handler.
			if(gorioshi_clear){
				StartCoroutine(St23Event_Clear01());
			}
			else if(seikouhou_clear){
				StartCoroutine(St23Event_Clear02());
			}
			break;

		case "St23_CapMen":
			StartCoroutine(TrophyGetEvent(18));
			break;

		default:
			break;

		}

	}

	public override void TextAction(string eve) {

		base.TextAction (eve);

		if (eve == "ashioto") {
			AudioController.Play ("st23_footsteps");
		}
		if (eve == "hide") {
			st23_hide.PlayForward ();
		}
	}
	
	public override void BackBtnAction () {
		
		base.BackBtnAction ();
		
		// The counter blocks are independent ifs, so one press can advance several chains. They
		// are checked in this order.
		if (!intro_flg) {
			intro_flg = true;
			ui.tool.top.obj.SetActive (true);
		}
		
		if (clear_flg) {
			UpscreenClose ();
			StartCoroutine (StageClear ());
		}

		if (event_heliport == 1) {
			event_heliport ++;
			StartCoroutine (Event_Heliport01 (2));
		} else if (event_heliport == 5) {
			event_heliport ++;
			StartCoroutine (Event_Heliport02 ());
		} else if (event_heliport == 6) {
			event_heliport ++;
			StartCoroutine (Event_Heliport03 ());
		} else if (event_heliport == 8) {
			event_heliport ++;
			StartCoroutine (Event_Heliport04 ());
		} else if (event_heliport == 9) {
			event_heliport ++;
			StartCoroutine (Event_Heliport05 ());
		}

		// The 30 second limit is read by St23Time01, which adds frame time to commons.timer_count.
		if (event_floor == 1) {
			event_floor ++;
			commons.time_limit = 30;
			count01 = true;
		} else if (event_floor == 4) {
			event_floor ++;
			commons.time_limit = 20;
			count02 = true;
			st23_box.SetActive (true);
			hospital_container.SetActive (false);
		} else if (event_floor == 5) {
			event_floor ++;
			StartCoroutine (Event_Floor01 ());
		} else if (event_floor == 6) {
			event_floor ++;
			
			event_gorioshi ++;
			event_seikouhou ++;
			
			st23_event_shutter.SetActive (true);
			hospital_shutter [0].SetActive (false);

			ui.tool.bottom.btn_right.SetActive (true);
			hospital_door.SetActive (true);
			commons.cmn_elevator.GetComponent<Collider>().enabled = true;
			commons.cmn_box.GetComponent<Collider>().enabled = true;
		}

		// This branch needs the timer route still at 1. Once the timer is picked up (step 2), the
		// battle route cannot move past 2.
		if (event_gorioshi == 2 && event_seikouhou == 1) {
			event_gorioshi ++;
			StartCoroutine (Event_Gorioshi01 ());
		} else if (event_gorioshi == 3) {
			event_gorioshi ++;
			StartBattle (3, 0.5f);
		}

		if (event_seikouhou == 3) {
			event_seikouhou ++;
			StartCoroutine (Event_Seikouhou01 ());
		} else if (event_seikouhou == 4) {
			event_seikouhou ++;
			StartCoroutine (Event_Seikouhou02 ());
		}

	}

	public override void BgAction(int num) {

		base.BgAction (num);

		// Background 10 starts the heliport chain only from step 0.
		if (num == 10 && event_heliport == 0) {
			event_heliport ++;
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Heliport01",0 ,"stage");
		}
		// Reaching background 7 during the 30 second run ends the count either way. A false
		// shutter_state leads to Event_FloorDead, and a true one moves the floor step to 3.
		if (num == 7 && event_floor == 2 && !commons.shutter_state) {
			count01 = false;
			commons.timer_count = 0;
			commons.time_limit = 0;
			StartCoroutine (Event_FloorDead ());
		} else if (num == 7 && event_floor == 2 && commons.shutter_state) {
			event_floor ++;
			count01 = false;
			commons.timer_count = 0;
			commons.time_limit = 0;
			st23_shutter_btn.SetActive (true);
			hospital_door.SetActive (false);
		} else if (num == 6 && event_floor == 3) {
			event_floor ++;
			ui.tool.bottom.btn_right.SetActive (false);
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Floor02",0 ,"stage");
		}

		if (num == 9 && event_gorioshi == 1) {
			event_gorioshi ++;
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Gorioshi01",0 ,"stage");
		}
	}

	protected override void BattleEvent() {

		base.BattleEvent ();

		// Battle ends drive three battles in a row: the step goes 2→3 and 3→4 with new battles (1
		// second for the last), then 4→5 shows a dialogue.
		if (event_heliport == 2) {
			event_heliport ++;
			StartCoroutine (Event_Heliport01 (2));
		}else if (event_heliport == 3) {
			event_heliport ++;
			StartCoroutine (Event_Heliport01 (1f));
		}else if (event_heliport == 4) {
			event_heliport ++;
			UpscreenShow ("TextUp", "Upscreen");
			SerifuShow ("St23_Heliport02",0 ,"stage");
		}


		// The step stays at 4 here, so this block repeats on any later battle end.
		if (event_gorioshi == 4) {
			gorioshi_clear = true;
			capsel_01.SetActive (false);
			capsel_02.SetActive (true);
			UpscreenShow ("Cmn_Hospital_Switch", "Upscreen");
			SerifuShow ("St23_Gorioshi03",0 ,"stage");
			ui.tool.bottom.btn_gimmic.SetActive (false);
		}

	}


	/// <summary>
	/// Shared by the back press at step 1 and the battle ends at steps 2 and 3. The screen is
	/// locked only while zombie show 8 plays.
	/// </summary>
	IEnumerator Event_Heliport01(float times){

		ChangeScreenLock (true);
		yield return StartCoroutine (commons.zombie.ZombieShow (8));
		ChangeScreenLock (false);
		StartBattle (3, times);
	}
	IEnumerator Event_Heliport02(){
		AudioController.Play ("tairant");
		ChangeScreenLock (true);
		st23_event_zombies [0].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (1);
		ChangeScreenLock (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Heliport03",0 ,"stage");
	}
	/// <summary>
	/// Opens the tap choice. It hides the gimmick button and re-enables the colliders that the
	/// Gimmic cases turn off.
	/// </summary>
	IEnumerator Event_Heliport03(){
	

		ChangeScreenLock (true);
		st23_event_zombies [0].SetActive(false);
		st23_event_zombies [1].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (1);
		st23_event_hand.SetActive (true);
		screen.blocker.SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Heliport04",0 ,"stage");

		ui.tool.bottom.btn_gimmic.SetActive (false);
		st23_event_zombies [1].GetComponent<Collider>().enabled = true;
		st23_event_area.GetComponent<Collider>().enabled = true;
	}
	IEnumerator Event_Heliport04(){

		st23_event_sig.SetActive (false);
		ChangeScreenLock (true);
		st23_event_zombies [1].SetActive(false);
		st23_event_zombies [2].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (1);
		ChangeScreenLock (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Heliport06",0 ,"stage");
	}
	IEnumerator Event_Heliport05(){

		// event_floor goes from 0 to 1 after the floor move so the next back press after the
		// floor dialogue starts the 30 second run.
		yield return StartCoroutine (HospitalFloorMove ("f1"));
		event_floor ++;
		st23_event_zombies [2].SetActive (false);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Floor01",0 ,"stage");
	}

	/// <summary>
	/// The flash runs 1.5 seconds, the dialogue 3 more, and then zombie show 10 plays before
	/// LimitAfter. Clearing the colliders and hand again covers the case where the area was not the
	/// path taken.
	/// </summary>
	IEnumerator Event_HeliportDead(){
		AudioController.Play ("shoot");
		st23_event_flash.PlayForward ();
		ui.tool.bottom.obj.SetActive (false);
		yield return new WaitForSeconds (1.5f);
		st23_event_flash.enabled = false;
		ui.tool.bottom.obj.SetActive (true);
		SerifuShow ("St23_HeliportDead",0 ,"stage");
		yield return new WaitForSeconds (3);

		AudioController.Play ("tairant");

		st23_event_zombies [1].GetComponent<Collider>().enabled = false;
		st23_event_area.GetComponent<Collider>().enabled = false;
		st23_event_hand.SetActive (false);
		st23_event_zombies [1].SetActive (false);
		ChangeScreenLock (true);
		
		yield return StartCoroutine (commons.zombie.ZombieShow (10));
		
		StartCoroutine (LimitAfter ());
	}

	
	/// <summary>
	/// Zombie 4 fades in, shows sprite frames 1, 0, then 2 one second apart, and fades out. It then
	/// reverses the hide overlay that the "hide" text action played forward, about 6 seconds locked
	/// in all.
	/// </summary>
	IEnumerator Event_Floor01(){
		ChangeScreenLock (true);
		AudioController.Play ("st23_footsteps");
		st23_event_zombies [4].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (1);
		st23_event_zombies [4].GetComponent<SpriteController> ().ChangeNum (1);
		yield return new WaitForSeconds (1);
		st23_event_zombies [4].GetComponent<SpriteController> ().ChangeNum (0);
		yield return new WaitForSeconds (1);
		st23_event_zombies [4].GetComponent<SpriteController> ().ChangeNum (2);
		yield return new WaitForSeconds (1);
		AudioController.Play ("st23_footsteps");
		st23_event_zombies [4].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (1);
		st23_hide.PlayReverse ();
		yield return new WaitForSeconds (1);
		ChangeScreenLock (false);
		st23_event_zombies [4].SetActive (false);
		st23_box.SetActive (false);
		hospital_container.SetActive (true);
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Floor04",0 ,"stage");

	}

	/// <summary>
	/// Reached when background 7 is entered with shutter_state false. The bottom toolbar returns
	/// without its gimmick button before LimitAfter.
	/// </summary>
	IEnumerator Event_FloorDead(){
		ChangeScreenLock (true);
		AudioController.Play ("tairant");

		yield return StartCoroutine (commons.zombie.ZombieShow (10));

		ui.tool.bottom.obj.SetActive (true);
		ui.tool.bottom.btn_gimmic.SetActive (false);

		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_FloorDead",0 ,"stage");

		yield return new WaitForSeconds (1.5f);
		StartCoroutine (LimitAfter ());
	}

	/// <summary>
	/// Time-out of the 30 second run. With shutter_state true, three hospital_shutter entries are
	/// swapped for the event shutter, so that array needs at least three.
	/// </summary>
	IEnumerator Event_FloorDead02(){
		UpscreenClose ();
		HideItemMenu ();
		ChangeScreenLock (true);
		if (commons.shutter_state) {
			st23_event_shutter.SetActive (true);
			hospital_shutter [0].SetActive (false);
			hospital_shutter [1].SetActive (false);
			hospital_shutter [2].SetActive (false);
		}
		st23_event_zombies [3].SetActive (true);
		yield return new WaitForSeconds (2);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.bottom.btn_gimmic.SetActive (false);

		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_FloorDead02",0 ,"stage");

		yield return new WaitForSeconds (1.5f);
		AudioController.Play ("tairant");
		st23_event_zombies [3].SetActive (false);
		yield return StartCoroutine (commons.zombie.ZombieShow (10));

		StartCoroutine (LimitAfter ());
	}


	/// <summary>
	/// Time-out of the 20 second section. It matches Event_FloorDead02, but uses zombie 5, skips
	/// the shutters, and reuses the same dialogue key.
	/// </summary>
	IEnumerator Event_FloorDead03(){
		UpscreenClose ();
		HideItemMenu ();
		ChangeScreenLock (true);
		st23_event_zombies [5].SetActive (true);
		yield return new WaitForSeconds (2);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.bottom.btn_gimmic.SetActive (false);

		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_FloorDead02",0 ,"stage");

		yield return new WaitForSeconds (1.5f);
		AudioController.Play ("tairant");
		st23_event_zombies [5].SetActive (false);
		yield return StartCoroutine (commons.zombie.ZombieShow (10));
		
		StartCoroutine (LimitAfter ());
	}




	/// <summary>
	/// Example: with a limit of 30 at 60 frames per second, the limit is reached after about 1800
	/// ticks, and count01 is cleared before the coroutine starts.
	/// </summary>
	public void St23Time01() {

		commons.timer_count += Time.deltaTime;
			
		if (commons.timer_count >= commons.time_limit) {
			count01 = false;
			StartCoroutine (Event_FloorDead02());
		}
	}

	public void St23Time02() {
		
		commons.timer_count += Time.deltaTime;
		
		if (commons.timer_count >= commons.time_limit) {
			count02 = false;
			StartCoroutine (Event_FloorDead03());
		}
	}





	/// <summary>
	/// Reached from step 2 by a back press while the timer route is still at 1. The next back press
	/// starts the battle.
	/// </summary>
	IEnumerator Event_Gorioshi01(){
		ChangeScreenLock (true);
		yield return StartCoroutine (commons.zombie.ZombieShow (8));
		ChangeScreenLock (false);
		
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Gorioshi02",0 ,"stage");
	}
	
	IEnumerator Event_Seikouhou01(){
		
		ChangeScreenLock (true);
		st23_event_zombies [6].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (2);
		screen.blocker.SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow ("St23_Seikouhou02",0 ,"stage");
	}
	
	/// <summary>
	/// Sets seikouhou_clear at once, then after bell and roar swaps capsule 1 for capsule 2 and
	/// shows the hospital switch view.
	/// </summary>
	IEnumerator Event_Seikouhou02(){
		seikouhou_clear = true;
		ChangeScreenLock (true);
		yield return new WaitForSeconds (2);

		AudioController.Play ("st23_bell");
		yield return new WaitForSeconds (1);
		AudioController.Play ("tairant");

		st23_event_zombies [6].SetActive (false);
		capsel_01.SetActive (false);
		capsel_02.SetActive (true);

		yield return new WaitForSeconds (1);
		screen.blocker.SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		UpscreenShow ("Cmn_Hospital_Switch", "Upscreen");
		SerifuShow ("St23_Gorioshi03",0 ,"stage");
		ui.tool.bottom.btn_gimmic.SetActive (false);
	}
	
	/// <summary>
	/// The trophy coroutine runs without being awaited. After 3.51 seconds, clear_flg is set, so
	/// the next back press closes the upscreen and runs StageClear.
	/// </summary>
	IEnumerator St23Event_Clear01() {
		
		StartCoroutine (TrophyGetEvent (5));
		
		yield return new WaitForSeconds (3.51f);
		
		ui.tool.top.obj.SetActive (false);
		clear_flg = true;
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow("St23_Clear",0, "stage");	
		ui.tool.bottom.btn_gimmic.SetActive(true);
	}
	
	/// <summary>
	/// Same as St23Event_Clear01, but for the timer route with trophy 6.
	/// </summary>
	IEnumerator St23Event_Clear02() {
		
		StartCoroutine (TrophyGetEvent (6));
		
		yield return new WaitForSeconds (3.51f);
		
		ui.tool.top.obj.SetActive (false);
		clear_flg = true;
		UpscreenShow ("TextUp", "Upscreen");
		SerifuShow("St23_Clear",0, "stage");	
		ui.tool.bottom.btn_gimmic.SetActive(true);
	}

}
