// Stand-in for NGUI's UITweener (base of the tweens). The tweens really animate on the simulated
// clock: each Update moves the factor by Time.deltaTime / duration and applies the value.
using UnityEngine;

/// <summary>
/// Base of the tweens. A tween runs only after PlayForward or PlayReverse (or, as in NGUI, after
/// being enabled again); a blank one added to an object stays still, as a tween left disabled in
/// the scene would. With Style.Once it stops at the end it plays toward.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	/// <summary>Play styles. Once plays to the end and stops.</summary>
	public enum Style
	{
		Once,
	}

	/// <summary>Factors this close to an end count as the end (float steps do not add up exactly).</summary>
	const float EndMargin = 0.0001f;

	/// <summary>How it plays. Once by default.</summary>
	public Style style = Style.Once;
	/// <summary>Seconds from start to end (NGUI's default 1).</summary>
	public float duration = 1f;

	/// <summary>0 = at the start (from), 1 = at the end (to).</summary>
	float factor;
	/// <summary>True while playing toward the end, false toward the start.</summary>
	bool forward = true;
	/// <summary>NGUI's enabled state of the tween: true while it animates.</summary>
	bool running;

	/// <summary>
	/// True while the tween animates. Setting false freezes it where it is (no reset); setting true
	/// lets it go on in its current direction. It is false until the tween is first played.
	/// </summary>
	public new bool enabled {
		get { return running; }
		set { running = value; }
	}

	/// <summary>Plays toward the end (to) from where the tween is.</summary>
	public void PlayForward()
	{
		forward = true;
		running = true;
	}

	/// <summary>Plays toward the start (from) from where the tween is.</summary>
	public void PlayReverse()
	{
		forward = false;
		running = true;
	}

	/// <summary>
	/// Puts the tween back at the beginning of its current direction (from when playing forward,
	/// to when reversed) and applies that value. A running tween keeps running from there.
	/// </summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Apply(factor);
	}

	/// <summary>One frame: moves the factor on the simulated clock and applies the value.</summary>
	protected void Update()
	{
		if (!running) {
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += forward ? step : -step;
		if (forward && factor >= 1f - EndMargin) {
			factor = 1f;
			running = false;
		}
		else if (!forward && factor <= EndMargin) {
			factor = 0f;
			running = false;
		}
		Apply(factor);
	}

	/// <summary>Applies the value at factor t (0 = from, 1 = to) to the target.</summary>
	protected abstract void Apply(float t);

	/// <summary>Linear interpolation, t in [0, 1].</summary>
	protected static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	/// <summary>
	/// The widget or, failing that, the sprite renderer on this object that a colour tween drives,
	/// or null. Looked up without adding anything, since the tween does not create its target.
	/// </summary>
	protected Component ColorTarget()
	{
		UIWidget widget = NGUIComponents.Existing<UIWidget>(gameObject);
		if (widget != null) {
			return widget;
		}
		return NGUIComponents.Existing<SpriteRenderer>(gameObject);
	}

	/// <summary>The colour of <see cref="ColorTarget"/>.</summary>
	protected static Color GetColor(Component target)
	{
		UIWidget widget = target as UIWidget;
		return widget != null ? widget.color : ((SpriteRenderer)target).color;
	}

	/// <summary>Sets the colour of <see cref="ColorTarget"/>.</summary>
	protected static void SetColor(Component target, Color color)
	{
		UIWidget widget = target as UIWidget;
		if (widget != null) {
			widget.color = color;
		}
		else {
			((SpriteRenderer)target).color = color;
		}
	}
}
