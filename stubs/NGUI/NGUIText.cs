// Stands for NGUI's NGUIText: the current text settings (set from a label when its text changes,
// or directly) and CalculatePrintedSize, which measures a text with them. There are no glyphs
// here: a wide (CJK) character is finalSize wide, any other half of that, plus spacingX; each
// line is finalSize high plus spacingY between lines; only a newline breaks a line.
using UnityEngine;

public static class NGUIText
{
    public static int fontSize = 16;
    public static int finalSize = 16;
    public static int spacingX;
    public static int spacingY;

    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        float maxWidth = 0f;
        float lineWidth = 0f;
        int lines = 1;
        foreach (char c in text)
        {
            if (c == '\n')
            {
                maxWidth = Mathf.Max(maxWidth, lineWidth);
                lineWidth = 0f;
                lines++;
                continue;
            }
            float w = (c >= 0x2E80 ? finalSize : finalSize * 0.5f) + spacingX;
            lineWidth += w;
        }
        maxWidth = Mathf.Max(maxWidth, lineWidth);
        return new Vector2(maxWidth, lines * finalSize + (lines - 1) * spacingY);
    }
}
