// Stands for NGUI's TweenWidth: changes the width of the widget on its object from "from" to "to";
// Begin starts it from the width the widget has now.
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    private UIWidget mWidget;

    public int value
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
            }
            return mWidget != null ? mWidget.width : 0;
        }
        set
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
            }
            if (mWidget != null)
            {
                mWidget.width = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
        comp.from = widget.width;
        comp.to = width;
        if (duration <= 0f)
        {
            comp.Update();
        }
        return comp;
    }
}
