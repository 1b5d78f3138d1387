// Stands for NGUI's UISprite: a widget that shows one sprite of an atlas. It keeps the atlas, the
// sprite name, how it is drawn (type, fill amount, the filling of its right side); nothing is drawn.
// MakePixelPerfect sizes it to its sprite's size in the atlas when the atlas has that sprite.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced
    }

    public enum AdvancedType
    {
        Invisible,
        Sliced,
        Tiled
    }

    private float mFillAmount = 1.0f;

    public UIAtlas atlas;
    public string spriteName = string.Empty;
    public Type type = Type.Simple;
    public AdvancedType rightType = AdvancedType.Sliced;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (atlas == null)
        {
            return;
        }
        UISpriteData sprite = atlas.GetSprite(spriteName);
        if (sprite != null && (type == Type.Simple || type == Type.Filled))
        {
            SetDimensions(sprite.width, sprite.height);
        }
    }
}
