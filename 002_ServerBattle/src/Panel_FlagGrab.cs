using UnityEngine;
using System.Collections;

/// <summary>
/// Progress bar shown while the player grabs a flag in the camp battle. It is laid out like
/// Panel_Collection; the grab is cancelled from outside (death, casting, a server move) by
/// hiding this panel.
/// </summary>
public class Panel_FlagGrab : IPanel
{
    private UIProgressBar pBar;
    private UILabel label;
    public string text;

    /// <summary>
    /// Seconds the bar takes to fill. The flag action does not set it, so the default is used.
    /// </summary>
    public float TotalTime = 5.0f;

    public void SetValue(float value)
    {
        if (pBar != null)
            pBar.value = value;
    }

    protected override void OnAwake()
    {
        pBar = transform.GetComponentInChildren<UIProgressBar>();
        Transform t = transform.Find("Label");
        if (t != null)
            label = t.GetComponent<UILabel>();
    }

    protected override void OnOpen()
    {
        if (label != null)
            label.text = text;
        SetValue(0f);
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        float startTime = Time.time;
        float passTime = 0f;
        while (passTime <= TotalTime)
        {
            SetValue(passTime / TotalTime);
            yield return new WaitForEndOfFrame();
            passTime = Time.time - startTime;
        }
        SetValue(1f);
        // The grab itself is finished by the server through the skill; the bar only closes.
        if (PLAYER.CurrentActor != null)
            PLAYER.CurrentActor.IsCollectFlag = false;
        SetVisible(false);
    }
}
