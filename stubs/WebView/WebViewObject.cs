// Stand-in for unity-webview's WebViewObject (a native web view over the game).
// Nothing is shown: it keeps and prints the address, margins and visibility.
using System;
using UnityEngine;

/// <summary>Web view. Keeps and prints what it is told; loads nothing.</summary>
public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	string url = "";
	int margin_left, margin_top, margin_right, margin_bottom;
	bool visible;

	/// <summary>Sets up the view with the callback for messages from the page's script.</summary>
	public void Init(Action<string> cb)
	{
		callback = cb;
		Console.WriteLine("[webview] init");
	}

	/// <summary>Would load the page at that address.</summary>
	public void LoadURLWithData(string url)
	{
		this.url = url;
		Console.WriteLine("[webview] load " + url);
	}

	/// <summary>Margins of the view inside the screen, in pixels.</summary>
	public void SetMargins(int left, int top, int right, int bottom)
	{
		margin_left = left;
		margin_top = top;
		margin_right = right;
		margin_bottom = bottom;
		Console.WriteLine(string.Format("[webview] margins {0} {1} {2} {3}", left, top, right, bottom));
	}

	/// <summary>Shows or hides the view.</summary>
	public void SetVisibility(bool v)
	{
		visible = v;
		Console.WriteLine(v ? "[webview] show" : "[webview] hide");
	}
}
