// Stand-in for the ad framework's AdType (holder of the ad kind enums).
using System;

/// <summary>Ad kinds of the ad framework.</summary>
public class AdType
{
	/// <summary>Interstitial networks; several can be set at once.</summary>
	[Flags]
	public enum AdInterstitialType
	{
		Nend = 1,
		Imobile = 2,
		ImobileText = 4,
		UnityAds = 8,
		Zucks = 16,
	}
}
