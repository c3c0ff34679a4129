// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (else of a
// SpriteRenderer there).
using UnityEngine;

/// <summary>
/// Tweens the colour of the widget (or sprite renderer) on the same object. A colour not set
/// yet starts as the target's current colour (what NGUI's editor fills in when the tween is
/// added), so a blank tween leaves the colour as it is.
/// </summary>
public class TweenColor : UITweener
{
	[SerializeField] Color from_color, to_color;
	[SerializeField] bool has_from, has_to;

	/// <summary>Colour at the start.</summary>
	public Color from {
		get { if (!has_from) { from_color = Current(); has_from = true; } return from_color; }
		set { from_color = value; has_from = true; }
	}

	/// <summary>Colour at the end.</summary>
	public Color to {
		get { if (!has_to) { to_color = Current(); has_to = true; } return to_color; }
		set { to_color = value; has_to = true; }
	}

	/// <summary>The target's colour now (white without a target).</summary>
	Color Current()
	{
		Component target = ColorTarget();
		return target != null ? GetColor(target) : new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>Sets the target's colour.</summary>
	protected override void Apply(float t)
	{
		Color a = from, b = to;
		Component target = ColorTarget();
		if (target == null) {
			return;
		}
		SetColor(target, new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)));
	}
}
