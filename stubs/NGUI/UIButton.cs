// Stands for NGUI's UIButton: a clickable control. A click (the OnClick message) calls onClick
// with UIButton.current set, while isEnabled. normalSprite is the sprite its UISprite shows;
// hoverSprite is kept for hovering (there is no pointer here).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public static UIButton current;

    public string hoverSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool mIsEnabled = true;
    private string mNormalSprite;

    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    private void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        UIButton before = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = before;
    }
}
