using UnityEngine;

/// <summary>
/// One attribute of a pet ability book: the ability type, its rolled value and the range it can
/// roll in, and whether its slot is open (CanCast). The shown color follows how close the value
/// is to the top of its range; a value at the top is perfect.
/// </summary>
public class AbiltyAttribute
{
    public int Type;
    public int Count;
    public int Min;
    public int Max;
    public bool CanCast;

    public AbiltyAttribute(int type, int count, int min, int max, bool canCast)
    {
        Type = type;
        Count = count;
        Min = min;
        Max = max;
        CanCast = canCast;
    }

    public bool IsPerfect { get { return Max > 0 && Count >= Max; } }

    /// <summary>0 to 1: where the value stands in its range.</summary>
    float Ratio { get { return Max > Min ? Mathf.Clamp01((Count - Min) / (float)(Max - Min)) : 1f; } }

    /// <summary>Color tag of the value: green, blue, purple, orange, then gold when perfect.</summary>
    public string nColor
    {
        get
        {
            if (IsPerfect) return COLOR.Box_GlodColor;
            if (Ratio >= 0.75f) return COLOR.Box_OrangeColor;
            if (Ratio >= 0.5f) return COLOR.Box_PurpleColor;
            if (Ratio >= 0.25f) return COLOR.Box_BlueColor;
            return COLOR.Box_GreenColor;
        }
    }

    public Color Color
    {
        get
        {
            int rgb = System.Convert.ToInt32(nColor.Substring(1, 6), 16);
            return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f);
        }
    }
}
