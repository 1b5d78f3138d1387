/*
 * Runs the System channel view, which only displays messages. Each notified message is shown at
 * its DisplayIndex while unread messages exist, and nothing is queued for auto play. Every voice
 * and text attempt shows ChatForbidden and returns false.
 */
using UnityEngine;
using System;

public class SystemChannel : MsgView
{
    protected ChannelInfo mChannelInfo;
    protected override void OnInit()
    {
        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.System];
        mChannelInfo.VoiceCheck = OnVoiceCheck;
        mChannelInfo.TextCheck = OnTextCheck;

        base.OnInit();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
    }

    void Update()
    {
        // Does nothing until OnInit has bound the channel.
        if (mChannelInfo == null)
            return;

        if (mChannelInfo.Unread.Count > 0)
        {
            var list = mChannelInfo.NotifyList;

            foreach (YunvaIM.MsgBase m in list)
            {
                ShowMsg(m, m.DisplayIndex);
            }
        }
    }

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
