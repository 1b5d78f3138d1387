/*
 * Personal channel view that binds to the Camp ChannelInfo entry. It allows voice and text only
 * after the player has joined, and shows no notice when it refuses.
 */
using UnityEngine;

public class PersonalChannel : BaseChannel
{
    protected override void OnInit()
    {
        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Camp];
        base.OnInit();
    }

    protected override bool OnVoiceEnable()
    {
        if (PLAYER.IsAlreadyJoin)
            return true;

        return false;
    }

    protected override bool OnTextEnable(string str = "")
    {
        if (PLAYER.IsAlreadyJoin)
            return true;

        return false;
    }
}
