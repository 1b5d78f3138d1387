using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A timeout run as a coroutine of some MonoBehaviour: after the wait onTimeOut is called, unless
/// StopTimer came first; onStop is called when it is stopped.
/// </summary>
public class MonoTimer
{
    private bool m_isStopped = false;
    private Action m_onStop;

    public IEnumerator TimeOut(float seconds, Action onTimeOut, Action onStop)
    {
        m_isStopped = false;
        m_onStop = onStop;

        float elapsed = 0f;
        while (elapsed < seconds)
        {
            if (m_isStopped)
                yield break;
            elapsed += Time.deltaTime;
            yield return null;
        }

        if (!m_isStopped && onTimeOut != null)
            onTimeOut();
    }

    public void StopTimer()
    {
        if (m_isStopped)
            return;

        m_isStopped = true;
        if (m_onStop != null)
            m_onStop();
    }
}
