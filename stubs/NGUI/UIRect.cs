// Stand-in for NGUI's UIRect (the anchored rectangle base of widgets and panels).
// Only the anchor values are kept; nothing is laid out.
using UnityEngine;

/// <summary>
/// Base of NGUI's anchored rectangles. Keeps the four anchors; the stand-in does no layout.
/// </summary>
public class UIRect : MonoBehaviour
{
	/// <summary>
	/// One side's anchor: a relative point of the target (0 = left/bottom, 1 = right/top) plus a
	/// pixel offset. A class, as in NGUI, so callers can write through it.
	/// </summary>
	public class AnchorPoint
	{
		/// <summary>Relative position on the target (0 to 1).</summary>
		public float relative;
		/// <summary>Pixel offset from the relative position.</summary>
		public int absolute;
	}

	/// <summary>Left side anchor (relative 0, as in NGUI).</summary>
	public AnchorPoint leftAnchor = new AnchorPoint();
	/// <summary>Right side anchor (relative 1, as in NGUI).</summary>
	public AnchorPoint rightAnchor = new AnchorPoint { relative = 1f };
	/// <summary>Bottom side anchor (relative 0, as in NGUI).</summary>
	public AnchorPoint bottomAnchor = new AnchorPoint();
	/// <summary>Top side anchor (relative 1, as in NGUI).</summary>
	public AnchorPoint topAnchor = new AnchorPoint { relative = 1f };

	/// <summary>
	/// Would re-run the anchoring. There is no layout in the stand-in, so the anchors simply keep
	/// the values written into them.
	/// </summary>
	public void ResetAndUpdateAnchors()
	{
	}
}
