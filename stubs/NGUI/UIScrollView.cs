// Stand-in for NGUI's UIScrollView: keeps the content pivot and gives its panel.
using UnityEngine;

/// <summary>Scrollable area. Keeps the content pivot; positions nothing.</summary>
public class UIScrollView : MonoBehaviour
{
	/// <summary>Where the content is pinned by ResetPosition (NGUI's default TopLeft).</summary>
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	UIPanel scroll_panel;

	/// <summary>The panel on the same object (NGUI requires one; added when missing).</summary>
	public UIPanel panel {
		get {
			if (scroll_panel == null) {
				scroll_panel = GetComponent<UIPanel>();
				if (scroll_panel == null) {
					scroll_panel = gameObject.AddComponent<UIPanel>();
				}
			}
			return scroll_panel;
		}
	}

	/// <summary>Would move the content back to its pivot. Nothing is laid out, so it does nothing.</summary>
	public void ResetPosition()
	{
	}
}
