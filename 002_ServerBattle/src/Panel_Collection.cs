/*
 * Fills a progress bar from 0 to 1 over TotalTime seconds once the panel opens, then runs quest
 * follow-ups and hides itself. If treasure finding is running at the start, the fill stops early
 * as soon as it ends.
 */
using UnityEngine;
using System.Collections;

public class Panel_Collection :IPanel
{
    private UIProgressBar pBar;
    private UISprite thumb;
    private UILabel label;
    public string text;
    private float tMaxWidth = 56.0f;
    private float tLimitValue = 0.14f;
    private float totalWidth = 313.0f;

    public float TotalTime = 3.0f;

    public void SetValue(float value)
    {
        pBar.value = value;
    }

    protected override void OnAwake()
    {
        pBar = transform.GetComponentInChildren<UIProgressBar>();
        thumb = pBar.transform.Find("Foreground/t").GetComponent<UISprite>();
        label = transform.Find("Label").GetComponent<UILabel>();
    }

    protected override void OnOpen()
    {
        StartCoroutine(Do());
        label.text = text;
    }

    /// <summary>
    /// Progress is elapsed time over TotalTime; with 3 seconds, 1.5 seconds in gives 0.5.
    /// FindTreasureFinish runs only if treasure finding is still active after the loop, so
    /// interrupted runs skip it.
    /// </summary>
    IEnumerator Do()
    {
        float startTime = Time.time;
        float passTime = Time.time - startTime;
        bool checkInterrupt = QuestManager.IsTreasuring;

        while (passTime <= TotalTime)
        {
            if (checkInterrupt && !QuestManager.IsTreasuring)
                break;

            float value = passTime / TotalTime;
            SetValue(value);
            yield return new WaitForEndOfFrame();
            passTime = Time.time - startTime;
        }

        if (QuestManager.campBuildQuest != null)
            PLAYER.CurrentActor.m_gaugeBar.ShowGem(CampManager.GemId.ToString());
        if (QuestManager.IsTreasuring)
        {
            QuestManager.FindTreasureFinish();
        }

        SetVisible(false);
    }
}
