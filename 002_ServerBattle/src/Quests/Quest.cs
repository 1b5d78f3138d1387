using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// A quest the character has: its Quest row and the progress the server reports (PKS_ZC_QUEST).
/// The texts, the objective count, the transfer targets and the rewards come from the row; the
/// count, the completion and the stars from the messages.
/// </summary>
public class Quest
{
    /// <summary>TransmitInfo.Status: what the transfer target of a quest step is.</summary>
    public const int TRANS_NONE = 0;
    public const int TRANS_TRIGGER = 1;
    public const int TRANS_MONSTER = 2;
    public const int TRANS_GOODS = 3;

    /// <summary>Diamonds a paid refresh of a camp daily quest's stars costs.</summary>
    public static int CampRefreshCost
    {
        get
        {
            Data data = DataListManager.inst.GetData("CampConfig", 1);
            return data == null ? 0 : data.GetInt("DailyQuestRefreshCost");
        }
    }

    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

    /// <summary>Where a quest step leads: a trigger NPC, a monster or a goods object, by id.</summary>
    public class TransmitInfo
    {
        public int Status;
        public int TargetID;
    }

    public Data data;
    public int ID;
    public int CurCount;
    public bool IsComplete;
    public int StarCount;
    public int RestDay;
    public bool isCommit;
    public bool Pressed;
    public bool WrapPressed;
    public bool isCampQuest;
    /// <summary>[0] leads to the step's target, [1] to the NPC that takes the quest in.</summary>
    public TransmitInfo[] TransStatus = new TransmitInfo[] { new TransmitInfo(), new TransmitInfo() };
    public List<PLAYER.RewardInfo> RewardList = new List<PLAYER.RewardInfo>();

    Callback_Request<PKS_ZC_INTERACTION_UIOPEN> commitCallback;
    Callback_Request<PKS_ZC_QUEST> refreshCallback;

    public Quest(PKS_ZC_QUEST msg)
    {
        ID = msg.quest_id;
        data = DataListManager.inst.GetData("Quest", ID);
        if (data != null)
        {
            TransStatus[0] = ParseTransmit(data.GetString("prog_transmit"));
            TransStatus[1] = ParseTransmit(data.GetString("complete_transmit"));
            RewardList.Add(PLAYER.ParseReward(((int)CurrenciesType.Exp).ToString(), data.GetInt("Exp")));
            RewardList.Add(PLAYER.ParseReward(((int)CurrenciesType.GOLD).ToString(), data.GetInt("Gold")));
            string reward = data.GetString("Reward");
            if (!string.IsNullOrEmpty(reward))
            {
                foreach (string item in reward.Split('|'))
                {
                    string[] pair = item.Split(':');
                    if (pair.Length == 2)
                        RewardList.Add(PLAYER.ParseReward(pair[0], ZALVEROUtil.ToInt(pair[1])));
                }
            }
            RewardList.RemoveAll(r => r == null);
        }
        Update(msg);
    }

    /// <summary>"status:targetId"; an empty column leaves the step without a transfer.</summary>
    static TransmitInfo ParseTransmit(string str)
    {
        TransmitInfo info = new TransmitInfo();
        string[] pair = string.IsNullOrEmpty(str) ? new string[0] : str.Split(':');
        if (pair.Length == 2)
        {
            info.Status = ZALVEROUtil.ToInt(pair[0]);
            info.TargetID = ZALVEROUtil.ToInt(pair[1]);
        }
        return info;
    }

    public void Update(PKS_ZC_QUEST msg)
    {
        CurCount = msg.complete_count;
        IsComplete = msg.is_complete;
        StarCount = msg.state;
        RestDay = msg.rest_day;
        if (refreshCallback != null)
        {
            Callback_Request<PKS_ZC_QUEST> callback = refreshCallback;
            refreshCallback = null;
            callback(msg);
        }
    }

    public int Type { get { return data == null ? 0 : data.GetInt("Type"); } }
    public string Name { get { return data == null ? string.Empty : data.GetString("caption_title"); } }
    public string Objective { get { return data == null ? string.Empty : data.GetString("caption_objective"); } }
    public string Complete { get { return data == null ? string.Empty : data.GetString("caption_complete"); } }
    public string Detail { get { return data == null ? string.Empty : data.GetString("caption_detail"); } }
    public int TotalCnt { get { return data == null ? 0 : data.GetInt("prog_arg1"); } }
    public bool NeedTransmit { get { return data != null && data.GetInt("Transmit") == 1; } }
    public string Transformer_Type { get { return data == null ? string.Empty : data.GetString("Transformer_Type"); } }
    public bool IsActivityType { get { return data != null && data.GetString("prog_type1") == QUEST_TYPE.Activity; } }
    /// <summary>A quest finished by opening the recharge page.</summary>
    public bool IsRechargeType { get { return data != null && data.GetString("prog_type1") == QUEST_TYPE.Recharge; } }
    public bool IsKillType { get { return data != null && data.GetString("prog_type1") == QUEST_TYPE.Kill; } }

    /// <summary>A quest shows once the character reaches its level.</summary>
    public bool CanShow
    {
        get { return data != null && PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.level >= data.GetInt("level"); }
    }

    /// <summary>Turns the finished quest in; the callback gets the server's answer.</summary>
    public void Commit(Callback_Request<PKS_ZC_INTERACTION_UIOPEN> callback = null)
    {
        commitCallback = callback;
        isCommit = true;
        NET.GAME_REQ.QuestComplete(ID);
    }

    /// <summary>Called by QuestManager when the turned-in quest is confirmed.</summary>
    public void OnCommit(PKS_ZC_INTERACTION_UIOPEN msg)
    {
        if (commitCallback != null)
        {
            Callback_Request<PKS_ZC_INTERACTION_UIOPEN> callback = commitCallback;
            commitCallback = null;
            callback(msg);
        }
    }

    /// <summary>Rolls the stars of a camp daily quest again; the callback runs on the next update.</summary>
    public void Refresh(Callback_Request<PKS_ZC_QUEST> callback = null)
    {
        refreshCallback = callback;
        NET.GAME_REQ.Request_RefreshDailyQuestStars(ID);
    }
}
