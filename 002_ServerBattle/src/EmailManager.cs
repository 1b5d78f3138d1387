using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// The mailbox: the mails, the reward items waiting to be collected, the mail being read and the
/// red dots of the mail button and of the mailbox tabs.
/// </summary>
public static class EmailManager
{
    public static List<IEmail> emailList = new List<IEmail>();
    public static List<IEmail> rewardList = new List<IEmail>();
    public static IEmail curEmail;

    // Unread mails and uncollected rewards, for the mailbox tabs.
    public static int isEmailRedCnt;
    public static int isRewardRedCnt;
    // The server reported new mail since the mailbox was last checked.
    public static bool isHaveRedPoint;

    // What the last "collect all" gave, by resource and by item.
    public static Dictionary<int, int> resRewardDic = new Dictionary<int, int>();
    public static Dictionary<int, int> itemRewardDic = new Dictionary<int, int>();

    private static Callback_Request<PKS_ZC_EMAIL_OPENE_BOX> mOpenCallback;
    private static Callback_Request<PKS_ZC_UPDATE_EMAILITEMS> mGetAllCallback;

    public static bool IsHaveRedPoint
    {
        get { return isHaveRedPoint || isEmailRedCnt > 0 || isRewardRedCnt > 0; }
    }

    /// <summary>Unread mails and uncollected rewards as the mail button shows them, empty for none.</summary>
    public static string UnreadCnt
    {
        get
        {
            int cnt = isEmailRedCnt + isRewardRedCnt;
            return cnt > 0 ? cnt.ToString() : string.Empty;
        }
    }

    public static int GetEmailIdx(IEmail email)
    {
        return emailList.IndexOf(email);
    }

    public static void Open(Callback_Request<PKS_ZC_EMAIL_OPENE_BOX> callback)
    {
        mOpenCallback = callback;
        NET.GAME_REQ.Request_EmailOpen();
    }

    public static void OnEmailOpen(PKS_ZC_EMAIL_OPENE_BOX msg)
    {
        emailList.Clear();
        isEmailRedCnt = 0;
        foreach (PKS_ZC_EMAIL_ITEM item in msg.Emails)
        {
            Email email = new Email(item);
            if (!email.IsRead)
                isEmailRedCnt++;
            emailList.Add(email);
        }
        isHaveRedPoint = false;
        if (mOpenCallback != null)
            mOpenCallback(msg);
    }

    public static void OnEmailDetail(PKS_ZC_EMAIL_READ msg)
    {
        if (curEmail != null)
            curEmail.DetailResult(msg);
    }

    public static void OnEmailAttachment(PKS_ZC_ATTACHMENT_PICKUP msg)
    {
        if (curEmail != null)
            curEmail.ReceiveResult(msg);
    }

    /// <summary>New mail has arrived.</summary>
    public static void OnRemind(PKS_ZC_EMAIL_REMIND msg)
    {
        isHaveRedPoint = true;
        if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
            panel.Function_RedDot();
            panel.Invalidate_Email();
        }
    }

    /// <summary>The reward items as they stand at entering the world.</summary>
    public static void BindRewards(List<PKS_ZC_EMAILITEM> items)
    {
        rewardList.Clear();
        foreach (PKS_ZC_EMAILITEM item in items)
            rewardList.Add(new Email(item));
        isRewardRedCnt = rewardList.Count;
    }

    public static void GetAllReward(Callback_Request<PKS_ZC_UPDATE_EMAILITEMS> callback)
    {
        mGetAllCallback = callback;
        resRewardDic.Clear();
        itemRewardDic.Clear();
        foreach (IEmail reward in rewardList)
        {
            foreach (var each in reward.ItemRewardDic)
            {
                int cnt;
                itemRewardDic.TryGetValue(each.Key, out cnt);
                itemRewardDic[each.Key] = cnt + each.Value;
            }
        }
        NET.GAME_REQ.Request_EmailGet(0, true);
    }

    /// <summary>The reward items after a collect: the list is replaced by what is left.</summary>
    public static void OnEmailItemsUpdate(PKS_ZC_UPDATE_EMAILITEMS msg)
    {
        BindRewards(msg.Items);
        if (mGetAllCallback != null)
        {
            var callback = mGetAllCallback;
            mGetAllCallback = null;
            callback(msg);
        }
        else if (curEmail != null)
        {
            curEmail.GetResult(msg);
        }
    }

    /// <summary>On closing the mailbox the mail button's dot follows what is still unread.</summary>
    public static void CheckRedDot()
    {
        isHaveRedPoint = false;
        if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
            panel.Function_RedDot();
            panel.Invalidate_Email();
        }
    }

    public static void Release()
    {
        emailList.Clear();
        rewardList.Clear();
        curEmail = null;
        isEmailRedCnt = 0;
        isRewardRedCnt = 0;
        isHaveRedPoint = false;
        resRewardDic.Clear();
        itemRewardDic.Clear();
        mOpenCallback = null;
        mGetAllCallback = null;
    }
}
