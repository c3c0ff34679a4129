// Stand-in for NGUI's UIBasicSprite, the common base of UISprite and UI2DSprite.

/// <summary>Common base of NGUI's sprites. No members of its own are used.</summary>
public class UIBasicSprite : UIWidget
{
}
