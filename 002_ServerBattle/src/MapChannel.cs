/*
 * Runs the Map chat channel. It reads its send interval from the ChatConfig row MapDelta and hooks
 * a rate check into the Map ChannelInfo. It does not override the voice and text checks.
 */
using UnityEngine;
using System;

public class MapChannel : BaseChannel
{
    float mSendDelta;
    DateTime mLastSend;

    protected override void OnInit()
    {
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ChatConfig", "MapDelta");
        mSendDelta = data.GetFloat("Delta");

        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Map];
        mChannelInfo.DeltaCheck = OnSendDelta;

        base.OnInit();
    }

    bool OnSendDelta()
    {
        bool result = true;

        {
            // With a Delta of 2, sends at 0 s, 1.5 s and 2.1 s are accepted, refused and accepted.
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
}
