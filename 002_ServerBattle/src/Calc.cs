using DataProperty;

/// <summary>
/// Levels from accumulated experience. Each lookup gives the threshold of the reached level
/// (lower), the threshold of the next one (upper, equal to lower at the top level) and the
/// experience gained past lower.
/// </summary>
public static class Calc
{
    /// <summary>
    /// The "exp" row of the type holds the thresholds in columns level1, level2, ...
    /// </summary>
    public static int GetLevelByExp(string type, int exp, out int lower, out int upper, out int curExp)
    {
        Data data = DataListManager.inst.GetData("exp", type);
        int level = 1;
        lower = 0;
        upper = 0;
        if (data != null)
        {
            while (!string.IsNullOrEmpty(data.GetString("level" + level)) && exp >= data.GetInt("level" + level))
            {
                lower = data.GetInt("level" + level);
                level++;
            }
            upper = !string.IsNullOrEmpty(data.GetString("level" + level)) ? data.GetInt("level" + level) : lower;
        }
        curExp = exp - lower;
        return level;
    }

    /// <summary>
    /// The VIP level is the highest VIP row whose Money the recharge total has reached.
    /// </summary>
    public static int GetVIPLevelByExp(int exp, out int lower, out int upper, out int curExp)
    {
        int level = 0;
        lower = 0;
        upper = 0;
        DataList list = DataListManager.inst.GetDataList("VIP");
        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Data data = list.GetByIndex(i);
                int money = data.GetInt("Money");
                if (exp >= money && data.ID >= level)
                {
                    level = data.ID;
                    lower = money;
                }
            }
            upper = lower;
            Data next = DataListManager.inst.GetData("VIP", level + 1);
            if (next != null)
                upper = next.GetInt("Money");
        }
        curExp = exp - lower;
        return level;
    }

    /// <summary>
    /// The experience range of a pet level: from the EXP of the level below to its own EXP
    /// (PetLevel rows).
    /// </summary>
    public static void GetPetExpRange(int level, out int min, out int max)
    {
        Data prev = DataListManager.inst.GetData("PetLevel", level - 1);
        Data cur = DataListManager.inst.GetData("PetLevel", level);
        min = prev == null ? 0 : prev.GetInt("EXP");
        max = cur == null ? min : cur.GetInt("EXP");
    }

    /// <summary>
    /// A name's length as shown: a wide (CJK) character counts 2, any other 1.
    /// </summary>
    public static int GetWordLen(string text)
    {
        int len = 0;
        if (text == null)
            return len;
        foreach (char c in text)
        {
            len += c > 0xFF ? 2 : 1;
        }
        return len;
    }
}
