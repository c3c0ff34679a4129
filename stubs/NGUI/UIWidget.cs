// Stand-in for NGUI's UIWidget (base of sprites and labels): keeps colour, pivot and height.
using UnityEngine;

/// <summary>
/// Base of NGUI's drawn elements. Keeps the colour (alpha included), the pivot and the height;
/// nothing is drawn.
/// </summary>
public class UIWidget : UIRect
{
	/// <summary>The pivot points the code uses.</summary>
	public enum Pivot
	{
		TopLeft,
		Top,
		Left,
		Center,
	}

	/// <summary>Default widget height in pixels (NGUI's 100).</summary>
	const int DefaultHeight = 100;

	[SerializeField] Color widget_color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Pivot widget_pivot = Pivot.Center;

	/// <summary>Tint of the widget; its alpha is what TweenAlpha drives. White by default.</summary>
	public Color color {
		get { return widget_color; }
		set { widget_color = value; }
	}

	/// <summary>Which point of the widget sits at its position. Center by default.</summary>
	public Pivot pivot {
		get { return widget_pivot; }
		set { widget_pivot = value; }
	}

	/// <summary>Height in pixels. A plain widget keeps NGUI's default of 100.</summary>
	public virtual int height {
		get { return DefaultHeight; }
	}

	/// <summary>
	/// Would fit the widget's collider to its size. The stand-in lays nothing out, so colliders
	/// keep the size they have (a larger invisible box could take taps meant for other objects).
	/// </summary>
	public void ResizeCollider()
	{
	}
}
