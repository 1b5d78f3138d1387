// Stands for NGUI's UILabel: a text widget. It keeps its text and text settings (font size,
// effect, spacing, line limit); setting the text makes it NGUIText's current text settings, so a
// following NGUIText.CalculatePrintedSize measures with this label's font size and spacing.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8
    }

    private string mText = string.Empty;
    private int mFontSize = 16;

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public int spacingX;
    public int spacingY;
    public int maxLineCount;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? string.Empty;
            UpdateNGUIText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Mathf.Clamp(value, 0, 256); }
    }

    private void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.finalSize = mFontSize;
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
    }
}
