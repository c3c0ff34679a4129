/*
 * Shows downloaded hint text in a scrollable NGUI label, fetched through HintTextDL. Init hides
 * the view and the editor button, then asks hinttextdl to load the given files for the active
 * scene. TextUpdate looks up a key and assigns the result to Text. Text's setter resizes the label
 * and chooses between centred and top-aligned scrolling. Both methods do nothing when dlflag is
 * OFF.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;

/// <summary>ヒントUI.</summary>
namespace UI
{
	public class UIHintView : MonoBehaviour
	{
		/// <summary>ダウンロードフラグ.</summary>
		private enum DLFlag
		{
			ON,				//!< アクティブ.
			OFF,			//!< 非アクティブ.
		}

		/// <summary>ダウンロードフラグ保存変数.</summary>
		[SerializeField]
		private DLFlag dlflag;				//!< ダウンロードフラグ.
		/// <summary>エディタボタン取得変数.</summary>
		[SerializeField]
		private UIButton editor_button;		//!< エディタボタン.
		/// <summary>自信取得変数.</summary>
		[SerializeField]
		private GameObject body;			//!< 自身.
		/// <summary>スクロールビュー取得変数.</summary>
		[SerializeField]
		private UIScrollView scrollview;	//!< スクロールビュー.
		/// <summary>スクロールバー取得変数.</summary>
		[SerializeField]
		private UIScrollBar scrollbar;	//!< スクロールバー.
		/// <summary>センタリング取得変数.</summary>
		[SerializeField]
		private UICenterOnChild center;	//!< センタリング.
		/// <summary>ラベル取得変数.</summary>
		[SerializeField]
		private UILabel textlabel;			//!< ラベル.
		[SerializeField]
		private UILabel infolabel;			//!< ラベル.

		/// <summary>ヒント用テキストダウンロードオブジェ.</summary>
		[SerializeField]
		private EscapeSystem.HintTextDL hinttextdl;

		/// <summary>ステージID.</summary>
		protected int stageid;
		/// <summary>テキストデータ保存変数.</summary>
		protected Dictionary<string, string> datas = new Dictionary<string, string>();

		/// @property IsActive
		/// <summary>表示フラグ.</summary>
		/// <value>
		///		trueで表示, falseで非表示.
		/// </value>
		public bool IsActive {
			get {
				return body.activeSelf;
			}
			set {
				body.SetActive (value);
				// The body and the label are switched together, but the getter reads only body.
				textlabel.gameObject.SetActive (value);
			}
		}

		/// @property IsEditorButton
		/// <summary>エディタボタンの表示フラグ.</summary>
		/// <value>
		///		trueで表示, falseで非表示.
		/// </value>
		public bool IsEditorButton {
			get {
				return editor_button.isEnabled;
			}
			set {
				editor_button.isEnabled = value;
			}
		}

		/// @property Text
		/// <summary>ラベルテキスト.</summary>
		/// <value>文字列.</value>
		public string Text {
			get {
				return textlabel.text;
			}
			set {
				textlabel.text = value;
				// ResizeHeight grows the label to fit its text, so the label's height can be
				// compared with the panel below.
				textlabel.overflowMethod = UILabel.Overflow.ResizeHeight;
				// Collider.sizeをLabelの文字量にあったサイズに調整.
				textlabel.ResizeCollider ();
				// Short text (for example, view height 400 and label 250) is centred and snapped
				// by the centring component. Longer text (label 600) is anchored at the top, so it
				// shows from its first line and scrolls down.
				if (scrollview.panel.GetViewSize ().y > textlabel.height) {
					center.enabled = true;
					scrollview.contentPivot = UIWidget.Pivot.Center;
					scrollview.ResetPosition();
					center.Recenter();
				}
				else {
					center.enabled = false;
					scrollview.contentPivot = UIWidget.Pivot.Top;
					scrollview.ResetPosition();
				}
			}
		}

		/// @property InfoLabel
		/// <summary>InfoLabel表記変更.</summary>
		/// <value>変更する文字.</value>
		public string InfoLabel {
			get {
				// Returns "None" instead of throwing when no info label is assigned. The setter
				// likewise ignores writes in that case.
				return infolabel != null ? infolabel.text : "None";
			}
			set {
				if (infolabel != null) {
					infolabel.text = value;
				}
			}
		}

		/// <summary>初期化関数.</summary>
		/// <param name="paths">ファイル名.</param>
		/// <remarks>
		/// ヒントテキストを初期化させる.
		/// </remarks>
		public void Init (params string[] paths) {
			// ダウンロードフラグがOFFならなにもしない.
			if (dlflag == DLFlag.OFF) { return; }

			stageid = SceneMerge.GetActiveSceneID ();

			if (IsActive) {
				IsActive = false;
			}

			editor_button.gameObject.SetActive (false);
			// LINQ's ToArray hands hinttextdl a fresh copy of the paths array.
			hinttextdl.Init (SceneMerge.GetActiveSceneID (), paths.ToArray());
		}

		/// <summary>テキスト更新する関数.</summary>
		/// <param name="key">キー.</param>
		/// <remarks>
		/// ヒントボタンを押したときに実行される.
		/// </remarks>
		public void TextUpdate (string key) {
			// ダウンロードフラグがOFFならなにもしない.
			if (dlflag == DLFlag.OFF) { return; }

			Debug.Log ("key-------------->" + key);
			// Assigning through Text rather than textlabel reruns the resize and centring logic
			// for the new hint.
			Text = hinttextdl.GetData (key);
		}
	}
}
