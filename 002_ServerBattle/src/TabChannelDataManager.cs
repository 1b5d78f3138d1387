using System;
using YunvaIM;

/// <summary>
/// The channel side of chat: messages go out to the game server's chat and the ones that come in
/// (or go out) are put into their channel for its view to show.
/// </summary>
public class TabChannelDataManager : ChatSingleton<TabChannelDataManager>
{
    /// <summary>
    /// Sends a message to its channel. isNew puts it into the channel as the player's own line
    /// (a resend is already there); tag tells where the send comes from (the resend timer, the
    /// player); callback follows the send state.
    /// </summary>
    public void SendChannelMessage(MsgBase msg, bool isNew, string tag, Action<SendState> callback, string ext = null)
    {
        if (callback != null)
            callback(SendState.Sending);
        if (isNew)
            QueueNotify(msg, true);
        NET.GAME_REQ.Chat(ChatText(msg), (int)msg.ChatType, msg.playerInfo.HeadIcon);
        if (callback != null)
            callback(SendState.Success);
    }

    /// <summary>A message for a channel: it goes into its channel, and into the world (All) list too.</summary>
    public void QueueNotify(MsgBase msg, bool isNew)
    {
        ChannelInfo channel;
        if (ChatManager.Inst.Dic.TryGetValue(msg.ChatType, out channel))
            channel.Add(msg);
        if (msg.ChatType != DEF_CHAT.Type.All && ChatManager.Inst.Dic.TryGetValue(DEF_CHAT.Type.All, out channel))
            channel.Add(msg);
        if (isNew && UI.GetPanelExist<Panel_Chat>())
            UI.GetPanel<Panel_Chat>().AddFrontMsg(msg);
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
