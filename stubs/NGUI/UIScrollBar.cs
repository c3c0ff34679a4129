// Stand-in for NGUI's UIScrollBar; only the type is used (as a serialized field).
using UnityEngine;

/// <summary>Scroll bar of a scroll view. No members are used.</summary>
public class UIScrollBar : MonoBehaviour
{
}
