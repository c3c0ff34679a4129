/*
 * Shows the stage number as two digit sprites. Stage 27 gives tens 2 and ones 7; stage 105 gives 0
 * and 5.
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour {

	public GameObject obj;
	public UISprite st_num_01;
	public UISprite st_num_10;

	public void Init_StNum() {
		int dozens_num = GameManager.stage_num / 10 % 10;
		int one_num = GameManager.stage_num / 1 % 10;

		st_num_01.spriteName = "stage_number_" + one_num;
		st_num_10.spriteName = "stage_number_" + dozens_num;
	}

}
