// Stand-in for NGUI's UILabel and UI2DSprite (NGUI is a paid Unity package that no registry serves):
// a label's text and colour, a sprite's image, and what the host's show prints of them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    internal override string Show() => $"label \"{text}\" {Host.Name(color)}{(enabled ? "" : " hidden")}";
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;

    internal override string Show() => "sprite " + (sprite2D == null ? "none" : sprite2D.name);
}
