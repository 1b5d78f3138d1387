/*
 * Each time the component is enabled, counts PLAYER.RestOnlineTime down on the same GameObject's
 * UILabel in HH:mm:ss. At zero it shows a fixed label text, marks the online welfare red-dot event
 * as changed, and disables itself, so the next enable starts a fresh countdown.
 */
using System.Collections;
using UnityEngine;
using System;

public class Widget_Timer : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(DoTimer(PLAYER.RestOnlineTime, GetComponent<UILabel>()));
    }

    IEnumerator DoTimer(TimeSpan ts, UILabel label)
    {
        float lastTime = Time.time;
        // A span of zero or less gives 00:00:00, so the loop is skipped and the finished state
        // shows at once. Only the Hours component is used, so whole days are dropped.
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 0;
        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        label.text = string.Format("{0:HH:mm:ss}", dt);

        while (hour > 0 || minute > 0 || second > 0)
        {
            // The timer ticks at most once per frame, and only once a full second has passed.
            // Resetting lastTime to the current time discards any extra fraction. For a borrow
            // example, 1:00:00 becomes 0:59:59 through the second and minute wrap checks.
            if (Time.time - lastTime >= 1f)
            {
                second--;

                if (second < 0)
                {
                    second = 59;
                    minute--;
                }

                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }

                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;

                dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second); ;
                label.text = string.Format("{0:HH:mm:ss}", dt);
            }

            yield return new WaitForEndOfFrame();
        }
		
		label.text = TEXT.LABEL(5117);
        
		RedEventManager.inst.EventDic[RedEventManager.EventType.WelfareOnLine].Changed = true;
        enabled = false;
    }
}
