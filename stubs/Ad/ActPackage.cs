// Stand-in for the ad framework's ActPackage (the title screen's activity-report notice, shown in
// a web view). Offline there is no notice to display; it prints what it is asked.
using System;
using UnityEngine;

/// <summary>Activity-report notice. Never has anything to display offline.</summary>
public class ActPackage : MonoBehaviour
{
	/// <summary>Whether there is a notice to display: false (nothing to fetch offline).</summary>
	public bool EnableDisplay()
	{
		Console.WriteLine("[act] no notice to display");
		return false;
	}

	/// <summary>Would load the notice page into its web view.</summary>
	public void LoadUniWebView()
	{
		Console.WriteLine("[act] load notice");
	}

	/// <summary>Closes the notice.</summary>
	public void Close()
	{
		Console.WriteLine("[act] close notice");
	}
}
