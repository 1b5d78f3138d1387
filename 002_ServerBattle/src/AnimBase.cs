/*
 * Base for simple UI animations: Play stamps the start time and sets a flag, Stop clears it, and
 * while the flag is set Update calls the OnUpdate hook every frame.
 */
using UnityEngine;

public class AnimBase : MonoBehaviour
{
    public enum AnimType
    {
        Rotate,
        FillAmount
    }
    public AnimType Type;
    bool mStart;

    protected float mDuration;
    protected float mStartTime;

    /// <summary>
    /// 开始播放
    /// </summary>
    public void Play()
    {
        mStart = true;
        // Subclasses time their frames from mStartTime.
        mStartTime = Time.time;
        OnPlay();
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void Stop()
    {
        mStart = false;
        OnStop();
    }

    void Update()
    {
        if (!mStart)
            return;

        OnUpdate();
    }

    protected virtual void OnUpdate() { }
    protected virtual void OnStop() { }
    protected virtual void OnPlay() { }

}
