// Stand-in for NGUI's UICenterOnChild (centres a scroll view on its nearest child).
using UnityEngine;

/// <summary>Centring helper of a scroll view. Nothing is laid out.</summary>
public class UICenterOnChild : MonoBehaviour
{
	/// <summary>Would centre on the nearest child. Nothing is laid out, so it does nothing.</summary>
	public void Recenter()
	{
	}
}
