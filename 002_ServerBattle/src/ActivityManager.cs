using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The daily activity: the activity quests, the activity points gathered today and the chests
/// (ActivityBox table) that the points open in turn.
/// </summary>
public static class ActivityManager
{
    public static List<IActivityQuest> questList = new List<IActivityQuest>();
    public static List<IActivityBox> boxList = new List<IActivityBox>();
    public static int curActivityValue;
    // The quest whose reward is being collected.
    public static IActivityQuest curQuest;

    /// <summary>Points that open the last chest.</summary>
    public static int ActivityValueMax
    {
        get { return boxList.Count == 0 ? 0 : boxList[boxList.Count - 1].MyActivityValue; }
    }

    /// <summary>Days that a month card pays.</summary>
    public static int CardDays
    {
        get { return DataListManager.inst.GetData("ActivityConfig", 1).GetInt("CardDays"); }
    }

    /// <summary>The first chest not opened yet, or the last chest when all are open.</summary>
    public static IActivityBox CurBox
    {
        get
        {
            IActivityBox box = PreBox;
            if (box == null && boxList.Count > 0)
                box = boxList[boxList.Count - 1];
            return box;
        }
    }

    /// <summary>The chest whose rewards are shown next, null when all are open.</summary>
    public static IActivityBox PreBox
    {
        get
        {
            foreach (IActivityBox box in boxList)
            {
                if (box.MyState != ActivityBoxState.Received)
                    return box;
            }
            return null;
        }
    }

    public static bool IsHaveRedDot
    {
        get
        {
            CheckBoxState();
            foreach (IActivityBox box in boxList)
            {
                if (box.MyState == ActivityBoxState.Active)
                    return true;
            }
            foreach (IActivityQuest quest in questList)
            {
                if (quest.CanGetPhysical)
                    return true;
            }
            return false;
        }
    }

    /// <summary>The chests from the table, with the ones the server reports opened (1 = opened).</summary>
    public static void InitBoxList(List<int> boxState)
    {
        if (boxList.Count == 0)
        {
            DataList list = DataListManager.inst.GetDataList("ActivityBox");
            for (int i = 0; i < list.Count; i++)
                boxList.Add(new ActivityBox(list.GetByIndex(i)));
        }
        for (int i = 0; i < boxList.Count; i++)
            ((ActivityBox)boxList[i]).Received = i < boxState.Count && boxState[i] == 1;
        CheckBoxState();
    }

    /// <summary>Opened chests are Received, the first reached one is Active, later reached ones wait (Finish).</summary>
    public static void CheckBoxState()
    {
        bool activeSet = false;
        foreach (IActivityBox each in boxList)
        {
            ActivityBox box = (ActivityBox)each;
            if (box.Received)
                box.State = ActivityBoxState.Received;
            else if (curActivityValue < box.MyActivityValue)
                box.State = ActivityBoxState.Lock;
            else if (!activeSet)
            {
                box.State = ActivityBoxState.Active;
                activeSet = true;
            }
            else
                box.State = ActivityBoxState.Finish;
        }
    }

    /// <summary>A quest's progress from the server; rows missing from the Quest table are left out.</summary>
    public static void Invalidate(Data questData, PKS_ZC_QUEST msg)
    {
        if (questData == null)
            return;
        foreach (IActivityQuest quest in questList)
        {
            if (quest.Id == questData.ID)
            {
                quest.Invalidate(msg);
                return;
            }
        }
        ActivityQuest added = new ActivityQuest(questData);
        added.Invalidate(msg);
        questList.Add(added);
    }

    /// <summary>Open ones first, then those not open yet, then the finished ones; by order within.</summary>
    public static void SortQuestList()
    {
        questList.Sort((a, b) =>
        {
            int sa = StateOrder(a.MyState), sb = StateOrder(b.MyState);
            if (sa != sb)
                return sa.CompareTo(sb);
            return a.Order.CompareTo(b.Order);
        });
    }

    private static int StateOrder(ActivityState state)
    {
        if (state == ActivityState.Active)
            return 0;
        if (state == ActivityState.Not_Open)
            return 1;
        return 2;
    }

    public static void OnGetReward(PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        if (msg.Type == PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.Box)
        {
            IActivityBox box = PreBox;
            if (box != null)
                box.GetRewardResult(msg);
            CheckBoxState();
        }
        else if (curQuest != null)
        {
            curQuest.GetResResult(msg);
        }
    }

    /// <summary>Opens the activity panel, where wipe-out tickets are gained, above the panel that asks.</summary>
    public static void OpenWipeoutObtain(int depth)
    {
        Panel_Activity panel = UI.GetPanel<Panel_Activity>();
        panel.SetDepth(depth);
        panel.SetVisible(true);
    }

    public static void Reset()
    {
        questList.Clear();
        boxList.Clear();
        curActivityValue = 0;
        curQuest = null;
    }
}
