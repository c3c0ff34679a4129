/*
 * Toggles the menu overlay when this object's collider is clicked. It hides ad views while the
 * menu is open and restores them when it closes. Which ad views are affected depends on AdState,
 * which is read once from PlayerPrefs at start.
 */
using UnityEngine;

public class MenuBarManager : MonoBehaviour
{
    public tk2dSprite MenubarSprite;    //メニューボタンのスプライト
    public bool MenubarFlg;
    public tk2dSprite MenubarBtnSprite; //メニューボタンのスプライト  
    public GameObject MenuBg;
    public GameObject AdWebViewIcon;    //アドマネージャアイコン
    public GameObject AdHeaderBanner;   //アドマネージャバナー
    public GameObject BarManager;
    public int AdState;

    // Use this for initialization
    void Start()
    {
        AdState = PlayerPrefs.GetInt("adEnable");

        // Enables this object's collider 13 seconds after start; OnMouseDown is only delivered
        // while it is enabled.
        Invoke("BtnColliderStart", 13.0f);       
    }
    void BtnColliderStart()
    {
        GetComponent<Collider>().enabled = true;
    }

    void OnMouseDown()
    {
       
        if (!MenubarFlg)
        {
            // AdState 1 affects the icon and top view, 2 the icon and bottom view, and 3 all
            // three; 0 or a missing key leaves the ads alone.
            if (AdState >= 1)
            {
                BarManager.SendMessage("AdWEbViewIconOff");
            }
            if (AdState == 1 || AdState == 3)
            {
                BarManager.SendMessage("AdViewTopOff");
            }
            if (AdState == 2 || AdState == 3)
            {
                BarManager.SendMessage("AdViewBottomOff");
            }
            MenubarBtnSprite.GetComponent<Collider>().enabled = false;
            // The open state shows the button at full alpha; closing sets its alpha to 0.265.
            MenubarBtnSprite.color = new Color(MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 1.0f);
            MenuBg.SetActive(true);
            MenubarFlg = true;
            

        }
        else if (MenubarFlg)
        {
            if (AdState >= 1)
            {
                BarManager.SendMessage("AdWEbViewIconOn");
            }
            if (AdState == 1 || AdState == 3)
            {
                BarManager.SendMessage("AdViewTopOn");
            }
            if (AdState == 2 || AdState == 3) 
            {
                BarManager.SendMessage("AdViewBottomOn");
            }
            MenubarBtnSprite.GetComponent<Collider>().enabled = false;
            MenubarBtnSprite.color = new Color(MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 0.265f);
            MenuBg.SetActive(false);
            MenubarFlg = false;

        }
    }
}
