/*
 * Runs the Notice speaker channel: sends are rate-limited by NoticeDelta, voice is refused, and
 * text becomes a speaker request. Text of up to 25 characters uses a held speaker item when one
 * exists. Otherwise the player must confirm paying SpeakerCost diamonds. Either way the text goes
 * on through SendTextDirect, and the check itself returns false.
 */
using UnityEngine;
using System;

public class NoticeChannel : BaseChannel
{
    float mSendDelta;
    DateTime mLastSend;
    string mSendStr = string.Empty;

    protected override void OnInit()
    {
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ChatConfig", "NoticeDelta");
        mSendDelta = data.GetFloat("Delta");

        mChannelInfo = ChatManager.Inst.Dic[DEF_CHAT.Type.Notice];
        mChannelInfo.DeltaCheck = OnSendDelta;

        base.OnInit();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    bool OnSendDelta()
    {
        bool result = true;

        if ((System.DateTime.Now - mLastSend).TotalSeconds < mSendDelta)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("InputDelta"), mSendDelta), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            result = false;
        }
        else
        {
            mLastSend = DateTime.Now;
        }

        return result;
    }

    /// <summary>
    /// 语音校验
    /// </summary>
    /// <returns></returns>
    protected override bool OnVoiceEnable()
    {
        UI.FloatingBox(TEXT.MESSAGE("ChatForbiddenVoice"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        return false;
    }

    /// <summary>
    /// 文字有效性判断
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    protected override bool OnTextEnable(string str = "")
    {
        // Inside the send interval the check returns true at once, before any length or cost test.
        if ((System.DateTime.Now - mLastSend).TotalSeconds < mSendDelta)
            return true; // 间隔过短 返回发送

        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
        int value = data.GetInt("SpeakerCost");

        // Empty text also returns true before the length and cost checks.
        if (str == string.Empty)
            return true; // 空内容直接发送

        if (str.Length > 25)
        {
            UI.FloatingBox(TEXT.MESSAGE("SpeakerContentTooLong"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return false;
        }

        foreach (var item in PLAYER.inven.Values)
        {
            // The first inventory entry of type 3 that is a speaker with a positive pile count is
            // used, and its uid goes into the request.
            if (item.Type == 3 && item.ItemType == ITEM_TYPE.SPEAKER && item.pileNum > 0)
            {
                NET.GAME_REQ.Requeset_Speaker(str, item.uid, PLAYER.CurrentActorInfo.hudIcon);

                ChatManager.Inst.Input.SendTextDirect(str);
                return false;
            }
        }


        // Without a speaker item, the player needs at least SpeakerCost diamonds; with a cost of
        // 10 and a balance of 9, the send is refused.
        if (PLAYER.Currrencise[CurrenciesType.Diamond, null] < value)
        {
            UI.FloatingBox(TEXT.MESSAGE("SpeakerNoDiamon"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");

            return false;
        }

        // The text is kept because the confirm box answers later, in MsgBoxCallback1.
        mSendStr = str;
        UI.MessageBoxInfo1(string.Format(TEXT.MESSAGE("SpeakerDiamon"), value), "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallback1);
        return false;
    }

    private void MsgBoxCallback1(bool isYes)
    {
        if (isYes)
        {
            // Paying with diamonds passes uid 0 where an item uid would go.
            NET.GAME_REQ.Requeset_Speaker(mSendStr, 0, PLAYER.CurrentActorInfo.hudIcon);

            ChatManager.Inst.Input.SendTextDirect(mSendStr);
        }
    }

}
