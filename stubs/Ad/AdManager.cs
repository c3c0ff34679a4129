// Stand-in for the ad framework's AdManager (banners, rectangles and interstitials of several ad
// networks). No network is reached: each call prints what would be shown, e.g.
// "[ad] banner show 上段バナー". Ads are on unless the setting GAME_ADS=off turns them off.
// As the framework does, a banner or rectangle spot shown is an i-mobile banner (the game's
// Ad.Imobile.ImobileAdBanner), made on its first show and handed the i-mobile settings.
using System;
using System.Collections.Generic;
using UnityEngine;
using AdSettings.Imobile;

/// <summary>
/// Ad manager, one per game (reached through Singleton&lt;AdManager&gt;.Instance). Prints the
/// ads it would show; prints nothing while ads are off.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>Interstitial networks used by FullScreenAdShow; a scene can set them.</summary>
	[SerializeField]
	protected AdType.AdInterstitialType InterstitialType = AdType.AdInterstitialType.Nend;

	/// <summary>The i-mobile settings the banners are handed.</summary>
	readonly AdImobileSettings imobile_settings = new AdImobileSettings();

	/// <summary>The i-mobile banners made so far, by spot name.</summary>
	readonly Dictionary<string, Ad.Imobile.ImobileAdBanner> imobile_banners = new Dictionary<string, Ad.Imobile.ImobileAdBanner>();

	/// <summary>Ads are shown: true unless the environment setting GAME_ADS is "off".</summary>
	public static bool IsAd {
		get {
			string setting = Environment.GetEnvironmentVariable("GAME_ADS");
			return !string.Equals(setting, "off", StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>Set when the player leaves for an outside page (review, report, more apps).</summary>
	public static bool IsExclusion { get; set; }

	/// <summary>Shows the banner of that name.</summary>
	public void BannerShow(string name)
	{
		Print("banner show " + name);
		ImobileShow(name, false);
	}

	/// <summary>Hides the banner of that name.</summary>
	public void BannerHide(string name)
	{
		Print("banner hide " + name);
		ImobileHide(name);
	}

	/// <summary>Shows the rectangle ad of that name.</summary>
	public void RectangleShow(string name)
	{
		Print("rectangle show " + name);
		ImobileShow(name, true);
	}

	/// <summary>Hides the rectangle ad of that name.</summary>
	public void RectangleHide(string name)
	{
		Print("rectangle hide " + name);
		ImobileHide(name);
	}

	/// <summary>Shows nend's interstitial.</summary>
	public void NendInterstitialShow()
	{
		Print("interstitial nend");
	}

	/// <summary>Full-screen ad; a game's manager adds the networks it uses.</summary>
	public virtual void FullScreenAdShow()
	{
		Print("fullscreen");
	}

	/// <summary>"More apps" list; a game's manager says how it is shown.</summary>
	public virtual void MoreAppShow()
	{
		Print("more apps");
	}

	/// <summary>Shows i-mobile's interstitial.</summary>
	protected void ImobileInterstitialShow()
	{
		Print("interstitial imobile");
	}

	/// <summary>Shows i-mobile's text pop-up.</summary>
	protected void ImobileTextPopupShow()
	{
		Print("text popup imobile");
	}

	/// <summary>Shows a Unity Ads video.</summary>
	protected void UnityAdsShow()
	{
		Print("video unityads");
	}

	/// <summary>Shows Zucks' interstitial.</summary>
	protected void ZucksInterstitialShow()
	{
		Print("interstitial zucks");
	}

	/// <summary>
	/// Shows the spot's i-mobile banner while ads are on; the first show makes it (under this
	/// object) and hands it the settings, as a banner or a rectangle.
	/// </summary>
	void ImobileShow(string name, bool rectangle)
	{
		if (!IsAd) {
			return;
		}
		Ad.Imobile.ImobileAdBanner banner;
		if (!imobile_banners.TryGetValue(name, out banner)) {
			GameObject go = new GameObject("ImobileAdBanner " + name);
			go.transform.parent = transform;
			banner = go.AddComponent<Ad.Imobile.ImobileAdBanner>();
			if (rectangle) {
				banner.SetRectanSettings(imobile_settings, new AdImobileSettings.AdInlineInfo());
			} else {
				banner.SetBannerSettings(imobile_settings, new AdImobileSettings.AdInlineInfo());
			}
			imobile_banners[name] = banner;
		}
		banner.Show();
	}

	/// <summary>Hides the spot's i-mobile banner when it was made.</summary>
	void ImobileHide(string name)
	{
		Ad.Imobile.ImobileAdBanner banner;
		if (imobile_banners.TryGetValue(name, out banner)) {
			banner.Hide();
		}
	}

	/// <summary>Prints "[ad] what" while ads are on.</summary>
	static void Print(string what)
	{
		if (IsAd) {
			Console.WriteLine("[ad] " + what);
		}
	}
}
