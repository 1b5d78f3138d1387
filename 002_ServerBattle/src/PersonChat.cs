using System;
using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// A player the player chats with privately: who he is, whether he is a friend (known) and
/// online, the messages with him and how many are unread. Its portrait row (ListItem_Chater) and
/// message table (PersonChatTable) follow it through the callbacks they install.
/// </summary>
public class PersonChat
{
    public delegate void Focus(bool enable);

    public ListItem_Chater ChatItem;
    public List<MsgBase> Messages = new List<MsgBase>();
    // Arrived but not shown in the table yet.
    public List<MsgBase> Unread = new List<MsgBase>();

    public Action<bool> OnHudFocus;
    public Action<bool> OnHudKnow;
    public Action<bool> OnHudOnLine;
    public Action<string> OnHudSetTime;
    public Action OnSetEvent;
    public Action OnSetHud;
    public Focus OnTableFocus;

    public int Uid;
    public string Name;
    public int Level;

    private string mHud;
    private string mFaceUrl;
    private bool mIsOnline;
    private bool mIsKnown;
    private bool mIsFocus;
    private int mEventNum;
    private DateTime mTimeStamp;

    public string Hud
    {
        get { return mHud; }
        set
        {
            mHud = value;
            if (OnSetHud != null)
                OnSetHud();
        }
    }

    public string FaceUrl
    {
        get { return mFaceUrl; }
        set
        {
            mFaceUrl = value;
            if (OnSetHud != null)
                OnSetHud();
        }
    }

    public bool IsOnline
    {
        get { return mIsOnline; }
        set
        {
            mIsOnline = value;
            if (OnHudOnLine != null)
                OnHudOnLine(value);
        }
    }

    /// <summary>He is the player's friend.</summary>
    public bool IsKnown
    {
        get { return mIsKnown; }
        set
        {
            mIsKnown = value;
            if (OnHudKnow != null)
                OnHudKnow(value);
        }
    }

    /// <summary>The conversation shown now.</summary>
    public bool IsFocus
    {
        get { return mIsFocus; }
        set
        {
            mIsFocus = value;
            if (value)
                EventNum = 0;
            if (OnHudFocus != null)
                OnHudFocus(value);
            if (OnTableFocus != null)
                OnTableFocus(value);
        }
    }

    /// <summary>Messages not read yet.</summary>
    public int EventNum
    {
        get { return mEventNum; }
        set
        {
            mEventNum = value;
            if (OnSetEvent != null)
                OnSetEvent();
        }
    }

    /// <summary>When he last wrote or was written to.</summary>
    public DateTime TimeStamp
    {
        get { return mTimeStamp; }
        set
        {
            mTimeStamp = value;
            if (OnHudSetTime != null)
                OnHudSetTime(value.ToString("HH:mm"));
        }
    }

    public void AddMsg(MsgBase msg)
    {
        msg.DisplayIndex = Messages.Count;
        Messages.Add(msg);
        Unread.Add(msg);
        TimeStamp = msg.RecTime;
        if (!IsFocus && msg.isLeft)
            EventNum++;
    }

    /// <summary>The player as the voice chat knows him, the target of what the player writes.</summary>
    public ChatPlayer ToChatPlayer()
    {
        ChatPlayer player = new ChatPlayer(0);
        player.IsMySelf = false;
        player.GameUID = Uid.ToString();
        player.NickName = Name;
        player.HeadIcon = Hud;
        player.Level = Level.ToString();
        player.FaceUrl = FaceUrl;
        return player;
    }
}
