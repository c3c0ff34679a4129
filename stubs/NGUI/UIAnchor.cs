// Stand-in for NGUI's legacy UIAnchor: keeps the pixel offset.
using UnityEngine;

/// <summary>Legacy screen anchor. Keeps the pixel offset; nothing is moved.</summary>
public class UIAnchor : MonoBehaviour
{
	/// <summary>Offset in pixels. A field, so callers can write one coordinate.</summary>
	public Vector2 pixelOffset;
}
