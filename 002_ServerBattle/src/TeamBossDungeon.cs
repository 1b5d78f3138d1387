using System.Collections.Generic;
using DataProperty;

/// <summary>
/// A team boss (world boss) dungeon as the boss list and its entry show it: the dungeon, its map,
/// the level range and team size it takes, and its boss.
/// </summary>
public class TeamBossDungeon
{
    public int DungeonID;
    public int MapID;
    public int MinLevelReq;
    public int MaxLevelReq;
    public int MemberCntLimit;
    public string BossName;
    public string BossDesc;
    public string BossIcon;
    public string BossMapName;
    public string BossReward;
    public string NPCName;

    public TeamBossDungeon(int dungeonId, DungeonInfo info)
    {
        DungeonID = dungeonId;
        MapID = info.MapID;
        MinLevelReq = info.LevelReq;
        MaxLevelReq = info.DungeonData.GetInt("MaxLevel");
        MemberCntLimit = info.LeastPCCnt;
        BossName = info.Name;
        BossDesc = info.Instruction;
        BossIcon = info.IconName;
        BossReward = string.Join(" ", info.Reward.ToArray());
        NPCName = info.DungeonData.GetString("NpcName");
        Data zone = DataListManager.inst.GetData("Zone", MapID);
        BossMapName = zone == null ? string.Empty : zone.Name;
    }

    /// <summary>The dungeon that a world boss NPC leads to.</summary>
    public TeamBossDungeon(Data npcData)
        : this(npcData.GetInt("DungeonID"), PLAYER.GetDungeonInfo(npcData.GetInt("DungeonID")))
    {
    }

    /// <summary>The team boss dungeon on the given map, as the boss list holds it.</summary>
    public TeamBossDungeon(int zoneId)
    {
        foreach (List<TeamBossDungeon> list in PLAYER.teamBossDungeonDic.Values)
        {
            foreach (TeamBossDungeon each in list)
            {
                if (each.MapID == zoneId)
                {
                    DungeonID = each.DungeonID;
                    MapID = each.MapID;
                    MinLevelReq = each.MinLevelReq;
                    MaxLevelReq = each.MaxLevelReq;
                    MemberCntLimit = each.MemberCntLimit;
                    BossName = each.BossName;
                    BossDesc = each.BossDesc;
                    BossIcon = each.BossIcon;
                    BossMapName = each.BossMapName;
                    BossReward = each.BossReward;
                    NPCName = each.NPCName;
                    return;
                }
            }
        }
        MapID = zoneId;
    }
}
