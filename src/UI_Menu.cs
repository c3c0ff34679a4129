/*
 * Holds the menu screen's objects and sets its two stage-number digit sprites from
 * GameManager.stage_num.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour {
	
	public GameObject obj;
	public GameObject close;
	public UISprite st_num_01;				/// ステージ1の位
	public UISprite st_num_10;				/// ステージ1の十

	public UILabel point_label;				///ヒントポイントラベル

	public void Init_StNum() {
		int dozens_num = GameManager.stage_num / 10 % 10;
		// Dividing by 1 keeps the value, so this yields the last digit. For example, stage 8 gives
		// ones 8 and tens 0.
		int one_num = GameManager.stage_num / 1 % 10;

		st_num_01.spriteName = "stage_number_" + one_num;
		st_num_10.spriteName = "stage_number_" + dozens_num;
	}
}
