/*
 * Shows one i-mobile inline ad for a Unity object. A caller first picks banner or rectangle
 * through a setter, which registers and starts the spot with the plugin. Show then creates the ad
 * view on its first call and only toggles visibility after that. The view id from the plugin is
 * kept so that Hide and OnDestroy act on the same view.
 */
using UnityEngine;

namespace Ad.Imobile {
	/// <summary>
	/// IMobile広告表示SDKプラグイン用 Prefabスクリプト
	/// CSSMから設定情報を受け取り、広告を表示をする
	/// </summary>
	public class ImobileAdBanner : MonoBehaviour {

		AdSettings.Imobile.AdImobileSettings.AdInlineInfo	inlineinfo;
		IMobileSdkAdsUnityPlugin.AdType						adtype;
		/// <summary>
		/// -1 means no ad view has been created yet, and Show replaces it with the id the plugin
		/// returns.
		/// </summary>
		int													adviewid	= -1;

		// 設定をうけとるための初期化

		// バナー広告の初期化
		public void SetBannerSettings( AdSettings.Imobile.AdImobileSettings settings, AdSettings.Imobile.AdImobileSettings.AdInlineInfo info ) {
			SetSettings(
				IMobileSdkAdsUnityPlugin.AdType.BANNER,
				settings,
				info
				);
		}

		// レクタングル広告の初期化
		public void SetRectanSettings( AdSettings.Imobile.AdImobileSettings settings, AdSettings.Imobile.AdImobileSettings.AdInlineInfo info ) {
			SetSettings(
				IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE,
				settings,
				info
				);
		}

		// 初期化
		private void SetSettings( IMobileSdkAdsUnityPlugin.AdType _adtype, AdSettings.Imobile.AdImobileSettings settings, AdSettings.Imobile.AdImobileSettings.AdInlineInfo info ) {
			inlineinfo	= info;
			adtype		= _adtype;

			// テストモードを Plugin にも指示する（ print を制御するだけ ）
			IMobileSdkAdsUnityPlugin.setTestMode( inlineinfo.GetTestMode == AdSettings.Imobile.AdImobileSettings.TestMode.ON );

			// register は SDK へ通知する必要があるので、必ず行う
			IMobileSdkAdsUnityPlugin.registerInline(
				settings.GetPartnerID,
				settings.GetMediaID,
				inlineinfo.GetSpotID
			);

			// start する
			IMobileSdkAdsUnityPlugin.start( inlineinfo.GetSpotID );
		}

		// 表示
		public void Show() {
			// Show reads inlineinfo, so a setter must have run before this.
			if ( adviewid == -1 ) {
				// 未生成なら生成
				adviewid = IMobileSdkAdsUnityPlugin.show(
					inlineinfo.GetSpotID,
					adtype,
					inlineinfo.GetAdAlign,
					inlineinfo.GetAdValign
				);
			}
			else {
				// 生成済みならプラグインへ指示を出して表示する
				SetVisibility( true );
			}
		}

		// 非表示
		public void Hide() {
			SetVisibility( false );
		}

		// プラグインを通して表示切替する
		private void SetVisibility( bool isvisibility ) {
			// Before the first Show, adviewid is still -1, and that value is passed to the plugin
			// unchanged.
			IMobileSdkAdsUnityPlugin.setVisibility( adviewid, isvisibility );
		}

		// AdBanner が破棄された場合.  HideするだけでAdViewは残る
		void OnDestroy() {
			SetVisibility( false );
		}
	}
}
