/*
 * Maps a Colors value to a Unity colour and applies it to a renderer's material.
 */
using UnityEngine;

public enum Colors
{
    red,
    cyan,
    green,
    none
}


public class SetColor {
    public static void ChangeColor(Renderer theRenderer, Colors theColor)
    {
        // Colors.none and any other unlisted value match no case, so the material colour stays as
        // it was.
        switch (theColor)
        {
            case Colors.cyan:
                theRenderer.material.color = Color.cyan;
                break;
            case Colors.red:
                theRenderer.material.color = Color.red;
                break;
            case Colors.green:
                theRenderer.material.color = Color.green;
                break;
        }
    }
}
