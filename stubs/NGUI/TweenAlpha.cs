// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (else of a
// SpriteRenderer there).
using UnityEngine;

/// <summary>Tweens the alpha of the widget (or sprite renderer) on the same object.</summary>
public class TweenAlpha : UITweener
{
	/// <summary>Alpha at the start (NGUI's default 1).</summary>
	public float from = 1f;
	/// <summary>Alpha at the end (NGUI's default 1).</summary>
	public float to = 1f;

	/// <summary>Sets the target's alpha, keeping its RGB.</summary>
	protected override void Apply(float t)
	{
		Component target = ColorTarget();
		if (target == null) {
			return;
		}
		Color c = GetColor(target);
		SetColor(target, new Color(c.r, c.g, c.b, Lerp(from, to, t)));
	}
}
