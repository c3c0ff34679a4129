// Stand-in for NGUI's UILabel: keeps the text; with ResizeHeight its height follows the lines.
using System;
using UnityEngine;

/// <summary>
/// Text widget. Keeps the text. When the overflow method is ResizeHeight the height follows the
/// number of lines (line count × a fixed line height); otherwise it keeps the widget height.
/// </summary>
public class UILabel : UIWidget
{
	/// <summary>How text that does not fit is handled (NGUI's default ShrinkContent).</summary>
	public enum Overflow
	{
		ShrinkContent = 0,
		ResizeHeight = 3,
	}

	/// <summary>Pixels per line: NGUI's usual 24 px font plus line spacing.</summary>
	const int LineHeight = 30;

	[SerializeField] string label_text = "";
	[SerializeField] Overflow overflow = Overflow.ShrinkContent;

	/// <summary>The shown text ("" by default; null is kept as "").</summary>
	public string text {
		get { return label_text; }
		set { label_text = value ?? ""; }
	}

	/// <summary>Overflow handling; ResizeHeight makes <see cref="height"/> follow the text.</summary>
	public Overflow overflowMethod {
		get { return overflow; }
		set { overflow = value; }
	}

	/// <summary>With ResizeHeight: lines × the line height (at least one line).</summary>
	public override int height {
		get {
			if (overflow != Overflow.ResizeHeight) {
				return base.height;
			}
			int lines = label_text.Split(new[] { '\n' }, StringSplitOptions.None).Length;
			return Math.Max(1, lines) * LineHeight;
		}
	}
}
