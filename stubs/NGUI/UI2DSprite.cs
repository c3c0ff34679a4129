// Stand-in for NGUI's UI2DSprite (a widget drawing a Unity Sprite). Colour and anchors come from
// UIWidget / UIRect; nothing is drawn.

/// <summary>Sprite widget drawing a plain Unity sprite. Keeps only the widget values.</summary>
public class UI2DSprite : UIBasicSprite
{
}
