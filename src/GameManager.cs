/*
 * Runs one stage scene: Awake takes the stage number from the scene name, Start fades in, shows
 * banners on numbered stages and unlocks input, and Update sends taps on "Touch"-tagged colliders
 * to Gimmic. A battle is a small state machine kept in battle_mode. StartBattle sets the mode,
 * BattleEnd resets it to 0, and each battle path then goes either to BattleClear (ending in the
 * stage's BattleEvent) or to LimitAfter (game over). Stage subclasses fill in the empty virtual
 * hooks. StageClear runs only once per instance, and SceneMove turns short destination names into
 * scene names before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 各ステージ（ManagerStNN）、オープニング、エンディングの基底クラス。
/// シーン開始の流れ、タップからの仕掛け（Gimmic）、ゾンビバトル、クリア、シーン移動を受け持つ。
/// </summary>
public class GameManager : SystemManager
{
	/// <summary>ステージ番号（シーン名の末尾の数字、無い場合は 0）</summary>
	public static int stage_num;

	public StageCommons commons;				// ステージ共通のオブジェクト

	/// <summary>ステージクリア判定（クリア後のバックボタンで StageClear へ）</summary>
	public bool clear_flg { get; set; }

	/// <summary>アイテム名・SE 入力用</summary>
	public string temp_serifu_data { get; set; }

	/// <summary>フェード</summary>
	public UI_Fade fade { get { return ui.fade; } }

	/// <summary>バトルモード（0:なし、1:アイテム攻撃、2:ターゲット撃ち、3:飛びかかり）</summary>
	private int battle_mode;

	/// <summary>ステージクリア処理を開始したか</summary>
	private bool stage_clear_on;

	//--------------------------------------------------------
	//シーン開始
	//--------------------------------------------------------
	/// <summary>
	/// ステージ番号を決めて初期化する。
	/// Start を上書きするステージもあるため初期化はここで行う。
	/// </summary>
	void Awake()
	{
		// The loop walks back over trailing digits. For "Stage07", digits goes from 7 to 5, so
		// Substring(5) is "07" and stage_num is 7. For "Title", digits stays equal to Length, so
		// stage_num is 0.
		string scene = Application.loadedLevelName;
		int digits = scene.Length;
		while (digits > 0 && char.IsDigit(scene[digits - 1]))
		{
			digits--;
		}
		stage_num = digits < scene.Length ? int.Parse(scene.Substring(digits)) : 0;

		// These run in Awake, so the setup is finished before any Start coroutine or Update,
		// including those of subclasses that override Start.
		InitSettings();
		MoveLimit();
		ScreenName();
	}

	/// <summary>
	/// フェードイン後、広告を出して操作可能にする
	/// </summary>
	protected virtual IEnumerator Start()
	{
		// Input stays blocked for the 2 second wait, the 1.5 second fade and a final 1 second
		// wait, about 4.5 seconds in all.
		yield return new WaitForSeconds(2.0f);
		yield return StartCoroutine(fade.UIFadeIn(1.5f));
		fade.UIFadeOff();

		//広告表示
		if (stage_num != 0)
		{
			// stage_num 0 means the scene name has no trailing number, so those scenes get no
			// banners.
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		yield return new WaitForSeconds(1.0f);
		// Hiding the blocker is the step that makes screen objects tappable again.
		screen.blocker.SetActive(false);
		ui.tool.bottom.obj.SetActive(true);
	}

	/// <summary>
	/// タップした仕掛けを Gimmic へ渡し、バトルの時間を進める
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			// Only colliders tagged "Touch" are passed on, and it is the GameObject's name, not
			// the object, that Gimmic and the stage overrides match against.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) && hit.collider.tag == "Touch")
			{
				Gimmic(hit.collider.gameObject.name);
			}
		}

		// 制限時間
		if (battle_mode == 1 || battle_mode == 2)
		{
			// Seconds build up each frame. With a limit of 10, the battle is lost on the first
			// frame after about 10 seconds.
			commons.timer_count += Time.deltaTime;
			if (commons.timer_count >= commons.time_limit)
			{
				// BattleEnd sets battle_mode to 0 before the game-over coroutine starts, so this
				// branch cannot fire again on the next frame.
				BattleEnd();
				commons.zombie.DamageEffect(true, 0.5f);
				StartCoroutine(LimitAfter());
			}
		}
		// 飛びかかりをスワイプでかわす
		else if (battle_mode == 3 && !string.IsNullOrEmpty(commons.zombie.swipe_area.swipe))
		{
			// Stopping by name works because StartBattle started BattleLeap by name. Stopping it
			// first keeps the leap from going on to LimitAfter after the player has dodged.
			StopCoroutine("BattleLeap");
			commons.zombie.BattleMode03Stop();
			BattleEnd();
			StartCoroutine(BattleClear());
		}

		// StageUpdate runs every frame after the battle handling, battle or not.
		StageUpdate();
	}

	//--------------------------------------------------------
	//ステージで上書きする処理
	//--------------------------------------------------------
	/// <summary>
	/// 仕掛けをタップした時の処理。同じ名前のテキストスクリーンを開き、バトル中はその入力にする
	/// </summary>
	/// <param name="Name">タップしたオブジェクト名</param>
	public virtual void Gimmic(string Name)
	{
		// テキストスクリーンを開いた場合はその名前のテキスト（ステージに無ければテキスト枠を閉じる）
		UpscreenObject(Name);
		// now_up is compared after UpscreenObject, so text is shown only when this tap left a
		// screen of that name open. Has checks only the stage table, which is why "stage" is
		// passed.
		if (up_screen.now_up == Name)
		{
			if (serifu.Has(Name))
			{
				SerifuShow(Name, 0, "stage");
			}
			else
			{
				serifu.text_frame.SetActive(false);
			}
		}

		// シャッターコントローラー
		if (Name == commons.cmn_shutter_switch.name)
		{
			// shutter_state is true when the shutter is up, so each tap on the switch sends it the
			// other way.
			StartCoroutine(Shutter_Move(commons.shutter_state ? "down" : "up"));
		}

		ZombieBattle zombie = commons.zombie;
		// アイテムで攻撃
		if (battle_mode == 1 && Name == zombie.mode01.name && zombie.BattleMode01() == "clear")
		{
			BattleEnd();
			StartCoroutine(BattleClear());
		}
		// ターゲット撃ち
		else if (battle_mode == 2)
		{
			foreach (GameObject target in zombie.target_obj)
			{
				// A hit target is deactivated, so tapping it again fails the activeSelf check and
				// cannot count twice.
				if (Name == target.name && target.activeSelf)
				{
					target.SetActive(false);
					if (zombie.BattleMode02() == "clear")
					{
						BattleEnd();
						StartCoroutine(BattleClear());
					}
				}
			}
		}
	}

	/// <summary>
	/// テキストのイベント（表示した行に付いたもの）
	/// </summary>
	public virtual void TextAction(string eve)
	{
	}

	/// <summary>
	/// バックボタン（テキストスクリーンを閉じた後）の処理
	/// </summary>
	public virtual void BackBtnAction()
	{
	}

	/// <summary>
	/// スクリーン num を表示した時の処理
	/// </summary>
	public virtual void BgAction(int num)
	{
	}

	/// <summary>
	/// バトルに勝った時の処理
	/// </summary>
	protected virtual void BattleEvent()
	{
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	protected virtual void StageUpdate()
	{
	}

	/// <summary>
	/// シャッターを上げる（"up"）、下げる（"down"）。シャッターコントローラーから呼ばれる
	/// </summary>
	public virtual IEnumerator Shutter_Move(string mode)
	{
		TweenPosition shutter = commons.cmn_shutter.GetComponent<TweenPosition>();
		// The screen stays locked for the tween's duration. shutter_state changes only after that,
		// so it reads the old position while the shutter is moving.
		ChangeScreenLock(true);
		if (mode == "up")
		{
			shutter.PlayForward();
		}
		else
		{
			shutter.PlayReverse();
		}
		yield return new WaitForSeconds(shutter.duration);
		commons.shutter_state = (mode == "up");
		ChangeScreenLock(false);
	}

	//--------------------------------------------------------
	//画面操作
	//--------------------------------------------------------
	/// <summary>
	/// 画面の操作を止める（ブロッカー表示、ツールバー非表示）、または戻す
	/// </summary>
	public void ChangeScreenLock(bool lock_tgl)
	{
		// The same flag goes to the blocker and both toolbar toggles, so every lock(true) needs a
		// matching call with false to give control back.
		screen.blocker.SetActive(lock_tgl);
		TopToolbarToggle(lock_tgl);
		BottomToolbarToggle(lock_tgl);
	}

	/// <summary>
	/// アイテムボックスが開いていれば閉じる
	/// </summary>
	public void HideItemMenu()
	{
		if (item_menu_tgl)
		{
			// ItemMenuToggle switches the box either way, so the guard makes this call only ever
			// close it.
			ItemMenuToggle();
		}
	}

	/// <summary>
	/// サム（無線）を表示する
	/// </summary>
	public IEnumerator SamShow()
	{
		TweenAlpha sam = commons.cmn_sam.GetComponent<TweenAlpha>();
		ChangeScreenLock(true);
		commons.cmn_sam.SetActive(true);
		// The tween is reset first so each show fades in from the start, not from where the last
		// one ended.
		sam.ResetToBeginning();
		sam.PlayForward();
		yield return new WaitForSeconds(sam.duration);
		ChangeScreenLock(false);
	}

	/// <summary>
	/// サム（無線）を隠す
	/// </summary>
	public void SamHide()
	{
		commons.cmn_sam.SetActive(false);
	}

	/// <summary>
	/// 銃の扉を開閉する
	/// </summary>
	public void GunDoorToggle()
	{
		commons.cmn_gun_door.SetActive(!commons.cmn_gun_door.activeSelf);
	}

	/// <summary>
	/// 地下鉄のダクトを開閉する
	/// </summary>
	public void SubwayDuctToggle()
	{
		commons.cmn_subway_duct.SetActive(!commons.cmn_subway_duct.activeSelf);
	}

	/// <summary>
	/// エレベーターで階を移動する。画面は最初の待機より前に切り替える
	/// </summary>
	public IEnumerator HospitalFloorMove(string floor)
	{
		ChangeScreenLock(true);
		// Only "f1" changes screen, and it does so before the fade-in, so the new screen is what
		// fades in. Any other floor value only fades.
		if (floor == "f1")
		{
			PreStagewarp(screen.screen_obj[screen.f1_staget].name);
		}
		yield return StartCoroutine(fade.UIFadeIn(1.0f));
		fade.UIFadeOff();
		ChangeScreenLock(false);
	}

	//--------------------------------------------------------
	//バトル
	//--------------------------------------------------------
	/// <summary>
	/// バトルを始める
	/// </summary>
	/// <param name="mode">1:アイテム攻撃、2:ターゲット撃ち、3:飛びかかり</param>
	/// <param name="arg">モード 1、2 は制限時間、3 は飛びかかりの時間</param>
	public void StartBattle(int mode, float arg)
	{
		ZombieBattle zombie = commons.zombie;
		battle_mode = mode;
		// The timer is cleared and the limit set for every mode. Only modes 1 and 2 are timed in
		// Update, while mode 3 uses arg as the leap time. A mode other than 1 to 3 sets
		// battle_mode but shows nothing.
		commons.timer_count = 0;
		commons.time_limit = arg;

		if (mode == 1)
		{
			zombie.mode01.SetActive(true);
		}
		else if (mode == 2)
		{
			zombie.mode02.SetActive(true);
			zombie.SetBattleMode02();
		}
		else if (mode == 3)
		{
			zombie.mode03.SetActive(true);
			zombie.swipe_text.SetActive(true);
			zombie.swipe_area.Reset();
			// The coroutine is started by its string name so Update can cancel it with
			// StopCoroutine("BattleLeap") when a swipe arrives.
			StartCoroutine("BattleLeap", arg);
		}
	}

	/// <summary>
	/// 飛びかかり。かわせなかった場合はゲームオーバー
	/// </summary>
	private IEnumerator BattleLeap(float time)
	{
		// Reaching the lines after this yield means the leap ran to its end without being stopped
		// by a swipe, so it counts as a loss.
		yield return commons.zombie.BattleMode03(time);
		BattleEnd();
		StartCoroutine(LimitAfter());
	}

	/// <summary>
	/// バトルの入力を止める
	/// </summary>
	private void BattleEnd()
	{
		ZombieBattle zombie = commons.zombie;
		// The mode-3 objects are hidden only in mode 3, while mode01 and mode02 are hidden on
		// every call. Resetting battle_mode to 0 turns off both the Update branches and the battle
		// checks in Gimmic.
		if (battle_mode == 3)
		{
			zombie.mode03.SetActive(false);
			zombie.swipe_text.SetActive(false);
		}
		zombie.mode01.SetActive(false);
		zombie.mode02.SetActive(false);
		battle_mode = 0;
		commons.timer_count = 0;
		commons.time_limit = 0;
	}

	/// <summary>
	/// バトルに勝った：ゾンビが消えてから BattleEvent
	/// </summary>
	private IEnumerator BattleClear()
	{
		// BattleEvent runs only after ZombieHide has finished, so stage code sees the zombie
		// already gone.
		yield return StartCoroutine(commons.zombie.ZombieHide());
		BattleEvent();
	}

	/// <summary>
	/// 時間切れ・やられた後のゲームオーバー
	/// </summary>
	public IEnumerator LimitAfter()
	{
		// The lock is never released here, so input stays blocked through the game-over display,
		// which appears after 1 second, with TweenEnd called 1 second later.
		ChangeScreenLock(true);
		yield return new WaitForSeconds(1.0f);
		GameOver_On();
		yield return new WaitForSeconds(1.0f);
		ui.gameover.TweenEnd();
	}

	//--------------------------------------------------------
	//クリア・シーン移動
	//--------------------------------------------------------
	/// <summary>
	/// ステージクリア：セーブ、送信、クリア画面の表示（一度だけ）
	/// </summary>
	public IEnumerator StageClear()
	{
		// stage_clear_on is never reset in this class, so repeated calls in the same scene do
		// nothing.
		if (stage_clear_on)
		{
			yield break;
		}
		stage_clear_on = true;

		HideItemMenu();
		ChangeScreenLock(true);
		// The game is saved and sent right away, and the clear screen appears only after a further
		// 1 second wait.
		ActSaveGame();
		ActServerSend();
		yield return new WaitForSeconds(1.0f);
		ClearShow(true);
		ClearFadeTime(1.0f);
	}

	/// <summary>
	/// クリアボタンを消してからジョイント画面を出す
	/// </summary>
	public IEnumerator ShowJoint()
	{
		ClearShow(false);
		// The wait matches the clear button's fade so it has disappeared before the joint screen
		// opens.
		yield return new WaitForSeconds(ui.clear.btn_clear.GetComponent<TweenAlpha>().duration);
		JointShow();
	}

	/// <summary>
	/// フェードアウトしてシーンを移動する
	/// </summary>
	/// <param name="where">title、select、retry、next、stNN</param>
	public IEnumerator SceneMove(string where)
	{
		string scene = where;
		if (where == "title")
		{
			scene = "Title";
		}
		else if (where == "select")
		{
			scene = "StageSelect";
		}
		else if (where == "retry")
		{
			scene = Application.loadedLevelName;
		}
		else if (where == "next")
		{
			// With stage_num 7, "next" becomes "Stage08", and "st12" becomes "Stage12". Any other
			// string is loaded unchanged as a scene name.
			scene = "Stage" + (stage_num + 1).ToString("00");
		}
		else if (where.StartsWith("st"))
		{
			scene = "Stage" + where.Substring(2);
		}

		// The blocker goes up before the fade so no tap can start another action while the scene
		// is unloading.
		screen.blocker.SetActive(true);
		yield return StartCoroutine(fade.UIFadeOut(1.5f));
		SceneManager.LoadScene(scene);
	}
}
