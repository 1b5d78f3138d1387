/*
 * Darkening mask for the guide flow, with a skip button that forwards to GuideManager.OnSkip.
 * SetMode first cancels any pending or running fade and shows or hides the skip button. It then
 * sets the mask alpha for modes 1 to 5, where modes 3 and 4 fade to the dark level after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_GuideMask : IPanel
{
    UISprite sprite;
    UISprite skip;
    TweenAlpha tween;

    float mDarkAlpha = 0.69f;
    float mMinAlpha = 0.004f;

    int mMode = 1;
    Coroutine mDarkRoutine;

    public Panel_GuideMask() { }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GuideMask>(this);
        sprite = transform.FindChild("_FrameBG").GetComponent<UISprite>();
        skip = transform.FindChild("Sprite_Skip").GetComponent<UISprite>();
        UIEventListener.Get(skip.gameObject).onClick = OnSkip;

        var p = skip.transform.localPosition;
        // Places the skip button 35 units above the bottom edge of the root panel.
        p.y = GetBottom(UI.GetRootPanel()).y + 35f;
        skip.transform.localPosition = p;
    }

    protected override void OnOpen()
    {
    }

    protected override void OnClose()
    {
        if (tween != null)
            GameObject.Destroy(tween);
    }

    private void OnSkip(GameObject go)
    {
        Singleton<GuideManager>.inst.OnSkip();
    }

    /// <summary>
    /// Mode values outside 1 to 5 leave the mask alpha unchanged. Modes 1 and 2 do not call
    /// SetVisible(true), so they only restyle a mask that is already shown.
    /// </summary>
    public void SetMode(int mode,bool isGuide = false)
    {
        if (mDarkRoutine != null)
            StopCoroutine(mDarkRoutine);
        mDarkRoutine = null;
        if (tween != null)
            tween.enabled = false;
        if (isGuide)
        {
            skip.alpha = 1f;
        }
        else
        {
            skip.alpha = 0f;
        }
        if (mode == 1)
        {
            sprite.alpha = mMinAlpha;
        }
        else if (mode == 2)
        {
            sprite.alpha = mDarkAlpha;
        }
        else if (mode == 3)
        {
            sprite.alpha = mMinAlpha;
            SetVisible(true);
            // Starts near transparent, waits 4.5 seconds, then fades to 0.69 over 0.5 seconds;
            // mode 4 uses 0.1 and 0.3 seconds instead.
            mDarkRoutine = StartCoroutine(setDarkDelay(4.5f, 0.5f));
        }
        else if (mode == 4)
        {
            sprite.alpha = mMinAlpha;
            SetVisible(true);

            mDarkRoutine = StartCoroutine(setDarkDelay(0.1f, 0.3f));
        }
        else if (mode == 5)
        {
            sprite.alpha = 0;
            SetVisible(true);
        }

    }

    IEnumerator setDarkDelay(float delaytime, float alphadelay)
    {
        yield return new WaitForSeconds(delaytime);
        tween = TweenAlpha.Begin(sprite.gameObject, alphadelay, mDarkAlpha);
    }

}
