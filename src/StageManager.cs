/*
 * Keeps the current stage number across scene loads, saves stage-clear progress to PlayerPrefs and
 * loads follow-up scenes by numeric choice code. The stage number is taken from the scene name in
 * Awake, so the component must first wake in a stage scene.
 */
using UnityEngine;

/// <summary>
/// StageClear管理
/// </summary>
public class StageManager : MonoBehaviour
{

	//Sceneに配置しておくかInspectorで指定しておくクラス

    public int StageNo;       //現在のステージNo
    public bool TitleSetFlg;  //タイトルフラグ
    public bool SelectStageSetFlg; //ステージ選択フラグ
    private GameObject AdIcon1;
    private GameObject AdIcon2;
    private GameObject AdEscapeIcon;
    private AdManager AM;
    

	// Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this);
        // Everything after the first two characters is parsed as the number, e.g. st05 gives 5 and
        // st12 gives 12; a tail that is not an integer makes int.Parse throw.
        StageNo = int.Parse(Application.loadedLevelName.Substring(2));      //ステージ番号の代入   
        Debug.Log("StageNo==="+StageNo);  //確認

    }
    void Start ()
    {
 
	}	
    /// <summary>
    /// セーブ処理
    /// </summary>
	void StageSave () 
    {
        PlayerPrefs.SetInt("StageNo", StageNo);
        PlayerPrefs.SetInt("StageNo" + StageNo, StageNo);
        // MyScore only rises: it is set when missing or when this stage number is higher.
        if (!PlayerPrefs.HasKey("MyScore") || StageNo > PlayerPrefs.GetInt("MyScore"))
        {
            PlayerPrefs.SetInt("MyScore", StageNo);
        }
        Debug.Log("StageNo" + StageNo);
        PlayerPrefs.SetString("ClearStage" + StageNo, "Clear");
        Debug.Log("StageNo" + StageNo+"ClearStage"+PlayerPrefs.GetString("ClearStage"+StageNo));

	}
    /// <summary>
    ///シーン遷移処理
    /// </summary>
	void SceneMove(int ClearNum)
    {
        if (ClearNum == 1)                      //"リトライ選択"
        {
            // Retry rebuilds the current scene name with a zero pad below 10, e.g. 7 gives st07.
            if (StageNo < 10)
            {
                Application.LoadLevel ("st0" + StageNo);
            }
            else
            {
                Application.LoadLevel ("st" + StageNo);
            }
        }
        if(ClearNum==2)                         //"次へ選択"
        {
            // Next goes to HappyEnd after stage 25, otherwise to the following stage, padded while
            // that stage is below 10: 8 gives st09, 9 gives st10.
            if (StageNo == 25)//次ステージの有無確認
            {
                Application.LoadLevel("HappyEnd");
            }
            else if (StageNo < 9)
            {
                Application.LoadLevel("st0" + (StageNo+ 1)); //次のステージへ
            }
            else
            {
                Application.LoadLevel("st" + (StageNo + 1));
            }                  
        }
        if(ClearNum==3)                         //"ステージセレクト"
        {
            Application.LoadLevel("Sys.StageSelect");   //ステージセレクトへ戻る
        }
        if (ClearNum == 4)                      //"リザルトへ"
        {
            Application.LoadLevel("Result");   //リザルトへ
        }
        if (ClearNum == 5)                      //"タイトルへ"
        {
            Application.LoadLevel("Sys.Title");   //タイトルへ
        }      

	}
	//タイトルセットフラグが真
	void TitleSet(){
		TitleSetFlg = true;
	}

	//ステージセレクトセットフラグが真
	void StageSelectSet(){
		SelectStageSetFlg = true;
	}
	void StageMove(string which)
	{

		// Removes only this component; its GameObject stays.
		Destroy(this);
	}
}
