// Stand-in for NGUI's UIDragObject: moves its target by the pointer's drag (OnDrag from the engine stand-in).
using UnityEngine;

/// <summary>
/// Drags a target. Each OnDrag moves it by the drag's delta, scaled by <see cref="scale"/>; the
/// screen maps to the world one to one and transforms have no scale, so the delta is also local.
/// </summary>
public class UIDragObject : MonoBehaviour
{
	/// <summary>The transform that moves.</summary>
	public Transform target;

	/// <summary>How much of the drag moves it, per axis (NGUI's default 1, 1, 0).</summary>
	public Vector3 scale = new Vector3(1f, 1f, 0f);

	/// <summary>What NGUI's camera sends while the pointer drags this object.</summary>
	void OnDrag(Vector2 delta)
	{
		if (target == null) return;
		Vector3 p = target.position;
		target.position = new Vector3(p.x + delta.x * scale.x, p.y + delta.y * scale.y, p.z);
	}
}
