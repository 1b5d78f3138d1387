using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

/// <summary>
/// The private chat view: one message table for each conversation, of which the one in focus
/// shows.
/// </summary>
public class PersonMsgView : MsgView
{
    private Dictionary<int, PersonChatTable> mTables = new Dictionary<int, PersonChatTable>();
    // The conversation whose messages are being shown.
    private PersonChat mShowing;

    protected override void OnInit()
    {
        base.OnInit();
        ChatManager.Inst.PersonView = this;
    }

    /// <summary>Adds the message table of a conversation.</summary>
    public void AddTable(PersonChat chat)
    {
        if (mTables.ContainsKey(chat.Uid))
            return;
        PersonChatTable table = UI.CreateListItem<PersonChatTable>(transform, Vector3.zero, null, "UI/ListItem/Chat/");
        table.SetPerson(chat);
        table.SetEnable(chat.IsFocus);
        mTables[chat.Uid] = table;
    }

    protected override Transform GetTable(MsgBase msg)
    {
        PersonChatTable table;
        return mShowing != null && mTables.TryGetValue(mShowing.Uid, out table) ? table.transform : null;
    }

    void Update()
    {
        foreach (PersonChat chat in ChatManager.Inst.ChatterList)
        {
            if (chat.Unread.Count == 0 || !mTables.ContainsKey(chat.Uid))
                continue;
            List<MsgBase> list = new List<MsgBase>(chat.Unread);
            chat.Unread.Clear();
            mShowing = chat;
            foreach (MsgBase msg in list)
                ShowMsg(msg, msg.DisplayIndex);
            mShowing = null;
        }
    }
}
