// Stand-in for NGUI's TweenPosition: tweens transform.localPosition.
using UnityEngine;

/// <summary>
/// Tweens the local position of its object. A position not set yet starts as the current local
/// position (what NGUI's editor fills in when the tween is added), so a blank tween leaves the
/// object where it is.
/// </summary>
public class TweenPosition : UITweener
{
	[SerializeField] Vector3 from_pos, to_pos;
	[SerializeField] bool has_from, has_to;

	/// <summary>Local position at the start.</summary>
	public Vector3 from {
		get { if (!has_from) { from_pos = transform.localPosition; has_from = true; } return from_pos; }
		set { from_pos = value; has_from = true; }
	}

	/// <summary>Local position at the end.</summary>
	public Vector3 to {
		get { if (!has_to) { to_pos = transform.localPosition; has_to = true; } return to_pos; }
		set { to_pos = value; has_to = true; }
	}

	/// <summary>Sets transform.localPosition.</summary>
	protected override void Apply(float t)
	{
		Vector3 a = from, b = to;
		transform.localPosition = new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}
}
