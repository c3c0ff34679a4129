/*
 * Lays out the bars around the footer banner when the scene wakes. The banner is pinned to the
 * bottom centre of the main camera's view. The two bottom anchors are lifted by the banner's
 * height plus saved offsets, and the top toolbar moves to the top centre.
 */
using UnityEngine;

public class UiToolBarManager : MonoBehaviour
{
    private GameObject FooterBannerBase;   //バナー　
    private GameObject BottomToolbar;      //メニューバー
    private GameObject BottomCursorbar;    //カーソルバー
    private GameObject TopToolBar;

    private UIAnchor BottomToolBarAnchor;
    private UIAnchor BottomCursorBarAnchor;


	// Use this for initialization
	void Awake () 
    {
        int toolheight_offset = PlayerPrefs.GetInt("toolpos", 0);
        int cursorheight_offset = PlayerPrefs.GetInt("cursorpos", 0);

        //画面サイズにあわせ可動領域を変更
        BottomToolbar=GameObject.Find("BottomToolbar");
        BottomCursorbar=GameObject.Find("BottomCursorbar");
        TopToolBar=GameObject.Find("TopToolbar");

        FooterBannerBase = GameObject.Find("FooterBannerBase");


        // These anchor objects, the footer banner and the top toolbar must exist under these
        // names, or this method throws.
        BottomToolBarAnchor =  GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>();
        BottomCursorBarAnchor =  GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>();

        Vector3 BottomBarReal = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f , 0,0));
        //バナーの立体マッピング　
        FooterBannerBase.transform.position = new Vector3(BottomBarReal.x, BottomBarReal.y, FooterBannerBase.transform.position.z);

        Vector3 BottomBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"),0));
        // Renderer bounds max minus min gives the banner's world-space height; with a height of
        // 1.2 and a toolpos of 10 the toolbar offset is 11.2, and the cursor bar uses cursorpos
        // the same way.
        BottomToolBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer>().bounds.max.y - FooterBannerBase.GetComponent<Renderer>().bounds.min.y + toolheight_offset;
        BottomCursorBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer>().bounds.max.y - FooterBannerBase.GetComponent<Renderer>().bounds.min.y + cursorheight_offset;
       
        Vector3 TopBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
        TopToolBar.transform.position = new Vector3(TopBarPos.x, TopBarPos.y, TopToolBar.transform.position.z);      
        Debug.Log(FooterBannerBase.transform.localPosition);
	}
	void Start () 
    {
	}
	void Update () 
    {
	}
}
