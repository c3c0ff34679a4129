// Stand-in for NGUI's UIPanel (the widget container that clips): only its view size is used.
using UnityEngine;

/// <summary>Widget container. Its view is the whole screen (no clipping region is kept).</summary>
public class UIPanel : UIRect
{
	/// <summary>Size of the visible area: the screen size.</summary>
	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
}
