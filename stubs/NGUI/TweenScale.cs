// Stand-in for NGUI's TweenScale: tweens transform.localScale.
using UnityEngine;

/// <summary>
/// Tweens the local scale of its object. A scale not set yet starts as the current local scale
/// (what NGUI's editor fills in when the tween is added), so a blank tween leaves it as it is.
/// </summary>
public class TweenScale : UITweener
{
	[SerializeField] Vector3 from_scale, to_scale;
	[SerializeField] bool has_from, has_to;

	/// <summary>Local scale at the start.</summary>
	public Vector3 from {
		get { if (!has_from) { from_scale = transform.localScale; has_from = true; } return from_scale; }
		set { from_scale = value; has_from = true; }
	}

	/// <summary>Local scale at the end.</summary>
	public Vector3 to {
		get { if (!has_to) { to_scale = transform.localScale; has_to = true; } return to_scale; }
		set { to_scale = value; has_to = true; }
	}

	/// <summary>Sets transform.localScale.</summary>
	protected override void Apply(float t)
	{
		Vector3 a = from, b = to;
		transform.localScale = new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}
}
