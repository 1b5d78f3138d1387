using System;
using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// One chat channel (camp, system, notice, team, family, map, all): its messages, the ones not
/// shown yet, its voice auto-play queue, the view that shows it, and the checks its view installs
/// for sending (voice, text, time between messages) and for the voice button.
/// </summary>
public class ChannelInfo
{
    // Messages kept for a channel; older ones are dropped.
    private const int HistoryMax = 50;

    public DEF_CHAT.Type Type;
    public MsgView View;
    public TabChannelDataManager DataManager;
    public AutoPlayQueue AutoPlayQ = new AutoPlayQueue();
    public List<MsgBase> History = new List<MsgBase>();
    // Arrived but not shown by the view yet.
    public List<MsgBase> Unread = new List<MsgBase>();

    public Action<InputModule.State> BtnStateChanged;
    public Func<bool> VoiceCheck;
    public Func<string, bool> TextCheck;
    public Func<bool> DeltaCheck;

    private bool mAutoPlayVoice;
    private int mNextIndex;

    public ChannelInfo(DEF_CHAT.Type type)
    {
        Type = type;
    }

    /// <summary>Voice messages of the channel play by themselves.</summary>
    public bool AutoPlayVoice
    {
        get { return mAutoPlayVoice; }
        set
        {
            mAutoPlayVoice = value;
            if (View != null)
                View.ChangeAutoPlay(value);
        }
    }

    /// <summary>The messages not shown yet; reading them marks them shown.</summary>
    public List<MsgBase> NotifyList
    {
        get
        {
            List<MsgBase> list = new List<MsgBase>(Unread);
            Unread.Clear();
            return list;
        }
    }

    public void Add(MsgBase msg)
    {
        msg.DisplayIndex = mNextIndex++;
        History.Add(msg);
        if (History.Count > HistoryMax)
            History.RemoveAt(0);
        Unread.Add(msg);
    }

    public void Clear()
    {
        History.Clear();
        Unread.Clear();
    }
}
