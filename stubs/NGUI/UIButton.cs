// Stand-in for NGUI's UIButton: keeps whether the button is enabled.
using UnityEngine;

/// <summary>Clickable button. Keeps its enabled state (clicks are the host's `call`).</summary>
public class UIButton : MonoBehaviour
{
	[SerializeField] bool is_enabled = true;

	/// <summary>Whether the button takes clicks. True by default.</summary>
	public bool isEnabled {
		get { return is_enabled; }
		set { is_enabled = value; }
	}
}
