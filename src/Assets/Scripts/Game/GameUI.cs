/*
 * Fixed-size drawing helpers over Unity's GUI: buttons are 64x13, or 13x13 with FitIcon, and
 * labels are sized at 6 units a character. CenterRect places windows and DrawTextureScale draws
 * one atlas entry. MousePosition turns Input's bottom-left position into the top-left frame the
 * layouts use.
 */
using System;
using UnityEngine;

// The game's GUI, laid out on a 320x240 screen.
public static class GameUI
{
    [Flags]
    public enum ButtonOptions
    {
        None = 0,
        FitIcon = 1
    }

    public const float ButtonWidth = 64.0f;
    public const float ButtonHeight = 13.0f;
    public const float ButtonSpacing = 4.0f;
    private const float CharWidth = 6.0f;

    public static readonly ButtonInfo OkButton = CreateButtonInfo("Ok", IconTypes.None);

    public static Vector2 MousePosition
    {
        get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
    }

    public static void Setup()
    {
        // GUI.enabled and color are static, so each OnGUI resets what an earlier script may have
        // left set.
        GUI.enabled = true;
        GUI.color = Color.white;
    }

    public static bool GetMouseButtonUp(int button)
    {
        return Input.GetMouseButtonUp(button);
    }

    public static void Label(float x, float y, string text, TextAlignment alignment)
    {
        // "Ok" is 12 wide; centred at x 100 it starts at 94.
        float width = text.Length * CharWidth;

        if (alignment == TextAlignment.Center)
        {
            x -= width / 2.0f;
        }

        GUI.Label(new Rect(x, y, width, ButtonHeight), text);
    }

    public static void CenteredLabel(float x, float y, string text)
    {
        // Moving up half a button height centres the 13-high label on y as well.
        Label(x, y - ButtonHeight / 2.0f, text, TextAlignment.Center);
    }

    public static bool Button(float x, float y, ButtonInfo info, bool enabled = true)
    {
        float width = (info.Options & ButtonOptions.FitIcon) != 0 ? ButtonHeight : ButtonWidth;

        GUI.enabled = enabled;
        bool clicked = GUI.Button(new Rect(x, y, width, ButtonHeight), info.Name);
        // Restores true, not whatever was set before the call.
        GUI.enabled = true;

        return clicked;
    }

    public static ButtonInfo CreateButtonInfo(string name, IconTypes icon)
    {
        return new ButtonInfo { Name = name, Icon = icon };
    }

    public static Rect CenterRect(float width, float height)
    {
        // A 240x240 window on the 320x240 screen lands at (40, 0).
        return new Rect((Screen.width - width) / 2.0f, (Screen.height - height) / 2.0f, width, height);
    }

    public static void DrawTextureScale(AnimatedTextureAtlas atlas, int entry, float x, float y, float scale)
    {
        Rect rect = atlas.Entries[entry].Rect;
        Texture texture = atlas.Texture;

        // Texture coordinates are fractions of the texture: entry (16, 0, 16, 16) in a 64x16
        // texture gives (0.25, 0, 0.25, 1).
        GUI.DrawTextureWithTexCoords(new Rect(x, y, rect.width * scale, rect.height * scale), texture,
                                     new Rect(rect.x / texture.width, rect.y / texture.height,
                                              rect.width / texture.width, rect.height / texture.height));
    }
}
