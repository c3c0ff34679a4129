// Stand-in for NGUI's UISpriteData (one entry of an atlas); only its name is used.

/// <summary>One atlas entry. Only the name is kept.</summary>
public class UISpriteData
{
	/// <summary>Sprite name.</summary>
	public string name;

	/// <summary>An entry for the sprite of that name.</summary>
	public UISpriteData(string name)
	{
		this.name = name;
	}
}
