// Stand-in for the ad framework's icon ad view (the component on AdWebViewIcon). Prints what it
// is told, e.g. "[ad] icon AdWebViewIcon start".
using System;
using UnityEngine;

/// <summary>Icon ad view. Prints its start, visibility and removal (ads on only).</summary>
public class AdIconView : MonoBehaviour
{
	/// <summary>Starts showing the icon ads.</summary>
	void AdcpcDisp()
	{
		Print("start");
	}

	/// <summary>Shows the icons again.</summary>
	void VisibilityOn()
	{
		Print("show");
	}

	/// <summary>Hides the icons.</summary>
	void VisibilityOff()
	{
		Print("hide");
	}

	/// <summary>Removes the icon view (before the scene is left).</summary>
	void iconDestory()
	{
		Print("destroy");
	}

	/// <summary>Prints "[ad] icon NAME what" while ads are on.</summary>
	void Print(string what)
	{
		if (AdManager.IsAd) {
			Console.WriteLine("[ad] icon " + gameObject.name + " " + what);
		}
	}
}
