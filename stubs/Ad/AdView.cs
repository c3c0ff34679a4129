// Stand-in for the ad framework's ad view (the component on AdViewTop and AdViewBottom that
// shows a banner where BarManager put it). Prints what it is told, e.g.
// "[ad] view AdViewTop start (320.0, 1136.0, 0.0)".
using System;
using UnityEngine;

/// <summary>Banner ad view. Prints its start (with where it stands) and its visibility (ads on only).</summary>
public class AdView : MonoBehaviour
{
	/// <summary>Starts showing the banner where the view stands.</summary>
	void DispStart()
	{
		Print("start " + transform.position);
	}

	/// <summary>Shows the banner again.</summary>
	void VisibilityOn()
	{
		Print("show");
	}

	/// <summary>Hides the banner.</summary>
	void VisibilityOff()
	{
		Print("hide");
	}

	/// <summary>Prints "[ad] view NAME what" while ads are on.</summary>
	void Print(string what)
	{
		if (AdManager.IsAd) {
			Console.WriteLine("[ad] view " + gameObject.name + " " + what);
		}
	}
}
