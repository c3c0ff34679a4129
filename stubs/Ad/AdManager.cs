// Stand-in for the ad framework's AdManager (banners, rectangles and interstitials of several ad
// networks). No network is reached: each call prints what would be shown, e.g.
// "[ad] banner show 上段バナー". Ads are on unless the setting GAME_ADS=off turns them off.
using System;
using UnityEngine;

/// <summary>
/// Ad manager, one per game (reached through Singleton&lt;AdManager&gt;.Instance). Prints the
/// ads it would show; prints nothing while ads are off.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>Interstitial networks used by FullScreenAdShow; a scene can set them.</summary>
	[SerializeField]
	protected AdType.AdInterstitialType InterstitialType = AdType.AdInterstitialType.Nend;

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
	}

	/// <summary>Hides the banner of that name.</summary>
	public void BannerHide(string name)
	{
		Print("banner hide " + name);
	}

	/// <summary>Shows the rectangle ad of that name.</summary>
	public void RectangleShow(string name)
	{
		Print("rectangle show " + name);
	}

	/// <summary>Hides the rectangle ad of that name.</summary>
	public void RectangleHide(string name)
	{
		Print("rectangle hide " + name);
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

	/// <summary>Prints "[ad] what" while ads are on.</summary>
	static void Print(string what)
	{
		if (IsAd) {
			Console.WriteLine("[ad] " + what);
		}
	}
}
