/*
 * Subclass of AdManager that maps the more-apps button to one interstitial and, for full-screen
 * ads, runs the base behavior and then each show method whose flag is set in InterstitialType.
 */
using UnityEngine;

public class GameAd : AdManager {

	public override void MoreAppShow() {
		NendInterstitialShow ();
	}

	public override void FullScreenAdShow() {
		base.FullScreenAdShow();
		if( InterstitialType.HasFlag(AdType.AdInterstitialType.Nend) == true ) {
			NendInterstitialShow();
		}
		// The two related flags here are treated as exclusive: when both are set, neither of the
		// next two show calls runs.
		if( InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) == true &&
		   InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText) == false) {
			ImobileInterstitialShow();
		}
		if( InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) == false &&
		   InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText) == true) {
			ImobileTextPopupShow();
		}
		if( InterstitialType.HasFlag(AdType.AdInterstitialType.UnityAds) == true ) {
			UnityAdsShow();
		}
		if( InterstitialType.HasFlag(AdType.AdInterstitialType.Zucks) == true ) {
			ZucksInterstitialShow();
		}
	}
}
