/*
 * Runs the chat view for the All channel. It binds to that channel's shared ChannelInfo and
 * refuses every voice and text send with a forbidden notice. Each frame it shows newly notified
 * messages and feeds voice ones into the channel's auto-play queue. Holding the voice button
 * pauses auto play, and releasing it brings auto play back.
 */
using UnityEngine;

public class AllChannel : MsgView
{
    protected ChannelInfo mChannelInfo;

    public AutoPlayQueue AutoPlayQ
    {
        get
        {
            return mChannelInfo.AutoPlayQ;
        }
    }

    protected override void OnInit()
    {
        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.All];
        mChannelInfo.VoiceCheck = OnVoiceCheck;
        mChannelInfo.TextCheck = OnTextCheck;

        base.OnInit();

        // Auto play starts off; the setter only flips the flag and leaves the queue alone.
        IsAutoPlay = false;
    }

    /// <summary>
    /// Set only when a button press paused auto play, so a release restores it only in that case.
    /// </summary>
    bool AutoPlayRestore;
    void SafeStopAutoPlay()
    {
        // Acts only when auto play is on and the queue is not already paused; with auto play off,
        // a press and release leaves it off.
        if (IsAutoPlay && AutoPlayQ.Pause == false)
        {
            AutoPlayRestore = true;
            IsAutoPlay = false;
            AutoPlayQ.StopAutoPlay(false, null);
        }
    }

    void SafeRestoreAutoPlay()
    {
        if (AutoPlayRestore)
        {
            AutoPlayRestore = false;
            // Only the flag is set here; playback resumes through Update's CheckAutoPlay once
            // isRecording is false.
            IsAutoPlay = true;
        }
    }

    bool isRecording = false;

    public void onBtnVoiceStateChange(InputModule.State state)
    {
        switch (state)
        {
            case InputModule.State.Normal:
                SafeRestoreAutoPlay();
                isRecording = false;
                break;
            case InputModule.State.Pressed:
                SafeStopAutoPlay();
                isRecording = true;
                break;
        }
    }

    public override void ChangeAutoPlay(bool enable)
    {
        // Unlike the IsAutoPlay setter, this also drives the queue: enabling calls
        // CheckAutoPlay(true) at once, and disabling stops playback.
        mIsAutoPlay = enable;
        if (mIsAutoPlay)
        {
            AutoPlayQ.CheckAutoPlay(true);
        }
        else
        {
            AutoPlayQ.StopAutoPlay(false, null);
        }
    }
 
    // 自动播放标志
    public bool IsAutoPlay
    {
        set{ mIsAutoPlay = value; }
        get
        {
            return mIsAutoPlay;
        }
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
    }

    public void QueueToAutoPlay(YunvaIM.MsgBase target)
    {
        // Only voice and voice-recognize messages are cast to VoiceMsgData and queued.
        if (target.Type == YunvaIM.MsgType.Voice ||
            target.Type == YunvaIM.MsgType.VoiceRecognize)
        {
            YunvaIM.VoiceMsgData vd = (YunvaIM.VoiceMsgData)target;
            mChannelInfo.AutoPlayQ.QueueToAutoPlay(vd);
        }
    }

    void Update()
    {
        if (mChannelInfo == null)
            return;

        // Each notified message is queued if it is voice, then drawn at its own DisplayIndex.
        if (mChannelInfo.Unread.Count > 0)
        {
            var list = mChannelInfo.NotifyList;

            foreach (YunvaIM.MsgBase m in list)
            {
                QueueToAutoPlay(m);
                ShowMsg(m, m.DisplayIndex);
            }
            
        }

        if (IsAutoPlay && !isRecording)
            AutoPlayQ.CheckAutoPlay();
    }

    // -------------------------------------------------------------------------
    // 消息数据
    // -------------------------------------------------------------------------
    public override void OnSendMsg(YunvaIM.MsgBase msg)
    {

    }
    /// <summary>
    /// Both checks always show ChatForbidden and return false, so nothing is sent from this
    /// channel.
    /// </summary>
    protected bool OnVoiceCheck()
    {
        UI.FloatingBox(TEXT.MESSAGE("ChatForbidden"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        return false;
    }

    protected bool OnTextCheck(string str = "")
    {
        UI.FloatingBox(TEXT.MESSAGE("ChatForbidden"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        return false;
    }
}
