/*
 * Runs the Family chat channel. The send interval comes from the ChatConfig row FamilyDelta, and a
 * rate check is hooked into the Family ChannelInfo. Voice and text are allowed only while the
 * player belongs to a family.
 */
using UnityEngine;
using System;

public class FamilyChannel : BaseChannel
{
    float mSendDelta;
    DateTime mLastSend;

    protected override void OnInit()
    {
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ChatConfig", "FamilyDelta");
        mSendDelta = data.GetFloat("Delta");

        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Family];
        mChannelInfo.DeltaCheck = OnSendDelta;

        base.OnInit();
    }
    bool OnSendDelta()
    {
        bool result = true;

        {
            // The time is stamped only on success, so a refused attempt does not restart the wait.
            // With a Delta of 4, tries at 0 s, 2 s and 4.5 s give accept, refuse, accept.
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
        // A RealTimeFamilyId of -1 is treated as having no family: NeedJoinFamily is shown and the
        // send is blocked.
        if (FamilyManager.Inst.RealTimeFamilyId == -1)
        {
            UI.FloatingBox(TEXT.MESSAGE("NeedJoinFamily"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return false;
        }

        return true;
    }

    protected override bool OnTextEnable(string str = "")
    {
        if (FamilyManager.Inst.RealTimeFamilyId == -1)
        {
            UI.FloatingBox(TEXT.MESSAGE("NeedJoinFamily"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return false;
        }

        return true;
    }
}
