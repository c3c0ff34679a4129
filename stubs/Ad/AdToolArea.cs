// Stand-in for the ad framework's tool area (the component on Toolarea that BarManager tells where
// the banner's top is). Prints what it is told, e.g. "[ad] area Toolarea top 0.5".
using System;
using System.Globalization;
using UnityEngine;

/// <summary>The area kept free for the banner. Prints the banner top it is given (ads on only).</summary>
public class AdToolArea : MonoBehaviour
{
	/// <summary>Takes the top of the banner (world y).</summary>
	void AdAreaGet(float top)
	{
		if (AdManager.IsAd) {
			Console.WriteLine("[ad] area " + gameObject.name + " top " + top.ToString(CultureInfo.InvariantCulture));
		}
	}
}
