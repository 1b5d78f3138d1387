/*
 * Record of one wheel slot: reward type string, item id, count, and the TurntableExt row id it
 * came from.
 */
using UnityEngine;

public class LuckyDrawRewardInfo
{
    public string Type = string.Empty;
    public int Id = -1;
    public int Num = 1;
    public int XMLId = -1;

    public LuckyDrawRewardInfo(string type, int id, int num, int index)
    {
        Type = type;
        Id = id;
        Num = num;
        XMLId = index;
    }
}
