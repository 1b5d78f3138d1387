using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// Chat state: the channels and the one shown, the private conversations and the one in focus,
/// the chat inputs and views of the chat panels.
/// </summary>
public class ChatManager
{
    private static ChatManager mInst;

    public static ChatManager Inst
    {
        get
        {
            if (mInst == null)
                mInst = new ChatManager();
            return mInst;
        }
    }

    public Dictionary<DEF_CHAT.Type, ChannelInfo> Dic = new Dictionary<DEF_CHAT.Type, ChannelInfo>();
    public DEF_CHAT.Type CurType = DEF_CHAT.Type.Camp;
    public List<PersonChat> ChatterList = new List<PersonChat>();
    public PersonChat CurPerson;
    // The player whom private messages go to.
    public ChatPlayer CurrentTarget;
    public InputModule Input;
    public InputModule PersonInput;
    public PersonMsgView PersonView;

    private ChatManager()
    {
        DEF_CHAT.Type[] channels =
        {
            DEF_CHAT.Type.Camp, DEF_CHAT.Type.System, DEF_CHAT.Type.Notice, DEF_CHAT.Type.Team,
            DEF_CHAT.Type.Family, DEF_CHAT.Type.Map, DEF_CHAT.Type.All,
        };
        foreach (DEF_CHAT.Type type in channels)
            Dic[type] = new ChannelInfo(type);
    }

    public ChannelInfo CurChannel
    {
        get { return Dic[CurType]; }
    }

    public TabChannelDataManager ChannelDataManager
    {
        get { return ChatSingleton<TabChannelDataManager>.instance; }
    }

    /// <summary>The channel's name in the chat window.</summary>
    public static string GetTitle(DEF_CHAT.Type type)
    {
        return TEXT.LABEL("ChatTitle" + type);
    }

    /// <summary>The channel's short name on the front chat lines.</summary>
    public static string GetTitle_Front(DEF_CHAT.Type type)
    {
        return TEXT.LABEL("ChatTitleFront" + type);
    }

    /// <summary>The player as the sender of what he writes.</summary>
    public ChatPlayer MySelf()
    {
        ChatPlayer player = new ChatPlayer(0);
        player.IsMySelf = true;
        player.GameUID = PLAYER.current_character_uid.ToString();
        player.NickName = PLAYER.CurrentActorInfo.name;
        player.HeadIcon = PLAYER.CurrentActorInfo.hudIcon;
        player.Level = PLAYER.CurrentActorInfo.level.ToString();
        player.FaceUrl = PLAYER.faceUrl;
        return player;
    }

    public PersonChat GetChatter(int uid)
    {
        foreach (PersonChat chat in ChatterList)
        {
            if (chat.Uid == uid)
                return chat;
        }
        return null;
    }

    /// <summary>The conversation with the latest message.</summary>
    public PersonChat GetNewestChatter()
    {
        PersonChat newest = null;
        foreach (PersonChat chat in ChatterList)
        {
            if (newest == null || chat.TimeStamp > newest.TimeStamp)
                newest = chat;
        }
        return newest;
    }

    /// <summary>Adds the conversation, or brings an existing one up to date with it.</summary>
    public void UpdateChatter(PersonChat chat)
    {
        if (chat == null)
            return;
        PersonChat known = GetChatter(chat.Uid);
        if (known == null)
        {
            ChatterList.Add(chat);
            UI.GetPanel<Panel_ChatPerson>().AddChatter(chat);
            return;
        }
        if (known == chat)
            return;
        known.Name = chat.Name;
        known.Level = chat.Level;
        known.Hud = chat.Hud;
        known.FaceUrl = chat.FaceUrl;
        known.IsOnline = chat.IsOnline;
        known.IsKnown = chat.IsKnown;
        if (chat.TimeStamp > known.TimeStamp)
            known.TimeStamp = chat.TimeStamp;
    }

    /// <summary>A stranger's level and online state from the server.</summary>
    public void UpdateChatter(int uid, int level, bool online)
    {
        PersonChat chat = GetChatter(uid);
        if (chat == null)
            return;
        chat.Level = level;
        chat.IsOnline = online;
    }

    /// <summary>Puts the conversation with the player into focus.</summary>
    public void ChangeChatter(int uid)
    {
        PersonChat target = GetChatter(uid);
        if (target == null)
            return;
        CurPerson = target;
        CurrentTarget = target.ToChatPlayer();
        foreach (PersonChat chat in ChatterList)
            chat.IsFocus = chat == target;
        Panel_ChatPerson panel = UI.GetPanelExist<Panel_ChatPerson>();
        if (panel != null)
            panel.SetChatter();
    }

    public void HideEmoticon()
    {
        if (UI.IsPanelVisible<Panel_ChatEmoticon>())
            UI.SetVisiblePanel<Panel_ChatEmoticon>(false);
    }

    /// <summary>The player's family changed: the family channel starts anew.</summary>
    public void UpdateFamilyChannel()
    {
        Dic[DEF_CHAT.Type.Family].Clear();
        Panel_Chat.FamilyUnread = 0;
    }

    /// <summary>The player's team changed: the team channel starts anew.</summary>
    public void UpdateTeamChannel()
    {
        Dic[DEF_CHAT.Type.Team].Clear();
    }
}
