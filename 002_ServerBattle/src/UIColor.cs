using UnityEngine;

/// <summary>
/// A colour given by 0-255 components, as the UI designs give them; it stands for the Color it
/// makes.
/// </summary>
public struct UIColor
{
    public int r;
    public int g;
    public int b;
    public int a;

    public UIColor(int r, int g, int b, int a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(UIColor color)
    {
        return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
    }
}
