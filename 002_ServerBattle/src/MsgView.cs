using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

/// <summary>
/// A scrolling list of chat messages: the base of the channel views and of the private chat
/// view. It shows each message as a row, keeps a limited number of rows, and sends what the
/// player writes; a view can refuse voice or text (OnVoiceEnable/OnTextEnable). The base sends
/// to the private chat target; channel views send to their channel instead.
/// </summary>
public class MsgView : MonoBehaviour
{
    // Rows kept in a table; the oldest go first.
    private const int RowMax = 50;

    protected bool mIsAutoPlay;
    protected Transform mTable;
    private Dictionary<Transform, Queue<GameObject>> mRows = new Dictionary<Transform, Queue<GameObject>>();

    public void Init()
    {
        OnInit();
    }

    public void Open(params object[] args)
    {
        OnOpen(args);
    }

    protected virtual void OnInit()
    {
        mTable = transform.Find("Table");
    }

    protected virtual void OnOpen(params object[] args)
    {
        gameObject.SetActive(true);
    }

    public virtual void ChangeAutoPlay(bool enable)
    {
        mIsAutoPlay = enable;
    }

    /// <summary>The table a message's row goes into.</summary>
    protected virtual Transform GetTable(MsgBase msg)
    {
        return mTable;
    }

    /// <summary>Adds the message as a row: a system line for the system channel, a text or voice row under the sender's header otherwise.</summary>
    public void ShowMsg(MsgBase msg, int index)
    {
        Transform table = GetTable(msg);
        if (table == null)
            return;
        GameObject row;
        if (msg.ChatType == DEF_CHAT.Type.System)
        {
            ChatSystemMsg item = UI.CreateListItem<ChatSystemMsg>(table, Vector3.zero, null, "UI/ListItem/Chat/");
            item.Init(ChatManager.GetTitle(msg.ChatType), TabChannelDataManager.ChatText(msg), msg.RecTime);
            row = item.gameObject;
        }
        else
        {
            MsgBaseItem item;
            if (msg is VoiceMsgData)
                item = UI.CreateListItem<MsgVoiceItem>(table, Vector3.zero, null, "UI/ListItem/Chat/");
            else
                item = UI.CreateListItem<MsgTextItem>(table, Vector3.zero, null, "UI/ListItem/Chat/");
            item.Data = msg;
            item.Player = msg.playerInfo;
            row = item.gameObject;
        }
        row.name = index.ToString("D6");

        Queue<GameObject> rows;
        if (!mRows.TryGetValue(table, out rows))
        {
            rows = new Queue<GameObject>();
            mRows[table] = rows;
        }
        rows.Enqueue(row);
        while (rows.Count > RowMax)
            DestroyImmediate(rows.Dequeue());
        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>What the player writes in this view.</summary>
    public virtual void OnSendMsg(MsgBase msg)
    {
        SendMessage(null, msg);
    }

    /// <summary>Sends to the private chat target.</summary>
    protected virtual void SendMessage(MsgBaseItem item, MsgBase msg)
    {
        ChatPlayer target = ChatManager.Inst.CurrentTarget;
        if (target == null)
            return;
        ChatSingleton<tabP2PDataManager>.instance.SendP2PMessage(target, msg, true, string.Empty, state =>
        {
            if (msg.sendCallback != null)
                msg.sendCallback(state);
        });
    }

    protected virtual bool OnVoiceEnable()
    {
        return true;
    }

    protected virtual bool OnTextEnable(string str = "")
    {
        return true;
    }
}
