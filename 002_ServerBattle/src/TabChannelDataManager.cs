using System;
using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// The channel side of chat: messages go out to the game server's chat and the ones that come in
/// (or go out) are put into their channel for its view to show. The player's own line counts as
/// sent when the server hands it back to the channel; until then the resend manager times it out.
/// </summary>
public class TabChannelDataManager : ChatSingleton<TabChannelDataManager>
{
    // The player's lines sent and not handed back yet, with the callback that follows each.
    private Dictionary<MsgBase, Action<SendState>> mPending = new Dictionary<MsgBase, Action<SendState>>();

    /// <summary>
    /// Sends a message to its channel. isNew puts it into the channel as the player's own line
    /// (a resend is already there), its row shown at once so that it follows the sending; tag
    /// tells where the send comes from (the resend timer, the player); callback follows the send
    /// state. A voice clip on this device goes up to the voice service first: the chat carries its url.
    /// </summary>
    public void SendChannelMessage(MsgBase msg, bool isNew, string tag, Action<SendState> callback, string ext = null)
    {
        if (isNew)
        {
            QueueNotify(msg, true);
            ChannelInfo channel;
            if (ChatManager.Inst.Dic.TryGetValue(msg.ChatType, out channel) && channel.View != null && channel.Unread.Remove(msg))
                channel.View.ShowMsg(msg, msg.DisplayIndex);
        }
        if (callback != null)
            callback(SendState.Sending);

        VoiceMsgData voice = msg as VoiceMsgData;
        if (voice != null && voice.isLocalAudio)
        {
            MonoSingleton<YunVaImSDK>.instance.UploadFileRequest(voice.voiceUrl, voice.SendTime.ToFileTime().ToString(), resp =>
            {
                if (resp.result != 0)
                {
                    // Not uploaded: the row shows it undelivered, to be sent again by hand.
                    if (callback != null)
                        callback(SendState.TimeOut);
                    return;
                }
                voice.voiceUrl = resp.fileurl;
                voice.isLocalAudio = false;
                Send(msg, callback);
            });
            return;
        }
        Send(msg, callback);
    }

    private void Send(MsgBase msg, Action<SendState> callback)
    {
        mPending[msg] = callback;
        ChatSingleton<ResendManager>.instance.QueueChannelDelay(msg);
        NET.GAME_REQ.Chat(ChatText(msg), (int)msg.ChatType, msg.playerInfo.HeadIcon);
    }

    /// <summary>
    /// A message for a channel: it goes into its channel, and into the world (All) list too. The
    /// player's own line handed back by the server marks the line sent instead.
    /// </summary>
    public void QueueNotify(MsgBase msg, bool isNew)
    {
        if (Confirm(msg))
            return;
        ChannelInfo channel;
        if (ChatManager.Inst.Dic.TryGetValue(msg.ChatType, out channel))
            channel.Add(msg);
        if (msg.ChatType != DEF_CHAT.Type.All && ChatManager.Inst.Dic.TryGetValue(DEF_CHAT.Type.All, out channel))
            channel.Add(msg);
        if (isNew && UI.GetPanelExist<Panel_Chat>())
            UI.GetPanel<Panel_Chat>().AddFrontMsg(msg);
    }

    private bool Confirm(MsgBase echo)
    {
        if (echo.playerInfo == null || echo.playerInfo.GameUID != PLAYER.current_character_uid.ToString())
            return false;
        foreach (KeyValuePair<MsgBase, Action<SendState>> pending in mPending)
        {
            MsgBase msg = pending.Key;
            if (msg == echo || msg.ChatType != echo.ChatType || ChatText(msg) != ChatText(echo))
                continue;
            mPending.Remove(msg);
            msg.TimeStamp = echo.RecTime.ToString("HH:mm");
            if (ChatSingleton<ResendManager>.instance.StopChannelDelay(msg) && pending.Value != null)
                pending.Value(SendState.Success);
            return true;
        }
        return false;
    }

    /// <summary>What the server carries of a message: the text, or the voice file's url.</summary>
    public static string ChatText(MsgBase msg)
    {
        TextMsgData text = msg as TextMsgData;
        if (text != null)
            return text.text;
        VoiceMsgData voice = msg as VoiceMsgData;
        return voice == null ? string.Empty : voice.voiceUrl;
    }
}
