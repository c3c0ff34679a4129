// Stand-in for NGUI's UISprite (a widget drawing one sprite of an atlas by name).

/// <summary>Atlas sprite widget. Keeps the sprite name; there is no atlas.</summary>
public class UISprite : UIBasicSprite
{
	/// <summary>Name of the atlas sprite shown.</summary>
	public string spriteName;

	/// <summary>
	/// The atlas entry of the current sprite. With no atlas, an entry named after
	/// <see cref="spriteName"/>.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData(spriteName);
	}
}
