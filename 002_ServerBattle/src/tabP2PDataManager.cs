using System;
using YunvaIM;

/// <summary>
/// The private side of chat: messages to a player go out to the game server's chat, and every
/// private message (in or out) goes to the conversation with that player.
/// </summary>
public class tabP2PDataManager : ChatSingleton<tabP2PDataManager>
{
    /// <summary>Sends a message to the player; isNew also puts it into the conversation (a resend is already there).</summary>
    public void SendP2PMessage(ChatPlayer target, MsgBase msg, bool isNew, string tag, Action<SendState> callback)
    {
        if (callback != null)
            callback(SendState.Sending);
        msg.ChatType = DEF_CHAT.Type.Personal;
        if (isNew)
            AddToChatter(target, msg);
        NET.GAME_REQ.Chat(TabChannelDataManager.ChatText(msg), (int)DEF_CHAT.Type.Personal, msg.playerInfo.HeadIcon, int.Parse(target.GameUID));
        if (callback != null)
            callback(SendState.Success);
    }

    /// <summary>A private message from another player: it goes into the conversation with him.</summary>
    public void QueueNotify(MsgBase msg, bool isNew)
    {
        AddToChatter(msg.playerInfo, msg);
        if (isNew && UI.GetPanelExist<Panel_Chat>())
            UI.GetPanel<Panel_Chat>().AddFrontMsg(msg);
    }

    private void AddToChatter(ChatPlayer other, MsgBase msg)
    {
        int uid = int.Parse(other.GameUID);
        PersonChat chat = ChatManager.Inst.GetChatter(uid);
        if (chat == null)
        {
            chat = new PersonChat();
            chat.Uid = uid;
            chat.Name = other.NickName;
            chat.Hud = other.HeadIcon;
            chat.FaceUrl = other.FaceUrl;
            int level;
            int.TryParse(other.Level, out level);
            chat.Level = level;
            chat.IsOnline = true;
            chat.IsKnown = Friends.GetFriend(uid) != null;
            chat.TimeStamp = msg.RecTime;
            ChatManager.Inst.UpdateChatter(chat);
        }
        chat.AddMsg(msg);
    }
}
