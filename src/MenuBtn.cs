/*
 * Leaves the current scene one second after HomeBtnGo or SelectBtnGo starts, destroying the root
 * Master object first.
 */
using UnityEngine;
using System.Collections;

public class MenuBtn : MonoBehaviour {

    public GameObject HomeBtn;
    public GameObject SelectBtn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator HomeBtnGo()
    {
        yield return new WaitForSeconds(1);
 
        menumove(true);
    }
    IEnumerator SelectBtnGo()
    {
        yield return new WaitForSeconds(1); 

        menumove(false);
    }
    private void menumove(bool HomeBtnflg)
    {
        Destroy(GameObject.Find("/Master"));
        // From Collection both routes go to Title; elsewhere AdWebViewIcon is told to remove
        // itself, then HomeBtnGo leads to Title and SelectBtnGo to StageSelect.
        if (Application.loadedLevelName == "Collection")
        {
            Application.LoadLevel("Title");
            
        }
        else
        {
            GameObject.Find("AdWebViewIcon").SendMessage("iconDestory");

            if (HomeBtnflg)
            {
                Application.LoadLevel("Title");
            }
            else if(!HomeBtnflg){
                Application.LoadLevel("StageSelect");
            }
        }
    }
    void Gohomesean()
    {
        Application.LoadLevel("Title");
    }
}
