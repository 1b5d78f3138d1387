/*
 * A team chat channel: on init it reads the minimum time between sends from config and sets its
 * rate check as the team channel info's DeltaCheck. Voice and text are refused with a floating
 * message while the player has no team.
 */
using UnityEngine;

public class TeamChannel : BaseChannel
{
    private float mSendDelta;
    private System.DateTime mLastSend;

    public TeamChannel()
    {
    }

    protected override void OnInit()
    {
        DataProperty.Data teamChatDeltaData = DataProperty.DataListManager.inst.GetData("ChatConfig", "TeamDelta");
        mSendDelta = teamChatDeltaData.GetFloat("Delta");

        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Team];
        mChannelInfo.DeltaCheck = OnSendDelta;

        base.OnInit();
    }

    protected override bool OnVoiceEnable()
    {
        if (TeamManager.myTeam == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("NeedJoinTeam"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return false;
        }
        return true;
    }

    bool OnSendDelta()
    {
        bool isDVT = true;
        // For example, with a delta of 5 and a last send 3 seconds ago, the send is refused. Since
        // mLastSend starts at DateTime.MinValue, the first send always passes.
        if ((System.DateTime.Now - mLastSend).TotalSeconds < mSendDelta)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("InputDelta"), mSendDelta), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            isDVT = false;
        }
        else
        {
            // Only an accepted send restarts the timer, so refused attempts do not push the wait
            // further out.
            mLastSend = System.DateTime.Now;
        }

        return isDVT;
    }

    protected override bool OnTextEnable(string str = "")
    {
        if (TeamManager.myTeam == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("NeedJoinTeam"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return false;
        }

        return true;
    }
}
