using System.Collections.Generic;

/// <summary>
/// One progress condition of a "stronger" page, from a StrongerCondition row: for the character's
/// level, the value every counted thing should reach (Min, then Perfect) and how many must reach
/// it (MinNum, PerfectNum). Update takes the current values (one per equipped item, skill or
/// pet): CurMin is the lowest, CurNum how many reach the next threshold, Status how far they are.
/// </summary>
public class StrongerItemInfo
{
    public enum State
    {
        None,
        NoneName,
        NonePass,
        MinPass,
        PerfectPass
    }

    public string Name;
    public string NameCN;
    public int OpIndex;
    public StrongerInfo Parent;
    public int Min;
    public int Perfect;
    public int MinNum;
    public int PerfectNum;
    public int CurNum;
    public int CurMin;
    public State Status = State.None;
    public string MinStr;
    public string PerfectStr;
    public string AllPassStr;
    public string MinTip;
    public string PerfectTip;
    public string AllPassTip;
    public string NoneTip;

    DataProperty.Data data;

    public StrongerItemInfo(DataProperty.Data data, StrongerInfo parent)
    {
        this.data = data;
        Parent = parent;
        Name = data.Name;
        NameCN = data.GetString("NameCN");
        OpIndex = data.GetInt("OpIndex");
        MinStr = data.GetString("MinStr");
        PerfectStr = data.GetString("PerfectStr");
        AllPassStr = data.GetString("AllPassStr");
        MinTip = data.GetString("MinTip");
        PerfectTip = data.GetString("PerfectTip");
        AllPassTip = data.GetString("AllPassTip");
        NoneTip = data.GetString("NoneTip");
        MinNum = data.GetInt("MinNum");
        PerfectNum = data.GetInt("PerfectNum");
    }

    /// <summary>
    /// Thresholds of the level: the row's "Level" column lists "level:min:perfect|..." and the
    /// last entry at or below the level applies.
    /// </summary>
    public void UpdateCondition(int level)
    {
        string levels = data.GetString("Level");
        if (string.IsNullOrEmpty(levels))
            return;
        foreach (string item in levels.Split('|'))
        {
            string[] parts = item.Split(':');
            if (parts.Length == 3 && ZALVEROUtil.ToInt(parts[0]) <= level)
            {
                Min = ZALVEROUtil.ToInt(parts[1]);
                Perfect = ZALVEROUtil.ToInt(parts[2]);
            }
        }
    }

    public void Update(List<int> values)
    {
        if (values.Count == 0)
        {
            Status = State.None;
            CurNum = 0;
            CurMin = 0;
            return;
        }
        CurMin = int.MaxValue;
        int minCnt = 0;
        int perfectCnt = 0;
        foreach (int value in values)
        {
            if (value < CurMin) CurMin = value;
            if (value >= Min) minCnt++;
            if (value >= Perfect) perfectCnt++;
        }
        if (minCnt < MinNum)
        {
            Status = State.NonePass;
            CurNum = minCnt;
        }
        else if (perfectCnt < PerfectNum)
        {
            Status = State.MinPass;
            CurNum = perfectCnt;
        }
        else
        {
            Status = State.PerfectPass;
            CurNum = perfectCnt;
        }
    }
}
