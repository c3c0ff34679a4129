/*
 * Groups the scene's UI panels and switches between them. InitSetting prepares the toolbar height,
 * the stage numbers and the fade before a scene starts. The other methods open the menu, the item
 * tray or the post-clear screen, and hide or restore ad banners through AdManager when an instance
 * exists.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public UI_Toolbar tool;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Clear clear;
	public UI_Gameover gameover;
	public UI_Hint hint;
	public UI_Trophy trophy;
	public UI_Fade fade;

	///
	/// シーン開始前に行う設定.
	///
	public void InitSetting() {
		tool.Init_Height();
		menu.Init_StNum();
		joint.Init_StNum();
		fade.obj.SetActive(true);
	}

	///
	/// メニュー画面の展開.
	///
	public void MenuEnable() {
		// 広告バナーの非表示.

		if (Singleton<AdManager>.Instance != null) {
			// On stage 1 the banners stay up and no rectangle ad is shown when the menu opens.
			if (GameManager.stage_num != 1) {
				Singleton<AdManager>.Instance.BannerHide("上段バナー");
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
				if (AdManager.IsAd) {
					Singleton<AdManager>.Instance.RectangleShow("レクタングル");
				}
			}
		}
		tool.top.obj.SetActive(false);
		tool.bottom.obj.SetActive(false);
		menu.obj.SetActive (true);
	}

	///
	/// メニュー画面の非表示.
	///
	public void MenuDisable() {

		// 広告バナーの表示
		if (Singleton<AdManager>.Instance != null) {
			// Closing the menu shows the banners without checking the stage number.
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			if (AdManager.IsAd) {
				Singleton<AdManager>.Instance.RectangleHide("レクタングル");
			}
		}

		menu.obj.SetActive(false);
		tool.top.obj.SetActive(true);
		tool.bottom.obj.SetActive(true);
	}

	///
	/// アイテムメニューの展開.
	///
	public void ItemMenuEnable() {
		TweenPosition tp = tool.top.item_obj.GetComponent<TweenPosition> ();
		tp.duration = 0.5f;
		tp.PlayForward ();
		tool.top.item.GetComponent<UISprite> ().spriteName = "ui_atlas";
		// Menu and hint lose their colliders while the tray is open, so they cannot be tapped
		// until ItemMenuDisable restores them.
		tool.top.menu.GetComponent<Collider2D> ().enabled = false;
		tool.top.hint.GetComponent<Collider2D> ().enabled = false;
	}

	///
	/// アイテムメニューの非表示.
	///
	public void ItemMenuDisable() {
		TweenPosition tp = tool.top.item_obj.GetComponent<TweenPosition> ();
		// Closing plays the same tween backwards, faster than the 0.5 s opening.
		tp.duration = 0.1f;
		tp.PlayReverse ();
		tool.top.item.GetComponent<UISprite> ().spriteName = "tool_item_on";
		tool.top.menu.GetComponent<Collider2D> ().enabled = true;
		tool.top.hint.GetComponent<Collider2D> ().enabled = true;
	}

	///
	/// クリア後のアイテムメニュー展開.
	///
	public void JointEnable() {
		joint.obj.SetActive (true);
		clear.obj.SetActive (false);

		// 広告バナーの非表示
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			if (AdManager.IsAd) {
				Singleton<AdManager>.Instance.RectangleShow("レクタングル");
			}
		}
	}
}
