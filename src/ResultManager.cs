/*
 * Runs the result screen. A timed tween sequence ends by showing the review panel, and closing the
 * panel reveals the result and asobi buttons. GoHome or GoSelect then fades out and loads Title or
 * StageSelect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ResultManager : MonoBehaviour
{

	//ポジションアニメーション
	public TweenPosition obj_plane;
	public TweenPosition obj_title;
	public TweenPosition obj_ticket;
	//スケールアニメーション
	public TweenScale obj_stamp;

	//レビュー表示システム
	public GameObject review_obj;
	public GameObject result_btn_obj;
	public GameObject asobi_btn_obj;

	//フェード機能をまとめた
	public UI_Fade fade;

	//ステージ読み込みディクショナリ
	static Dictionary<string, int> stage_table;

	void Start()
	{
		StartCoroutine(ResultAnimation());
	}

	public void GoHome()
	{
		AudioController.Play("btn_imp");
		AudioController.StopMusic(1.0f);
		StartCoroutine(SceneMove("title"));
	}

	/// <summary>ステージ選択ボタンを押した時の処理</summary>
	public void GoSelect()
	{
		AudioController.Play("btn_imp");
		AudioController.StopMusic(1.0f);
		StartCoroutine(SceneMove("select"));
	}

	public void ReviewClose()
	{
		AudioController.Play("screen_up");

		review_obj.SetActive(false);
		// These buttons stay hidden until the review panel is dismissed.
		result_btn_obj.SetActive(true);
		asobi_btn_obj.SetActive(true);
	}


	/// <summary> シーン遷移に使われるコルーチン</summary>
	public IEnumerator SceneMove(string where)
	{
		// フェードアウトさせる
		yield return StartCoroutine(fade.UIFadeOut(1.5f));

		// フェードが終わったら次の画面を出現させる
		switch (where)
		{
			// Keys other than select and title fade the screen out and load no scene.
			case "select":
                SceneManager.LoadScene("StageSelect");
				break;
			case "title":
                SceneManager.LoadScene("Title");
				break;
		}
		
	}

	IEnumerator ResultAnimation()
	{

		// Timeline from scene start: plane and title at 2 s, ticket at 5 s, stamp at 6 s, review
		// panel at 8 s.
		yield return new WaitForSeconds(2f);

		obj_plane.PlayForward();
		obj_title.PlayForward();

		yield return new WaitForSeconds(3f);

		obj_ticket.PlayForward();

		yield return new WaitForSeconds(1f);

		obj_stamp.PlayForward();

		yield return new WaitForSeconds(2f);

		review_obj.SetActive(true);

		yield break;
	}
	
}
