// Stand-in for NGUI's UILabel and NGUIText (NGUI is not here).
using System.Globalization;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
    public int fontSize = 16;
    public UIFont bitmapFont;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public bool supportEncoding = true;

    private string mText = "";

    /// <summary>
    /// Returns exactly what was set (null reads back as empty), since the game parses it.
    /// </summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>
    /// The height follows the lines of text at once, one fontSize a line; so does the width when
    /// the label resizes freely.
    /// </summary>
    public override Vector2 localSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            float w = overflowMethod == Overflow.ResizeFreely ? longest * fontSize : width;
            return new Vector2(w, lines.Length * fontSize);
        }
    }
}

public static class NGUIText
{
    /// <summary>
    /// Makes each '[' literal, so that user text is not read as colour markup.
    /// </summary>
    public static string EscapeSymbols(string text)
    {
        return text == null ? null : text.Replace("[", "[[]");
    }

    /// <summary>
    /// "rrggbb" to a colour.
    /// </summary>
    public static Color ParseColor(string text, int offset = 0)
    {
        int rgb = int.Parse(text.Substring(offset, 6), NumberStyles.HexNumber);
        return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }
}
