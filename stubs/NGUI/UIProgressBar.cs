// Stands for NGUI's UIProgressBar: a bar showing a value from 0 to 1. A new value calls onChange
// with UIProgressBar.current set; a filled foreground sprite shows the value as its fill amount.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public UISprite foregroundWidget;
    public UISprite backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            if (foregroundWidget != null && foregroundWidget.type == UISprite.Type.Filled)
            {
                foregroundWidget.fillAmount = v;
            }
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
