/*
 * Tracks which numbered screen is shown and switches between them. A directional move looks up the
 * current index in left_to, right_to or center_to, and ScreenWarp finds an index by object name.
 * Both go through Move, which ignores negative targets, saves the previous index and activates
 * only the new screen.
 */
using UnityEngine;

/// <summary>
/// ステージのスクリーン（背景）を管理するクラス。
/// スクリーン番号ごとの移動先（左・右・中）と場所名はシーンで設定する。
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject blocker;					// スクリーンのタップを止めるブロッカー
	public GameObject blocker_item;				// アイテム欄表示中のブロッカー
	public string[] screen_name = { "" };		// スクリーン番号ごとの場所名
	public GameObject[] screen_obj;				// スクリーン番号ごとのオブジェクト（Screen_NN）
	public int first_staget;					// 開始時のスクリーン番号
	public int[] left_to;						// 左移動先（-1:なし）
	public int[] right_to;						// 右移動先（-1:なし）
	public int[] center_to;						// 中移動先（-1:なし）
	public int f1_staget;						// エレベーター（f1）の移動先

	/// <summary>今見ているスクリーン番号</summary>
	public int now_staget { get; private set; }

	/// <summary>直前に見ていたスクリーン番号</summary>
	public int prev_staget { get; private set; }

	/// <summary>
	/// 開始スクリーンを表示する
	/// </summary>
	public void InitSetting()
	{
		now_staget = first_staget;
		prev_staget = first_staget;
		ScreenShow();
	}

	public void LeftMove()
	{
		// now_staget is used as an index into each route array, so those arrays need an entry for
		// every screen index.
		Move(left_to[now_staget]);
	}

	public void RightMove()
	{
		Move(right_to[now_staget]);
	}

	public void CenterMove()
	{
		Move(center_to[now_staget]);
	}

	/// <summary>
	/// 名前（Screen_NN）で指定したスクリーンへ移動する
	/// </summary>
	public void ScreenWarp(string name)
	{
		for (int i = 0; i < screen_obj.Length; i++)
		{
			// Null entries are skipped, the first name that matches wins, and no match leaves the
			// screen as it is.
			if (screen_obj[i] != null && screen_obj[i].name == name)
			{
				Move(i);
				return;
			}
		}
	}

	private void Move(int target)
	{
		// A -1 in a route table means there is no exit that way. For example, left_to[3] = -1
		// keeps screen 3 and does not change prev_staget.
		if (target < 0)
		{
			return;
		}
		prev_staget = now_staget;
		now_staget = target;
		ScreenShow();
	}

	/// <summary>
	/// 今のスクリーンだけを表示する
	/// </summary>
	private void ScreenShow()
	{
		for (int i = 0; i < screen_obj.Length; i++)
		{
			if (screen_obj[i] != null)
			{
				screen_obj[i].SetActive(i == now_staget);
			}
		}
	}
}
