// Stand-in for the ad framework's AdEscapeBaner (the title screen's banner of other escape games).
// Prints what would be shown.
using System;
using UnityEngine;

/// <summary>Banner of other escape games. Prints when it would show or hide (ads on only).</summary>
public class AdEscapeBaner : MonoBehaviour
{
	/// <summary>Shows the banner.</summary>
	public void Show()
	{
		if (AdManager.IsAd) {
			Console.WriteLine("[ad] escape banner show");
		}
	}

	/// <summary>Hides the banner.</summary>
	public void Hide()
	{
		if (AdManager.IsAd) {
			Console.WriteLine("[ad] escape banner hide");
		}
	}
}
