/*
 * Holds the shared logic for channels that can send. A subclass puts its ChannelInfo in
 * mChannelInfo and then calls OnInit here. OnInit links the channel to the TabChannelDataManager
 * singleton and hooks up the button-state, voice and text checks. Sends go through that data
 * manager. Each frame, new messages are shown and voice ones are queued, and holding the voice
 * button pauses auto play.
 */
using UnityEngine;
using System;

public class BaseChannel : MsgView
{
    protected ChannelInfo mChannelInfo;
    protected TabChannelDataManager dataManager;
    protected Panel_Chat mWidgetChat;
    public AutoPlayQueue AutoPlayQ
    {
        get
        {
            return mChannelInfo.AutoPlayQ;
        }
    }

    protected override void OnInit()
    {
        // The subclass must already have set mChannelInfo, since it is dereferenced just below.
        base.OnInit();

        dataManager = YunvaIM.ChatSingleton<TabChannelDataManager>.instance;
        mChannelInfo.DataManager = dataManager;

        IsAutoPlay = false;
        // The channel info calls back here when the voice button changes state; OnVoiceEnable and
        // OnTextEnable are the checks that subclasses override.
        mChannelInfo.BtnStateChanged = onBtnVoiceStateChange;
        mChannelInfo.VoiceCheck = OnVoiceEnable;
        mChannelInfo.TextCheck = OnTextEnable;

        mWidgetChat = UI.GetPanel<Panel_Chat>();
    }

    /// <summary>
    /// Set only when a press paused auto play, so a release restores it only in that case.
    /// </summary>
    bool AutoPlayRestore;
    void SafeStopAutoPlay()
    {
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

    // 重写,发送消息规则不一样
    protected override void SendMessage(MsgBaseItem item , YunvaIM.MsgBase msg)
    {
        // The message is added to the panel's sendMsgList when the panel was found. It is then
        // sent through the data manager, whose result state goes on to the message's own
        // sendCallback.
        if ( mWidgetChat != null )
        {
            mWidgetChat.sendMsgList.Add(msg);
        }
        
        dataManager.SendChannelMessage(msg, true, string.Empty, (state) =>
        {
            msg.sendCallback(state);
        });
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
    }

    public void QueueToAutoPlay(YunvaIM.MsgBase target)
    {
        if (target.Type == YunvaIM.MsgType.Voice ||
            target.Type == YunvaIM.MsgType.VoiceRecognize)
        {
            YunvaIM.VoiceMsgData vd = (YunvaIM.VoiceMsgData)target;
            mChannelInfo.AutoPlayQ.QueueToAutoPlay(vd);
        }
    }

    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
        // dataManager is set in OnInit, so frames before initialisation do nothing.
        if(dataManager==null)
            return;

        if (mChannelInfo.Unread.Count > 0)
        {
            var list = mChannelInfo.NotifyList;

            foreach (YunvaIM.MsgBase m in list)
            {
                QueueToAutoPlay(m);
                ShowMsg(m, m.DisplayIndex);
            }
        }

        // No auto-play step runs while the voice button is held.
        if (IsAutoPlay && !isRecording)
            AutoPlayQ.CheckAutoPlay();
    }
}
