/*
 * Holds the level-ranged PVP experience maps read from the PVPExp table and shows or hides the PVP
 * experience panel based on the player's current zone. Init must run before the lookups, because
 * MapList starts empty. CheckShowPVPExp sets CurMap, which CheckAddExp requires before it
 * refreshes the panel.
 */
using System.Collections.Generic;
using DataProperty;

public class PVPExpManager
{
    #region//外部变量和方法定义
    public class PVPExpMapInfo
    {
        public int MapID;
        public int MinLevel;
        public int MaxLevel;
        public int MaxExp;
    }
    private static PVPExpManager mInst;
    public static PVPExpManager Inst
    {
        get 
        {
            if (mInst == null)
            {
	            mInst = new PVPExpManager();
            }
            return mInst; 
        }
    }

    public void Init()
    {
        mDataList = DataListManager.inst.GetDataList("PVPExp");
        // Cleared first because Dictionary.Add throws on a repeated map ID when Init runs again.
        MapList.Clear();
        foreach (Data item in mDataList.AllData.Values)
        {
           PVPExpMapInfo info = new PVPExpMapInfo();
           info.MapID = item.ID;
           // Overwritten on every row, so the ticket of the last row enumerated is kept.
           this.TicketId = item.GetInt("ticket");
           info.MinLevel = item.GetInt("minLv");
           info.MaxLevel = item.GetInt("maxLv");
           info.MaxExp = item.GetInt("maxExp");
           this.MapList.Add(info.MapID, info);
        }
    }

    /// <summary>
    /// Returns the first map, in dictionary order, whose inclusive level range holds level, or -1
    /// if none does. With ranges 1–20 and 21–40, level 20 gives the first map.
    /// </summary>
    public int GetSuitableMapId(int level)
    {
        foreach (PVPExpMapInfo item in MapList.Values)
        {
            if (level >= item.MinLevel && level <= item.MaxLevel)
            {
                return item.MapID;
            }
        }
        return -1;
    }

    public bool IsInMap()
    {
        if (MapList.ContainsKey(Singleton<MapManager>.inst.zoneID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Showing or hiding the panel goes together with setting CurMap, so CurMap is null whenever
    /// the zone is not a PVP experience map.
    /// </summary>
    public void CheckShowPVPExp()
    {
        int mapId = Singleton<MapManager>.inst.zoneID;
        if (MapList.ContainsKey(mapId))
        {
            CurMap = MapList[mapId];
            Panel_PVPExp panel = UI.GetPanel<Panel_PVPExp>();
            panel.SetVisible(true, false, false);
        }
        else
        {
            Panel_PVPExp panel = UI.GetPanel<Panel_PVPExp>();
            panel.SetVisible(false, false, false);
            CurMap = null;
        }
    }

    public void CheckAddExp(int mapId, int add)
    {
        if (MapList.ContainsKey(mapId) && CurMap != null)
        {
            Panel_PVPExp panel = UI.GetPanel<Panel_PVPExp>();
            panel.SetVisible(true, false, false);
            panel.UpdateInfo();
        }
    }
    #endregion

    #region//内部变量和方法
    private DataList mDataList;
    #endregion

    #region//对外展示的数据
    public int TicketId;
    public PVPExpMapInfo CurMap;
    public Dictionary<int, PVPExpMapInfo> MapList = new Dictionary<int, PVPExpMapInfo>();
    #endregion
}
