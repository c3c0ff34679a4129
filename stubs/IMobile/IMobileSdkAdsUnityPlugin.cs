// Stand-in for the i-mobile ad SDK's Unity plug-in. No ad network is reached: each call prints
// what would be shown, and show() hands out increasing view ids.
using System;

/// <summary>i-mobile ad plug-in. Prints what would be registered, shown or hidden.</summary>
public static class IMobileSdkAdsUnityPlugin
{
	/// <summary>Kinds of inline ad.</summary>
	public enum AdType
	{
		BANNER,
		MEDIUM_RECTANGLE,
	}

	/// <summary>Horizontal placement of an ad view.</summary>
	public enum AdAlignPosition
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	/// <summary>Vertical placement of an ad view.</summary>
	public enum AdValignPosition
	{
		TOP,
		MIDDLE,
		BOTTOM,
	}

	/// <summary>Last view id handed out (ids start at 1; -1 is the callers' "none yet").</summary>
	static int last_view_id;
	static bool test_mode;

	/// <summary>Test mode (in the SDK it only changes what is printed).</summary>
	public static void setTestMode(bool testMode)
	{
		test_mode = testMode;
	}

	/// <summary>Registers an inline ad spot with the SDK.</summary>
	public static void registerInline(string partnerId, string mediaId, string spotId)
	{
		Console.WriteLine(string.Format("[imobile] register {0}/{1}/{2}{3}", partnerId, mediaId, spotId, test_mode ? " (test)" : ""));
	}

	/// <summary>Starts loading ads for the spot.</summary>
	public static void start(string spotId)
	{
		Console.WriteLine("[imobile] start " + spotId);
	}

	/// <summary>Creates and shows an ad view for the spot; returns its view id.</summary>
	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign)
	{
		last_view_id++;
		Console.WriteLine(string.Format("[imobile] show {0} {1} {2} {3} -> view {4}", adType, spotId, align, valign, last_view_id));
		return last_view_id;
	}

	/// <summary>Shows or hides an ad view made by show().</summary>
	public static void setVisibility(int adViewId, bool visible)
	{
		Console.WriteLine(string.Format("[imobile] view {0} {1}", adViewId, visible ? "show" : "hide"));
	}
}
