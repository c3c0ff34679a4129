/*
 * Pins the footer banner to the bottom centre and the header banner to the top centre of the main
 * camera's view when the scene wakes, converting screen points to world space.
 */
using UnityEngine;

public class ToolBarManager : MonoBehaviour 
{
    private GameObject FooterBannerBase;   //バナー　
    private GameObject HeaderBannerBase;
    private GameObject BottomToolbar;      //メニューバー
    private GameObject BottomCursorbar;    //カーソルバー
    private GameObject TopToolBar;

    private UIAnchor UiBottomToolBarAnchor;


    void Awake()
    {
        int toolheight_offset = PlayerPrefs.GetInt("toolpos", 0);
        int cursorheight_offset = PlayerPrefs.GetInt("cursorpos", 0);

        //画面サイズにあわせ可動領域を変更
        
        FooterBannerBase = GameObject.Find("FooterBannerBase");
        // Both banners must exist under these names, or the position assignments below throw.
        HeaderBannerBase = GameObject.Find("HeaderBannerBase");

        // Screen point (width/2, 0) is the bottom centre, e.g. (540, 0) on a 1080-wide screen; the
        // footer keeps its own z.
        Vector3 BottomBarReal = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
        //バナーの立体マッピング　
        FooterBannerBase.transform.position = new Vector3(BottomBarReal.x, BottomBarReal.y, FooterBannerBase.transform.position.z);

        Vector3 TopBarReal = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
        // Unlike the footer, the header's z is set to 0.
        HeaderBannerBase.transform.position = new Vector3(TopBarReal.x, TopBarReal.y, 0);

        Vector3 BottomBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"), 0));
        Vector3 TopBarPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
        
        Debug.Log(FooterBannerBase.transform.localPosition);
    }
    void Start()
    {
    }
}
