using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SystemManager : MonoBehaviour
{

	// 各クラス
	public UIManager ui;					// UIを管理するクラス
	public ScreenManager screen;			// スクリーンを管理するクラス
	public UpscreenManager up_screen;	// 上部スクリーンを管理するクラス
	public ItemManager item;				// アイテムを管理するクラス
	public CharacterManager chara;		// キャラクターを管理するクラス
	public SerifuManager serifu;			// テキストを管理するクラス（喋るセリフ）
	public ClearObj clear;				// 終了できるアイテムのクラス
	private PointManager point;


	/// <summary>
	/// セリフのテキスト群
	/// </summary>
	public List<string> serifu_data { get; set; }


	/// <summary>
	/// セリフの位置群
	/// </summary>
	public List<int> serifu_cnt { get; set; }


	/// <summary>
	/// アクションイベントを保持する
	/// </summary>
	public string serifu_event { get; private set; }


	/// <summary>
	/// 共通テキストの起動判定値
	/// </summary>
	public bool cmn_text_on { get; set; }

	/// <summary>
	/// アイテム欄選択時のモード（0:個別、1:組み合わせ）
	/// </summary>
	private int ItemSelectMode;

	/// <summary>
	/// アイテムの選択状態
	/// </summary>
	public string item_state { get; set; }

	/// <summary>
	/// 表示アイテムフラグ
	/// </summary>
	public bool itemup_flg { get; set; }

	/// <summary>
	/// アイテムBOXを開けているか判定する
	/// </summary>
	public bool item_menu_tgl { get; set; }

	//--------------------------------------------------------
	//初期化処理
	//--------------------------------------------------------
	/// <summary>
	/// ゲーム全体の初期化。
	/// レベル開始時（シーンロード時）に実行
	/// </summary>
	public void InitSettings()
	{
		ui.InitSetting();
		item.InitSetting();
		chara.InitSetting();
		screen.InitSetting();
		up_screen.InitSetting();

		// テキストフレーム
		serifu_data = new List<string>();
		serifu_cnt = new List<int>();

		continue_tgl = true;
	}




	//--------------------------------------------------------
	//ボタンの磁石を解除する処理
	//--------------------------------------------------------
	/// <summary>
	/// テキストスクリーン背景の表示状態でボタン磁石を切り替える
	/// </summary>
	/// <param name="btn_show">If set to <c>true</c> ボタンの磁石がオン。false ボタンの磁石がオフ</param>
	public IEnumerator BtnTapToggle(bool btn_show)
	{
		Collider2D tap_collider = ui.tool.bottom.btn_tap.GetComponent<Collider2D>();
		ui.tool.bottom.btn_tap.SetActive(btn_show);
		
		tap_collider.enabled = false;
		yield return new WaitForSeconds(0.001f);
		tap_collider.enabled = true;
	}

	//--------------------------------------------------------
	//バックキーを押してテキストを閉じる処理
	//--------------------------------------------------------
	/// <summary>
	/// テキストスクリーン背景の表示状態でボタン磁石を切り替える
	/// </summary>
	/// <param name="btn_show">If set to <c>true</c> ボタンの磁石がオン。false ボタンの磁石がオフ</param>
	public IEnumerator BtnCloseToggle(bool btn_show)
	{
		Collider2D close_collider = ui.tool.bottom.btn_close.GetComponent<Collider2D>();
		ui.tool.bottom.btn_close.SetActive(btn_show);

		close_collider.enabled = false;
		yield return new WaitForSeconds(0.001f);
		close_collider.enabled = true;
	}


	/// <summary>
	/// ツールバー（上部）のオンオフ切り替え処理
	/// </summary>
	/// <param name="lock_tgl">If set to <c>true</c> Tool flag.</param>
	public void TopToolbarToggle(bool lock_tgl = true)
	{
		ui.tool.top.obj.SetActive(!lock_tgl);
	}

	/// <summary>
	/// ツールバー（上部）の磁石の状態を変更する
	/// </summary>
	/// <param name="lock_tgl">If set to <c>true</c> Tool flag.</param>
	public void TopToolbarCollider(bool lock_tgl = true)
	{
		ui.tool.top.item.GetComponent<Collider2D>().enabled = !lock_tgl;
		ui.tool.top.hint.GetComponent<Collider2D>().enabled = !lock_tgl;
		ui.tool.top.menu.GetComponent<Collider2D>().enabled = !lock_tgl;
	}


	/// <summary>
	/// ツールバー（下部）のオンオフ切り替え処理
	/// </summary>
	/// <param name="lock_tgl">If set to <c>true</c> Tool flag.</param>
	public void BottomToolbarToggle(bool lock_tgl = true)
	{
		ui.tool.bottom.obj.SetActive(!lock_tgl);
	}

	/// <summary>
	/// ツールバー（下部）の磁石の状態を変更する
	/// </summary>
	/// <param name="lock_tgl">If set to <c>true</c> Tool flag.</param>
	public void BottomToolbarCollider(bool lock_tgl = true)
	{
		ui.tool.bottom.btn_left.GetComponent<Collider2D>().enabled = !lock_tgl;
		ui.tool.bottom.btn_right.GetComponent<Collider2D>().enabled = !lock_tgl;
		ui.tool.bottom.btn_in.GetComponent<Collider2D>().enabled = !lock_tgl;
	}


	/// <summary>
	/// テキスト表示時にどちらのボタン磁石を有効にするか決める
	/// </summary>
	private void TextBtnToggle()
	{
		// テキスト再生中の場合
		if (serifu.text_close)
		{
			StartCoroutine(BtnTapToggle(false));
			StartCoroutine(BtnCloseToggle(true));
		}
		// テキスト再生中でない場合
		else
		{
			StartCoroutine(BtnTapToggle(true));
			StartCoroutine(BtnCloseToggle(false));
		}
	}


	/// <summary>
	/// 特定のボタンを非表示にする（もっとアプリ）
	/// </summary>
	public void MoreApp_Hide()
	{
		ui.joint.obj.transform.Find("Btn_Frame/Btn_MoreApp").gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// スクリーンを操作する
	/// </summary>
	/// <param name="lock_tgl">スクリーンの操作を不可にする場合はtrue</param>
	public void ScreenLock(bool lock_tgl = true)
	{
		// ブロッカー表示判定
		screen.blocker.SetActive(lock_tgl);
		
		// ツールバー（下部）のモバイルボタン表示判定
		ui.tool.bottom.btn_move.SetActive(!lock_tgl);
	}
	
	
	/// <summary>
	/// スクリーンの状態を取得する
	/// </summary>
	/// <returns>スクリーンのステージ情報</returns>
	/// <param name="target">Target.</param>
	public int ScreenGetState(string target)
	{
		// 今見ているステージの状態を取得
		if (target == "now")
		{
			return screen.now_staget;
		}
		
		// 直前に見ていたステージの状態を取得
		if (target == "prev")
		{
			return screen.prev_staget;
		}
		
		// stageの状態を返す
		return -1;
	}


	/// <summary>
	/// Pres the tage.
	/// </summary>
	/// <param name="_stagename">Stagename.</param>
	public void PreStagewarp(string _stagename)
	{
		// The arrows and the location label are refreshed after the warp so they match the new
		// stage.
		screen.ScreenWarp(_stagename);
		MoveLimit();
		ScreenName();
	}

	/// <summary>
	/// 左方向、右方向の指示を受け取り指定方向へ移動する
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void ScreenMove(string direction)
	{
		// 左に移動
		if (direction == "left")
		{
			screen.LeftMove();
			MoveLimit();
		}
		// 右に移動
		else if (direction == "right")
		{
			screen.RightMove();
			MoveLimit();
		}
		// 真ん中に移動
		else if (direction == "center")
		{
			screen.CenterMove();
			MoveLimit();
		}
		
		// 今見ているステージの場所名を飲み込ませる
		ScreenName();
	}


	/// <summary>
	/// 今見ているステージの場所名を変える
	/// </summary>
	public void ScreenName()
	{
		int now_state = screen.now_staget;		// 今見ているステージの状態を取得
		UILabel location = ui.tool.top.location.GetComponent<UILabel>();
		location.text = screen.screen_name[now_state];
	}


	/// <summary>
	/// Moves the limit.
	/// </summary>
	public void MoveLimit()
	{
		GameObject btn_left = ui.tool.bottom.btn_left;
		GameObject btn_right = ui.tool.bottom.btn_right;
		GameObject btn_in = ui.tool.bottom.btn_in;

		btn_left.SetActive(false);
		btn_right.SetActive(false);
		btn_in.SetActive(false);

		switch (screen.now_staget)
		{
			case 0:
				break;
			case 1:
				// 全ステージの状態を管理し、すべてクリアしている場合は右矢印を表示
				if (GameManager.stage_num > 5)
				{
					btn_right.SetActive(true);
				}
				btn_in.SetActive(true);
				break;
			case 2:
				btn_left.SetActive(true);
				break;
			case 3://メガネ//何もなし
				break;
			case 4:
				btn_in.SetActive(true);
				break;
			case 5:
				btn_in.SetActive(true);
				break;
			case 6:
				btn_right.SetActive(true);
				break;
			case 7:
				btn_left.SetActive(true);
				break;
			case 8:
				btn_in.SetActive(true);
				break;
			case 9:
				btn_in.SetActive(true);
				break;
			case 10:
				btn_in.SetActive(true);
				break;
			default:
				break;
		}
	}


	/// <summary>
	/// テキストスクリーンを操作する
	/// </summary>
	/// <param name="lock_tgl"></param>
	public void UpScreenLock(bool lock_tgl = true)
	{
		// ブロッカー表示判定
		screen.blocker.SetActive(lock_tgl);

		// ツールバー（下部）の虫眼鏡ボタン表示判定
		ui.tool.bottom.btn_gimmic.SetActive(!lock_tgl);
	}


	/// <summary>
	/// テキストスクリーンの状態を返す
	/// </summary>
	public int UpScreenGetState()
	{
		return up_screen.state;
	}
	

	/// <summary>
	/// テキストスクリーンオブジェクトの判定用
	/// </summary>
	/// <param name="target">仕掛けオブジェクト名</param>
	public void UpscreenObject(string target)
	{
		// UpscreenShow runs once for every matching name, so duplicate names open the screen more
		// than once.
		for(int i = 0; i < up_screen.obj.Count; i++)
		{
			if(target == up_screen.obj[i].name)
            {
				UpscreenShow(target);
            }
		}
	}

	/// <summary>
	/// テキストスクリーンを表示させて中身を更新する
	/// </summary>
	/// <param name="name">新たに表示するテキスト名、ボタンのスプライト名</param>
	public void UpscreenShow(string name, string situation = "Upscreen")
	{
		// 個別テキストまたはアイテムテキスト表示中
		if(up_screen.state == 0)
        {
			serifu.text_frame.SetActive(true);
			ui.tool.bottom.btn_move.SetActive(false);
        }
		// セリフ送り中分岐処理へ（上限に達していれば画面は開かないので積まない）
		else if(up_screen.state < up_screen.max)
        {
			// serifu_data and serifu_cnt are parallel stacks, so they must always be pushed and
			// popped together to keep each index matched.
			serifu_data.Add(serifu.text_data);
			serifu_cnt.Add(serifu.text_cnt);
		}

		// テキストのstateが上限未満の場合は表示を受け付ける
		if(up_screen.state < up_screen.max)
		{
			// 通常のテキスト表示
			if(situation == "Upscreen")
			{
				AudioController.Play("screen_up");
				up_screen.Show(name);
				StartCoroutine(BtnCloseToggle(true));
			}


			// テキスト表示状態変更（テキストスクリーン）
			else if(situation == "TextUp")
            {
				AudioController.Play("screen_up");
				up_screen.Show(name);
				StartCoroutine(BtnCloseToggle(true));
			}
			

			// テキスト表示状態変更（アイテムボックス）
			else if(situation == "ItemUp")
			{
				// テキスト表示用
				SerifuShow(name, 0, "item");

				// テキストスクリーンを開く
				if(!itemup_flg)
				{
					up_screen.Show(name);
				} 
				// テキストスクリーンを書き換える
				else
				{
					up_screen.Change(name);
				}

				StartCoroutine(BtnCloseToggle(true));
			}
		}
	}


	/// <summary>
	/// テキストスクリーンの表示を書き換える
	/// </summary>
	/// <param name="up_name">テキスト名</param>
	public void UpscreenChange(string up_name)
	{
		up_screen.Change(up_name);
	}


	/// <summary>
	/// テキストスクリーンを前のテキストに戻して表示する
	/// state：0、1	テキスト欄、単独表示
	/// それ以外	前のテキストへ戻る
	/// </summary>
	public void UpscreenBack()
	{
		if(up_screen.state <= 1)
        {
			// テキスト欄を閉じる処理
			UpscreenClose();
        }
		else
		{
			serifu.text_frame.SetActive(false);

			// 前のゲームを再表示
			up_screen.Back();
			StartCoroutine(BtnCloseToggle(true));

			// クリア・エラー時のセリフの場合
			if(cmn_text_on)
            {
				// The common-text branch redisplays up_screen.now_up from its first line. It still
				// pops the saved entry so the two stacks stay in step with the screen stack.
				int end = serifu_data.Count - 1;
				SerifuShow(up_screen.now_up, 0, "stage");
				serifu_data.RemoveAt(end);
				serifu_cnt.RemoveAt(end);
				cmn_text_on = false;
            }
			// それ以外
			else
            {
				int end = serifu_data.Count - 1;
				SerifuShow(serifu_data[end], serifu_cnt[end], "stage");
				serifu_data.RemoveAt(end);
				serifu_cnt.RemoveAt(end);
            }
		}
	}


	/// <summary>
	/// テキストスクリーンを閉じる
	/// </summary>
	public void UpscreenClose()
	{
		serifu.text_frame.SetActive(false);
		ui.tool.bottom.btn_move.SetActive(true);

		// テキストスクリーンを閉じる
		up_screen.Close();

		// 閉じた際に、文章表示イベントを初期化しておく
		serifu_event = string.Empty;
		serifu.text_cnt = 0;
		serifu.text_close = false;

		StartCoroutine(BtnCloseToggle(false));
		cmn_text_on = false;
		itemup_flg = false;
	}


	/// <summary>
	/// アイテムボックス開閉を開く
	/// </summary>
	public void MenuShow()
	{
		// ブロックを除外
		screen.blocker.SetActive(true);
		ui.MenuEnable();
	}
	
	/// <summary>
	/// アイテムボックス開閉を閉じる
	/// </summary>
	public void MenuHide()
	{
		// ブロック除外を解除
		screen.blocker.SetActive(false);
		ui.MenuDisable();
	}
	

	/// <summary>
	/// アイテムボックスを開閉する処理
	/// </summary>
	public void ItemMenuToggle()
	{
		// アイテムBOXを開く
		if(!item_menu_tgl)
		{
			ItemMenuShow();
			item_menu_tgl = true;
		}
		// アイテムBOXを閉じる
		else
		{
			ItemMenuHide();
			ItemStateReset();
			item_menu_tgl = false;
		}
	}

	/// <summary>
	/// アイテムボックスを開く処理
	/// 中身を更新する場合もここへ飛ぶ
	/// </summary>
	public void ItemMenuShow()
	{
		ui.ItemMenuEnable();

		// アイテム欄専用のブロック解除
		screen.blocker_item.SetActive(true);

		// ツールバー（下部）を無効化
		up_screen.tween.PlayForward();
		BottomToolbarCollider(true);
	}

	/// <summary>
	/// アイテムボックスを閉じる処理
	/// </summary>
	public void ItemMenuHide()
	{
		ui.ItemMenuDisable();

		// アイテム欄専用のブロック解除
		screen.blocker_item.SetActive(false);

		// ツールバー（下部）の復帰
		up_screen.tween.PlayReverse();
		BottomToolbarCollider(false);

		// The tween is reset to its start before playing, so the fade runs in full on every close.
		item.item_dummy.GetComponent<TweenAlpha>().ResetToBeginning();
		item.item_dummy.GetComponent<TweenAlpha>().PlayForward();
	}


	/// <summary>
	/// トロフィーを表示する
	/// </summary>
	public IEnumerator TrophyGetEvent(int num)
	{
		// トロフィーが未解除の場合
		if(PlayerPrefs.GetString("Trophy_" + num, "non") != "get")
		{
			ui.trophy.TrophyGet(num);
			ui.tool.top.trophy.PlayForward();
			yield return new WaitForSeconds(2.0f);
			ui.tool.top.trophy.PlayReverse();
		}
	}

	/// <summary>
	/// 全クリトロフィーの画面を出す
	/// </summary>
	public void TrophyOn()
    {
		ui.trophy.obj.SetActive(true);

		// Admob RectangleHide
		if(Singleton<AdManager>.Instance != null && AdManager.IsAd == true)
        {
			Singleton<AdManager>.Instance.RectangleHide("レクタングル");
        }
	}
	
	
	/// <summary>
	/// 全クリトロフィーの画面を消す
	/// </summary>
	public void TrophyOff()
    {
		ui.trophy.obj.SetActive(false);

		// Admob RectangleShow
		if(Singleton<AdManager>.Instance != null && AdManager.IsAd == true)
        {
			Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }
	}


	/// <summary>
	/// アイテム取得設定
	/// </summary>
	/// <param name="num">アイテム名に対応した番号</param>
	/// <param name="name">テキストスクリーン名</param>
	/// <param name="mode">表示モード（表示する時はtrue、非表示の時はfalse）</param>
	public void ItemGet(int num, string name, bool mode = true)
	{
		// アイテム表示状態にする
		item.ItemEnable(num, name);
		// 獲得テキストを表示する場合
		if(mode)
        {
			AudioController.Play("item_get");
			UpscreenShow(name, "ItemUp");
			// itemup_flg is set after the call, so the first item shown uses Show and later ones,
			// while the close-up stays open, use Change (UpscreenClose clears it).
			itemup_flg = true;
		}
		// 獲得テキストを表示しない場合
		else
        {
		}
	}
	
	
	/// <summary>
	/// アイテム使用設定
	/// </summary>
	/// <param name="num">アイテム名に対応した番号</param>
	public void ItemUse(int num)
	{
		// アイテム表示を隠す
		item.ItemDisable(num);

		// 状態にアイテム名を記録
		item_state = item.state;
	}
	
	/// <summary>
	/// アイテム利用状態または表示状態の処理
	/// </summary>
	/// <param name="use_item_obj">タッチしたアイテムオブジェクト</param>
	/// <param name="use_item_num">使用アイテム名に対応した番号</param>
	public void ItemSelect(GameObject use_item_obj, int use_item_num)
	{
		// 個別モードの場合処理を開始
		if(ItemSelectMode == 0)
		{
			// ⑨<選択時間に関する点検>既存状態と選択状態を比較し結果分岐処理へ
			if(item.pre_state != use_item_num)
			{
				// ⑩<実行結果に関する点検>獲得・選択状態をチェックし実行処理へ
				item.SingleItemSelect(use_item_num);
				item_state = item.state;
			}
	
			// ⑨<選択時間に関する点検>獲得・利用状態をチェックし結果分岐処理へ
			else if(item.state.Contains("_use") && item.pre_state == use_item_num)
			{
				// テキストスクリーンとアイテム欄テキスト処理へ
				string item_name = use_item_obj.GetComponent<UISprite>().GetAtlasSprite().name;
				UpscreenShow(item_name, "ItemUp");
				item.SingleItemSelect(use_item_num);
				item_state = item.state;
				itemup_flg = true;	
			}
	
			// ⑨<選択時間に関する点検>獲得・選択状態をチェックし結果分岐処理へ
			else if(item.state.Contains("_up") && item.pre_state == use_item_num)
            {
				// ⑩<実行結果に関する点検>選択状態を解除し実行処理へ
				AudioController.Play("item_select");
				item.SingleItemSelect(use_item_num);
				item_state = item.state;
				itemup_flg = false;
			}
		}
	}

	/// <summary>
	/// アイテム欄で表示状態だった場合に判定を回避させる
	/// </summary>
	public void ItemStateReset()
    {
		if(item.state.Contains("_up"))
        {
			item_state = string.Empty;
			item.state = string.Empty;
		}
    }
	
	
	/// <summary>
	/// 表示するテキストの内容を案内する処理
	/// </summary>
	public void SerifuShow(string gimmic, int num = 0, string eve = "stage")
	{
		// 初期化
		serifu.text_close = false;

		// 選択するテキストを更新し起動イベントを確認する
		serifu.SelectEvent(gimmic, eve);
		
		// 表示対象とテキスト表示位置に関する処理
		string who = serifu.TextCharacter("who");
		string where = serifu.TextCharacter("where");
		
		// テキストに付与する起動イベント
		GetTextEvent();

		// テキストを表示
		serifu.TextChange(num);

		// テキスト位置を補正
		GetTextPosition();

		// 案内対象の表示
		chara.CharaOn(who, where);

		// ボタン磁石
		TextBtnToggle();
	}
	

	/// <summary>
	/// 表示中のテキストを変換する処理
	/// </summary>
	public void SerifuChange()
	{
		// 表示対象を表示する
		string who = serifu.TextCharacter("who");
		string where = serifu.TextCharacter("where");
		
		// テキスト変更
		serifu.text_cnt++;

		// テキストに付与する起動イベント
		GetTextEvent();

		// テキストの表示位置を補正する
		GetTextPosition();

		// テキスト表示
		serifu.TextChange(-1);

		// 案内対象の表示
		chara.CharaOn(who, where);

		// ボタン磁石
		TextBtnToggle();
	}


	/// <summary>
	/// テキスト位置を補正する
	/// </summary>
	public void GetTextPosition()
	{
		string pos = serifu.TextPosition();
		UILabel label = serifu.text_label.GetComponent<UILabel>();

		// 左
		if(pos == "left")
		{
			label.leftAnchor.absolute = 14;
			label.rightAnchor.absolute = -11;
			label.ResetAndUpdateAnchors();
			label.pivot = UIWidget.Pivot.TopLeft;
		}
		// 右
		else if(pos == "right")
		{
			label.leftAnchor.absolute = 14;
			label.rightAnchor.absolute = -11;
			label.ResetAndUpdateAnchors();
			label.pivot = UIWidget.Pivot.TopLeft;
		}
		// 真ん中
		else if(pos == "center")
		{
			label.leftAnchor.absolute = 14;
			label.rightAnchor.absolute = -11;
			label.ResetAndUpdateAnchors();
			label.pivot = UIWidget.Pivot.Center;
		}
	}



	/// <summary>
	/// テキストのイベントを取得する
	/// </summary>
	public void GetTextEvent()
	{
		serifu_event = serifu.SetTextAction();
	}


	/// <summary>
	/// ゲームクリア・画面を表示する。
	/// 機器により中身を書き換え
	/// </summary>
	public void ClearShow(bool tgl)
	{
		if(tgl)
        {
			// ブロッカー表示判定
			screen.blocker.SetActive(true);

			// ボタンの表示
			ui.clear.obj.SetActive(true);
		}
		else
        {
			TweenAlpha fade = ui.clear.btn_clear.GetComponent<TweenAlpha>();
			fade.PlayReverse();
		}
	}


	/// <summary>
	/// クリアボタンのフェード時間を設定する。
	/// </summary>
	public void ClearFadeTime(float _duration)
    {
        TweenAlpha fade = ui.clear.btn_clear.GetComponent<TweenAlpha>();
		Collider2D fade_col = ui.clear.btn_clear.GetComponent<Collider2D>();

		// Sets the clear button's fade duration and makes the button tappable again.
		fade.duration = _duration; // ロスタイム(待機時間)
		fade_col.enabled = true; // ボタンを有効化
	}


	/// <summary>
	/// ジョイント・画面を表示する。
	/// 機器により中身を書き換え
	/// </summary>
	public void JointShow()
	{
		ui.JointEnable();
	}


	/// <summary>
	/// セーブ処理をさせる
	/// </summary>
	public void ActSaveGame()
	{
		// ステージデータ保存
		clear.StageSave();
	}


	/// <summary>
	/// ランキングの送信処理をさせる
	/// </summary>
	public void ActServerSend()
	{
		// ランキング送信
		StartCoroutine(clear.ServerSend());
	}


	/// <summary>
	/// ヒント・画面を表示する。
	/// 機器により中身を書き換え
	/// </summary>
	public void HintShow()
	{
		ui.hint.obj.SetActive(true);

		// ブロッカー表示判定
		screen.blocker.SetActive(true);
	}

	/// <summary>
	/// ヒント・非表示にする。
	/// 機器により中身を書き換え
	/// </summary>
	public void HintHide()
	{
		ui.hint.obj.SetActive(false);

		// ブロッカー表示判定
		screen.blocker.SetActive(false);
	}


	/// <summary>
	/// ヒント・画面の中身をを表示
	/// 機器により中身を書き換え
	/// </summary>
	public IEnumerator HintView(string mode)
	{
        TweenAlpha _fade = ui.hint.back_fade.GetComponent<TweenAlpha>();
         TweenAlpha _note = ui.hint.note.GetComponent<TweenAlpha>();
        TweenAlpha _report = ui.hint.report.GetComponent<TweenAlpha>();

		// 10の位と1の位
		int Num10 = GameManager.stage_num / 10 % 10;
		int Num01 = GameManager.stage_num / 1 % 10;

		// ヒント画面表示
		ui.hint.main.SetActive(true);
		
		// ノートのアニメーション
		if(mode == "Hint_01")
        {
			_fade.PlayForward();
			yield return new WaitForSeconds(_fade.duration);
			_note.PlayForward();
			yield return new WaitForSeconds(_note.duration);
		}

		// ノートのアニメーション
		else if(mode == "Hint_02")
        {
			_fade.PlayForward();
			yield return new WaitForSeconds(_fade.duration);
			_note.PlayForward();
			yield return new WaitForSeconds(_note.duration);
		}

		// レポートのアニメーション
		else if(mode == "Hint_03")
        {
			_fade.PlayForward();
			yield return new WaitForSeconds(_fade.duration);
			_report.PlayForward();
			yield return new WaitForSeconds(_report.duration);
		}


		// テキスト表示オン
		ui.hint.hint_label.gameObject.SetActive(true);

		// ヒントのファイルを決める
		ui.hint.SelectHint(mode + Num10 + "_" + Num01);

		// ヒント表示
		ui.hint.HintChange(0);
	}
	
	
	/// <summary>
	/// ゲームオーバーの選択状態を決める
	/// </summary>
	/// <value><c>true</c> if m p continue; otherwise, <c>false</c>.</value>
	public bool continue_tgl { get; set; }

	/// <summary>
	/// Each call flips continue_tgl and swaps the yes and no sprites. InitSettings sets
	/// continue_tgl to true, so the first call after it switches the choice to no.
	/// </summary>
	public void ContinueSelect()
	{
		// 表 ボタン
		if(!continue_tgl)
		{
			ui.gameover.btn_yes.GetComponent<UISprite>().spriteName = "over_text_yes_02";
			ui.gameover.btn_no.GetComponent<UISprite>().spriteName = "over_text_no_01";
			continue_tgl = true;
		}
		// 裏 ボタン
		else
		{
			ui.gameover.btn_yes.GetComponent<UISprite>().spriteName = "over_text_yes_01";
			ui.gameover.btn_no.GetComponent<UISprite>().spriteName = "over_text_no_02";
			continue_tgl = false;
		}
	}
	
	/// <summary>
	/// ゲームオーバー画面を表示する
	/// </summary>
	/// 機器により中身を書き換え
	public void GameOver_On()
    {
		ui.gameover.obj.SetActive(true);
		screen.blocker.SetActive(true);
	}
}
