// Stand-in for 2D Toolkit's tk2dSprite (a sprite from a tk2d sprite collection).
// Keeps the colour and the sprite name; nothing is drawn.
using UnityEngine;

/// <summary>tk2d sprite. Keeps its colour and sprite name.</summary>
public class tk2dSprite : MonoBehaviour
{
	/// <summary>Untrimmed size of a sprite: there is no sprite collection, so a fixed 100 × 100.</summary>
	static readonly Vector3 UntrimmedSize = new Vector3(100f, 100f, 0f);

	[SerializeField] Color sprite_color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] string sprite_name = "";

	/// <summary>Tint of the sprite. White by default.</summary>
	public Color color {
		get { return sprite_color; }
		set { sprite_color = value; }
	}

	/// <summary>Switches to the sprite of that name (the name is kept).</summary>
	public void SetSprite(string name)
	{
		sprite_name = name;
	}

	/// <summary>Bounds of the whole sprite, centred on the object's position.</summary>
	public Bounds GetUntrimmedBounds()
	{
		return new Bounds(transform.position, UntrimmedSize);
	}
}
