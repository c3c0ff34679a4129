/*
 * Positions the bottom toolbar and ad views for the ad mode saved under the "adEnable" preference,
 * and forwards visibility messages to them. Start reads the saved toolbar margin and then runs
 * AdGo once. AdGo measures the top edge of the NendAdBanner sprite and, outside the StageSelect
 * scene, passes that height to Toolarea. It then places and starts the objects that the mode
 * needs. The other private methods only send VisibilityOn or VisibilityOff, either filtered by the
 * same mode or to every object.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {

	public GameObject BottomBar;
	public GameObject AdWebViewIcon;
	public GameObject AdViewTop;
	public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	public GameObject Toolarea;
	/// <summary>
	/// Extra world-space height added above the banner's top edge in modes 2 and 3. Start
	/// overwrites it from the "toolPos" preference, which defaults to 0.
	/// </summary>
	public float tool_margin;
	public Vector3 BottomPos;			//->ツールバーオブジェクトポジション
	public Vector3 AdViewBottomPos;		//->アドビューオブジェクトポジション
	public float BottomPos_y;			//->ツールバーOFFSET(Y値)
	float AdViewTop_pos_z;				//->広告ビューオブジェクトポジション(Z)
	Vector3 AdViewTop_pos;				//->広告ビューオブジェクトポジション

	// Use this for initialization
	void Awake () {

	}

	void Start () {
		// Must be read before AdGo runs, because modes 2 and 3 add this margin to the toolbar
		// height.
		tool_margin = PlayerPrefs.GetFloat ("toolPos", 0);
		AdGo();
	}

	private void AdGo(){
		// GameObject.Find returns null when no active object has this name, and the next line
		// would then throw, so the banner must be present and active.
		NendAdBanner = GameObject.Find ("NendAdBanner");
		tk2dSprite nendSprite = NendAdBanner.GetComponent<tk2dSprite> ();
		BottomPos_y = nendSprite.GetComponent<Renderer> ().bounds.max.y;
		// Toolarea is only dereferenced outside StageSelect, so it needs assigning only in the
		// other scenes.
		if (Application.loadedLevelName != "StageSelect") {
			
			Toolarea.SendMessage ("AdAreaGet", BottomPos_y);
		}

		Debug.Log ("adEnable" + PlayerPrefs.GetInt ("adEnable"));
		// GetInt returns 0 for an unset key, so an unset preference selects case 0. Values outside
		// 0–3 move nothing and start no ad view.
		switch(PlayerPrefs.GetInt("adEnable")){
			//DisAD以外
		case 0:
			//ツールバー位置調整
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			BottomBar.transform.position = new Vector3(BottomPos.x, BottomPos.y, BottomBar.transform.position.z);

			break;
		case 1:
			//AdViewTop
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			// A Vector2 has no z, so z is 0, which gives the screen's top center.
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f, Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);

			//ツールバー位置調整
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			BottomBar.transform.position = new Vector3(BottomPos.x, BottomPos.y, BottomBar.transform.position.z);

			AdViewTop.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");


			break;

		case 2:
			//ツールバー位置調整
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			// Unlike case 0, the toolbar sits above the banner. For example, a banner top at y =
			// -3.2 with tool_margin 0.5 puts the toolbar at y = -2.7.
			BottomBar.transform.position = new Vector3(BottomPos.x, BottomPos_y + tool_margin, BottomBar.transform.position.z);

			//AdViewBottom位置調整
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");
			break;

		case 3:
			// ツールバーの位置調整
			BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			BottomBar.transform.position = new Vector3(BottomPos.x, BottomPos_y + tool_margin, BottomBar.transform.position.z);

			// AdViewTopの位置調整
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f, Screen.height));
			AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);

			// AdViewBottomの位置調整
			AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
			AdViewBottom.transform.position = new Vector3(AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);

			AdViewTop.SendMessage("DispStart");
			AdViewBottom.SendMessage("DispStart");
			AdWebViewIcon.SendMessage("AdcpcDisp");

			break;

		default:
			break;
		}
	}
	//+++++++++++++++++++++

	/// <summary>Ads the on.</summary>
	private void AdOn(){
		// Mode 0 shows nothing here. Modes 1–3 show the icon plus the views that AdGo placed for
		// that mode.
		switch(PlayerPrefs.GetInt("adEnable")){
			//DisAD以外
		case 1:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			break;

		case 2:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");
			break;

		case 3:
			AdWebViewIcon.SendMessage("VisibilityOn");
			AdViewTop.SendMessage("VisibilityOn");
			AdViewBottom.SendMessage("VisibilityOn");

			break;

		default:
			break;
		}
	}

	//+++++++++++++++++++

	/// <summary>Ads the off.</summary>
	private void AdOff(){
		// Unlike AdOn, this leaves AdWebViewIcon as it is.
		switch(PlayerPrefs.GetInt("adEnable")){
			//DisAD以外
		case 1:
			AdViewTop.SendMessage("VisibilityOff");
			break;

		case 2:
			AdViewBottom.SendMessage("VisibilityOff");
			break;

		case 3:
			AdViewTop.SendMessage("VisibilityOff");
			AdViewBottom.SendMessage("VisibilityOff");
			break;

		default:
			break;
		}
	}

	//++++++++++++++++++


	/// <summary>Ads the display on.</summary>
	private void AdDisplayOn()
	{
		// Ignores the ad mode and messages all three objects, so each of them must be assigned
		// even in modes that never place it.
		AdViewTop.SendMessage("VisibilityOn");
		AdViewBottom.SendMessage("VisibilityOn");
		AdWebViewIcon.SendMessage("VisibilityOn");
	}
	
	//+++++++++++++++++++
	private void AdDisplayOff()
	{
		
		AdViewTop.SendMessage("VisibilityOff");
		AdViewBottom.SendMessage("VisibilityOff");
		AdWebViewIcon.SendMessage("VisibilityOff");
	}

	//+++++++++++++++++++
	private void AdWEbViewIconOn()
	{
		AdWebViewIcon.SendMessage("VisibilityOn");
	}

	//+++++++++++++++++++
	private void AdViewBottomOn()
	{
		
		AdViewBottom.SendMessage("VisibilityOn");
	}

	//+++++++++++++++++++
	private void AdViewTopOn()
	{
		
		AdViewTop.SendMessage("VisibilityOn");
	}

	//+++++++++++++++++++
	private void AdWEbViewIconOff()
	{
		AdWebViewIcon.SendMessage("VisibilityOff");
	}
	
	//+++++++++++++++++++++++
	private void AdViewBottomOff()
	{
		AdViewBottom.SendMessage("VisibilityOff");
	}

	//+++++++++++++++++++
	private void AdViewTopOff()
	{
		
		AdViewTop.SendMessage("VisibilityOff");
	}
}
