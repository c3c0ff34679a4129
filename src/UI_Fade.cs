using UnityEngine;
using System.Collections;
using System; 

/// <summary>
/// Fades a sprite with TweenColor between two colors. The default goes from opaque black to clear
/// black.
/// </summary>
public class UI_Fade : MonoBehaviour {

	public GameObject obj;
	Color start_color = new Color(0, 0, 0, 1);
	Color end_color = new Color(0, 0, 0, 0);

	/// フェード関数
	/// UIFadeIn		:フェードイン
	/// UIFadeOut		:フェードアウト
	/// FadeColor		:フェードのカラーチェンジ

	/// <summary>Uis the fade on.</summary>
	public void UIFadeOn() {
		// The collider is enabled with the sprite, so the fade layer receives taps while it is on.
		GetComponent<Collider2D> ().enabled = true;
		GetComponent<TweenColor> ().enabled = true;
		GetComponent<UI2DSprite> ().enabled = true;
	}

	/// <summary>Uis the fade off.</summary>
	public void UIFadeOff() {
		GetComponent<Collider2D> ().enabled = false;
		GetComponent<TweenColor> ().enabled = false;
		GetComponent<UI2DSprite> ().enabled = false;
	}

	/// <summary>Uis the fadein.</summary>
	/// <returns>The fade in.</returns>
	/// <param name="sec">Sec.</param>
	public IEnumerator UIFadeIn(float sec, Action<string> cb = null, string val = "") {
		TweenColor tweenColor = GetComponent<TweenColor> ();
		tweenColor.from = start_color;
		tweenColor.to = end_color;
		tweenColor.duration = sec;
		// from and to are set first so the restart begins at the new start color.
		tweenColor.ResetToBeginning ();
		UIFadeOn ();
		// The wait matches the tween duration. Afterwards the fade stays on until UIFadeOff, and
		// cb gets val.
		yield return new WaitForSeconds (sec);
		if (cb != null) {
			cb.Invoke (val);
		}
	}

	/// UIフェードアウト
	/// <remarks>
	/// UIのフェードを明→暗に変化させる.
	/// 引数に持たせるパラメーターは秒で記入する.
	/// </remarks>
	public IEnumerator UIFadeOut(float sec, Action<string> cb = null, string val = "") {
		TweenColor tweenColor = GetComponent<TweenColor> ();
		// Same as UIFadeIn with from and to swapped: end_color to start_color.
		tweenColor.from = end_color;
		tweenColor.to = start_color;
		tweenColor.duration = sec;
		tweenColor.ResetToBeginning ();
		UIFadeOn ();
		yield return new WaitForSeconds (sec);
		if (cb != null) {
			cb.Invoke (val);
		}
	}

	/// UIフェードのカラー変更.
	/// <remarks>
	/// Start Color and End Colorを自由に変更ができる.
	/// <returns>void<returns>
	public void FadeColor(Color _start, Color _end) {
		// The colors persist for every later fade until FadeColorReset.
		start_color = _start;
		end_color = _end;
	}

	///<summary>UIフェードのカラー変更.</summary>
	/// このオーバーロードの説明:
	///   RGBですべての色を指定できる.
	/// <returns>void<returns>
	public void FadeColor(Color _color) {
		// Keeps the RGB and forces alpha to 1 and 0. White gives (1,1,1,1) to (1,1,1,0).
		start_color = new Color (_color.r, _color.g, _color.b, 1);
		end_color = new Color (_color.r, _color.g, _color.b, 0);
	}

	/// UIフェードカラー初期化.
	/// <returns>void<returns>
	public void FadeColorReset() {
		start_color = new Color (0, 0, 0, 1);
		end_color = new Color (0, 0, 0, 0);
	}
}
