using System;
using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

/// <summary>
/// The chat input: a text field with a send button, and a voice button to hold while speaking.
/// In channel mode what is written goes to the current channel, after the channel's checks;
/// otherwise to ActionSendOnClick (the private chat). Also offers the emoticons (ChatEmoticon
/// table) that can be typed.
/// </summary>
public class InputModule : MonoBehaviour
{
    public enum State
    {
        Normal,
        Pressed,
    }

    public ChatTextInput TextInput;
    public List<BMSymbol> symbolList = new List<BMSymbol>();
    public Action<MsgBase> ActionSendOnClick;
    public bool ChannelMode = true;

    private State mVoiceState = State.Normal;

    /// <summary>Finds the fields and buttons and empties the text.</summary>
    public void Open(object arg)
    {
        TextInput = transform.Find("TextInput/Input").GetComponent<ChatTextInput>();
        TextInput.value = string.Empty;
        UIEventListener.Get(transform.Find("TextInput/Send").gameObject).onClick = OnSendClick;
        UIEventListener.Get(transform.Find("VoiceInput/Voice").gameObject).onPress = OnVoicePress;

        if (symbolList.Count == 0)
        {
            DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("ChatEmoticon");
            for (int i = 0; i < list.Count; i++)
            {
                DataProperty.Data data = list.GetByIndex(i);
                BMSymbol symbol = new BMSymbol();
                symbol.sequence = data.GetString("Symbol");
                symbol.spriteName = data.GetString("Icon");
                symbolList.Add(symbol);
            }
        }
    }

    private void OnSendClick(GameObject go)
    {
        string text = TextInput.value.Trim();
        if (text == string.Empty)
        {
            UI.FloatingBox(TEXT.MESSAGE("InputIsNone"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        if (ChannelMode)
        {
            ChannelInfo channel = ChatManager.Inst.CurChannel;
            if (channel.TextCheck != null && !channel.TextCheck(text))
                return;
            if (channel.DeltaCheck != null && !channel.DeltaCheck())
                return;
        }
        SendTextDirect(text);
    }

    /// <summary>Sends the text without the channel's checks (they have been passed already).</summary>
    public void SendTextDirect(string text)
    {
        TextMsgData msg = new TextMsgData();
        msg.text = text;
        Send(msg);
        TextInput.value = string.Empty;
    }

    private void Send(MsgBase msg)
    {
        msg.playerInfo = ChatManager.Inst.MySelf();
        msg.isLeft = false;
        msg.SendTime = DateTime.Now;
        msg.RecTime = msg.SendTime;
        if (ChannelMode)
        {
            msg.ChatType = ChatManager.Inst.CurType;
            ChatManager.Inst.CurChannel.View.OnSendMsg(msg);
        }
        else if (ActionSendOnClick != null)
        {
            msg.ChatType = DEF_CHAT.Type.Personal;
            ActionSendOnClick(msg);
        }
    }

    /// <summary>Holding the voice button records; letting it go sends the recording.</summary>
    private void OnVoicePress(GameObject go, bool pressed)
    {
        ChannelInfo channel = ChannelMode ? ChatManager.Inst.CurChannel : null;
        if (pressed)
        {
            if (channel != null && channel.VoiceCheck != null && !channel.VoiceCheck())
                return;
            SetVoiceState(channel, State.Pressed);
            RecordManager.instance.startAudioRecord();
        }
        else if (mVoiceState == State.Pressed)
        {
            SetVoiceState(channel, State.Normal);
            RecordManager.instance.stopAudioRecord((time, path) =>
            {
                VoiceMsgData msg = new VoiceMsgData();
                msg.voiceUrl = path;
                msg.isLocalAudio = true;
                Send(msg);
            });
        }
    }

    private void SetVoiceState(ChannelInfo channel, State state)
    {
        mVoiceState = state;
        if (channel != null && channel.BtnStateChanged != null)
            channel.BtnStateChanged(state);
    }
}
