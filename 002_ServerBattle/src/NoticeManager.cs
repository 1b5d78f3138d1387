using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Feeds the notice bars: server announcements scroll across Panel_NoticeAbove, system, family
/// and daily notices are shown in turn by Panel_NoticeBelow. Also holds the announcement board.
/// </summary>
public class NoticeManager
{
    // Panel_NoticeAbove moves a notice this many units per fixed step.
    private const float AboveSpeed = 2f;
    // Panel_NoticeBelow shows a notice this many seconds.
    private const float BelowDuration = 5f;

    private static NoticeManager mInst = null;

    public static NoticeManager Inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new NoticeManager();
            }
            return mInst;
        }
    }

    public Queue<NoticeInfo> AboveQue = new Queue<NoticeInfo>();
    public Queue<NoticeInfo> BelowQue = new Queue<NoticeInfo>();
    private List<AnnounceInfo> mAnnounceList = null;

    /// <summary>The announcement board, read from the Announcement table on first use, by order.</summary>
    public List<AnnounceInfo> AnnounceList
    {
        get
        {
            if (mAnnounceList == null)
            {
                mAnnounceList = new List<AnnounceInfo>();
                DataList list = DataListManager.inst.GetDataList("Announcement");
                for (int i = 0; i < list.Count; i++)
                {
                    Data data = list.GetByIndex(i);
                    AnnounceInfo info = new AnnounceInfo();
                    info.id = data.ID;
                    info.order = data.GetInt("Order");
                    info.content = data.GetString("Content");
                    mAnnounceList.Add(info);
                }
                mAnnounceList.Sort((a, b) => a.order.CompareTo(b.order));
            }
            return mAnnounceList;
        }
    }

    /// <summary>A server announcement: scrolls across the top bar.</summary>
    public void AddMsg(PKS_ZC_ANNOUNCEMENT msg)
    {
        AboveQue.Enqueue(new NoticeInfo(msg.content, BelowDuration, AboveSpeed));
        UI.GetPanel<Panel_NoticeAbove>().SetVisible(true, false);
    }

    public void AddSystemMsg(string text)
    {
        AddBelow(text);
    }

    public void AddFamilyMsg(string text)
    {
        AddBelow(text);
    }

    /// <summary>A notice of the day's luck (a rare pet or card gained); text is the pet name or "card:count".</summary>
    public void ShowDailyNotice(DailyNoticeType type, string text)
    {
        AddBelow(string.Format(TEXT.MESSAGE("DailyNotice" + type), text));
    }

    private void AddBelow(string text)
    {
        BelowQue.Enqueue(new NoticeInfo(text, BelowDuration, AboveSpeed));
        UI.GetPanel<Panel_NoticeBelow>().SetVisible(true, false);
    }
}
