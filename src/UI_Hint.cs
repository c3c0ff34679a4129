/*
 * Plays a named sequence of hint pages from HintSetting. SelectHint picks the sequence and
 * HintChange shows its pages one at a time. Reaching an EXIT entry fades out the note or report
 * and closes the hint.
 */
using UnityEngine;
using System.Collections;

public class UI_Hint : MonoBehaviour {
	public GameObject obj;					/// <summary>ヒントオブジェクト.</summary>
	public GameObject main;					/// <summary>ヒント本体.</summary>
	public GameObject back_fade;			/// <summary>ヒントメイン.</summary>
	public GameObject note;					/// <summary>ノートオブジェクト.</summary>	ノート
	public GameObject report;				/// <summary>レポートオブジェクト.</summary>	レポート
	public UILabel hint_label;				/// <summary>ヒント文.</summary>
	[SerializeField]
	private HintSetting setting;			/// <summary>ヒント設定管理.</summary>
	private HintSetting.Data data;			/// <summary>ヒントデータ.</summary>
	private int hint_cnt;					/// <summary>ヒントカウント.</summary>

	#region hintClose
	public IEnumerator HintClose() {
		TweenAlpha _fade = back_fade.GetComponent<TweenAlpha>();
		TweenAlpha _note = note.GetComponent<TweenAlpha> ();
		TweenAlpha _report = report.GetComponent<TweenAlpha>();
		hint_label.gameObject.SetActive(false);

		// Whichever of note or report is visible (judged by the note's alpha) is faded back, and
		// closing waits for that tween's duration.
		if (note.GetComponent<UI2DSprite>().color.a != 0) {
			_note.PlayReverse();
			yield return new WaitForSeconds(_note.duration);
		}
		else {
			_report.PlayReverse();
			yield return new WaitForSeconds(_report.duration);
		}
		_fade.ResetToBeginning();
		main.SetActive(false);
	}
	#endregion

	#region hintChange
	///
	/// ヒント処理
	///
	private void HintProcessing(int num) {
		UILabel _hint = hint_label.GetComponent<UILabel>();
		_hint.enabled = false;
		_hint.text = data.param[num].text;
		_hint.enabled = true;
		hint_cnt++;
		AudioController.Play("page");
	}

	///
	/// ヒントシーン選択
	///
	public void SelectHint(string name) {
		for (int i = 0; i < setting.data.Length; i++) {
			// The first entry with a matching name wins. With no match, data keeps its previous
			// sequence.
			if (setting.data[i].name == name) {
				data = setting.data[i];
				break;
			}
		}
	}

	public void HintChange(int num = 0) {
		// Zero means "continue from the current count", so entry 0 cannot be requested explicitly.
		// For example, with entries text, text, EXIT, the first two calls show pages 0 and 1, and
		// the third closes the hint and resets the count.
		if (num != 0) {
			hint_cnt = num;
		}
		if (data.param[hint_cnt].chara == HintSetting.Chara.EXIT) {
			hint_cnt = 0;
			StartCoroutine(HintClose());
		} else {
			HintProcessing(hint_cnt);
		}
	}
	#endregion
}
