/*
 * Stores the top and bottom toolbar objects. Init_Height shifts their anchors by offsets saved in
 * preferences.
 */
using UnityEngine;

public class UI_Toolbar : MonoBehaviour {

	[System.Serializable]
	public struct Toolbar_Top {
		public GameObject obj;
		public GameObject menu;
		public GameObject hint;
		public GameObject location;
		public GameObject item;
		public GameObject item_obj;
		public TweenPosition trophy;
	}
	[System.Serializable]
	public struct Toolbar_Bottom {
		public GameObject obj;
		public GameObject btn_move;
		public GameObject btn_left;
		public GameObject btn_right;
		public GameObject btn_in;
		public GameObject btn_gimmic;
		public GameObject btn_tap;
		public GameObject btn_close;
	}

	public Toolbar_Top top;
	public Toolbar_Bottom bottom;
	
	public void Init_Height() {
		int tool_t = PlayerPrefs.GetInt("tool_top", 100);
		int tool_b = PlayerPrefs.GetInt("tool_bottom", 100);

		UI2DSprite top_table 	= top.obj.GetComponent<UI2DSprite>();
		UI2DSprite bottom_table	= bottom.obj.GetComponent<UI2DSprite>();
        // The top bar moves down by tool_t and keeps its 584-unit span. With the default of 100,
        // its anchors become -100 and -684.
        top_table.topAnchor.absolute	= 0	   - tool_t;	// 天井基準値:(0)	現在値:(ビュー値)
        top_table.bottomAnchor.absolute	= -584 - tool_t;	// 天井基準値:(-584)	現在値:(ビュー値)
        // The bottom bar rises by tool_b and keeps a 176-unit span. The default of 100 gives
        // anchors of 100 and 276.
        bottom_table.topAnchor.absolute = 176 + tool_b;
        bottom_table.bottomAnchor.absolute = 0 + tool_b;
	}
}
