/*
 * Drives the title screen. On start it loads the announcement web view only when the activity
 * package allows display, then plays the title music. The start and select buttons hide the ad
 * banner and fade out over 2.5 seconds before loading Opening or StageSelect. The trophy panel
 * hides the banner while open and shows it again on close.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class TitleManager : MonoBehaviour
{

	public ActPackage actpackage;	// ヨムゾー発表の活動報告
	public AdEscapeBaner adbanner;
    public GameObject more_app;		// ほかのアプリ
	public UI_Fade fade;            // フェード機能をまとめた

	public GameObject act_base;		// 活動報告のUI全体
	//ManualPopUp
    public GameObject prefab01;
	public GameObject trophy;

	//ステージ読み込みディクショナリ
	static Dictionary<string, int> stage_table;

    // Use this for initialization
    void Start()
    {
		//お知らせ表示時にbannerを読み込む
		bool act_flag = actpackage.EnableDisplay();
		if (act_flag)
		{
			actpackage.LoadUniWebView();
		}        

		AudioController.PlayMusic("title");
        
    }

    /// <summary>スタートボタンを押した時の処理</summary>
    public void GoStart()
    {
		AudioController.Play("btn_imp");
        AudioController.StopMusic(1.0f);
        adbanner.Hide();
        StartCoroutine(SceneMove("opening"));

		// prefab01 is created right away, while the fade coroutine is still running.
		Instantiate(prefab01);
    }

	/// <summary>ステージ選択ボタンを押した時の処理</summary>
	public void GoSelect()
	{
		AudioController.Play("btn_imp");
		AudioController.StopMusic(1.0f);
		adbanner.Hide();
		StartCoroutine(SceneMove("select"));
	}

	/// <summary>トロフィーを開けた処理</summary>
	public void OpenTrophy()
	{ 		
		AudioController.Play("menu_open");  //SE音再生

		trophy.SetActive(true);
		adbanner.Hide();
	}

	/// <summary>トロフィーを閉じた処理</summary>
	public void CloseTrophy()
	{
		AudioController.Play("menu_close");  //SE音再生

		trophy.SetActive(false);
		adbanner.Show();
	}


	/// <summary>活動報告用の閉じる処理</summary>
	public void ActClose()
	{
		AudioController.Play("btn_close");

		actpackage.Close ();
		// The package is closed before its object is deactivated and the banner returns.
		actpackage.gameObject.SetActive (false);

		//お知らせに使うバナーを再表示
		adbanner.Show();
	}


	/// <summary> シーン遷移に使われるコルーチン</summary>
	public IEnumerator SceneMove(string where)
	{
		// フェードアウトさせる
		yield return StartCoroutine(fade.UIFadeOut(2.5f));

		// フェードが終わったら次の画面を出現させる
		switch(where)
		{
			// Keys other than select and opening only fade out.
			case "select":
				SceneManager.LoadScene("StageSelect");
				break;
			case "opening":
                SceneManager.LoadScene("Opening");
				break;
		}
	}
}
