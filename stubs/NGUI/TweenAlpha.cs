// Stands for NGUI's TweenAlpha: fades the alpha of the widget or panel on its object from "from"
// to "to"; Begin starts it from the alpha it has now.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;

    public float value
    {
        get
        {
            UIRect rect = GetRect();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            UIRect rect = GetRect();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    private UIRect GetRect()
    {
        if (mRect == null)
        {
            mRect = GetComponent<UIRect>();
        }
        return mRect;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Update();
        }
        return comp;
    }
}
