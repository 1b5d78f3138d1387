/*
 * Runs the Camp chat channel. It reads the minimum gap between sends from the ChatConfig row
 * CampDelta and hooks a rate check into the Camp ChannelInfo. Voice and text are allowed only once
 * the player has joined a camp.
 */
using UnityEngine;
using System;

public class CampChannel : BaseChannel
{
    float mSendDelta;
    DateTime mLastSend;

    protected override void OnInit()
    {
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ChatConfig", "CampDelta");
        mSendDelta = data.GetFloat("Delta");

        // Set before base.OnInit, which reads mChannelInfo.
        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Camp];
        mChannelInfo.DeltaCheck = OnSendDelta;

        base.OnInit();
    }

    bool OnSendDelta()
    {
        bool result = true;

        {
            // mLastSend moves only on an accepted send and starts at DateTime's minimum, so the
            // first send passes. With a Delta of 5, a send 3 s after the last one shows InputDelta
            // and returns false.
            if ((System.DateTime.Now - mLastSend).TotalSeconds < mSendDelta)
            {
                UI.FloatingBox(string.Format(TEXT.MESSAGE("InputDelta"), mSendDelta), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                result = false;
            }
            else
            {
                mLastSend = DateTime.Now;
            }
        }

        return result;
    }

    protected override bool OnVoiceEnable()
    {
        if (PLAYER.IsAlreadyJoin)
            return true;

        UI.FloatingBox(TEXT.MESSAGE("NeedJoinCamp"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        return false;
    }

    protected override bool OnTextEnable(string str = "")
    {
        if (PLAYER.IsAlreadyJoin)
            return true;

        UI.FloatingBox(TEXT.MESSAGE("NeedJoinCamp"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        return false;
    }


}
