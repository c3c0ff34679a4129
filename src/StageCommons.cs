using UnityEngine;

/// <summary>
/// 各ステージ共通のオブジェクトと状態（ゾンビバトル、タイマー、シャッター、エレベーター等）。
/// </summary>
public class StageCommons : MonoBehaviour
{
	public ZombieBattle zombie;					// ゾンビバトル
	public GameObject cmn_elevator;				// エレベーター
	public GameObject cmn_box;					// 隠れる箱
	public GameObject cmn_shutter;				// シャッター（TweenPosition で上げ下げ）
	public GameObject cmn_shutter_switch;		// シャッターコントローラー
	public GameObject cmn_sam;					// サム（無線）
	public GameObject cmn_gun_door;				// 銃の扉
	public GameObject cmn_subway_duct;			// 地下鉄のダクト

	/// <summary>シャッターの状態（true:開、false:閉）</summary>
	public bool shutter_state { get; set; }

	/// <summary>制限時間（秒）</summary>
	public float time_limit { get; set; }

	/// <summary>経過時間（秒）</summary>
	public float timer_count { get; set; }
}
