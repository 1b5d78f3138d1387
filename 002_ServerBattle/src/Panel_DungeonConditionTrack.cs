/*
 * Shows the current dungeon's time-limited victory conditions and its unpassed star conditions as
 * tracker items, plus an extra PVE block when the dungeon type is 19. OnOpen rebuilds the items
 * from PLAYER for WonderLand or Dungeon mode. Each star item grows the background by 72. OnUpdate
 * ticks every item and refreshes the PVE block until a server disconnect clears canUpdate, and the
 * next OnOpen sets it again. OnClose restores the background height captured in OnAwake.
 */
using UnityEngine;
using System.Collections.Generic;

// 显示当前关卡胜利条件，若还有星星条件未完成亦显示

public class Panel_DungeonConditionTrack : IPanel
{
    /// <summary>
    /// Pixels added to the background height for each star item created.
    /// </summary>
    private const int itemHeight = 72;
    public int StartPosX;
    public int StartPosY;
    public int VicItemStartOffsetY;
    public int VicItemStartOffsetX;
    public int StarItemStartOffsetY;
    public int StarItemStartOffsetX;
    public int ItemOffsetX;
    public int ItemOffsetY;

    /// <summary>
    /// Background height read in OnAwake; OnClose restores it after star items have grown it.
    /// </summary>
    private int originHeight;
    private UISprite bg;
    Dictionary<string, UILabel> mLabels;

    private bool canUpdate = true;
    private Transform PVE;

    List<ListItem_DungeonVictoryTrackItem> mVictoryTrackItems = new List<ListItem_DungeonVictoryTrackItem>();
    List<ListItem_DungeonTrackItem> mStarTrackItems = new List<ListItem_DungeonTrackItem>();

    public Panel_DungeonConditionTrack()
    {
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DungeonConditionTrack>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        Vector2 pos = new Vector2((float)StartPosX,(float)StartPosY);
        bg = transform.Find("bg").GetComponent<UISprite>();
        PVE = transform.Find("PVE");
        originHeight = bg.height;
        SetShowPosition(pos);

        // A server disconnect stops per-frame updates through OnDisconnect.
        NET.OnDisconnect(new Protocol.ServerDisconnected(OnDisconnect));
        PVE.gameObject.SetActive(false);
    }

    private void OnDisconnect()
    {
        canUpdate = false;
    }

    protected override void OnUpdate()
    {
        if (canUpdate)
        {
            UpdateVictoryTrackItem();
            UpdateStarTrackItem();
            UpdatePVE();
        }
    }

    protected override void OnOpen()
    {
        InitVictoryTrackItem();
        InitStarTrackItem();
        canUpdate = true;
        UpdatePVE();
    }

    private void UpdatePVE()
    {
        if (PLAYER.CurDungeonInfo != null
            && PLAYER.CurDungeonInfo.DungeonType == 19)
        {
            PVE.gameObject.SetActive(true);
            // The shown count is KillStage / 2 + 1 in integer division, so KillStage 4 shows 3.
            // EXP values come from the Monster rows named by PVEDataDic entries KillStage and
            // KillStage + 2, which for KillStage 4 are entries 4 and 6.
            mLabels["PVETitle"].text = string.Format(TEXT.MESSAGE("PVETimes"), PLAYER.Currrencise[CurrenciesType.KillStage] / 2 + 1);
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Monster", PLAYER.PVEDataDic[PLAYER.Currrencise[CurrenciesType.KillStage]].GetString("monsterName"));
            mLabels["EXPNuber1"].text = data.GetInt("EXP").ToString();
            data = DataProperty.DataListManager.inst.GetData("Monster", PLAYER.PVEDataDic[PLAYER.Currrencise[CurrenciesType.KillStage] + 2].GetString("monsterName"));
            mLabels["EXPNuber2"].text = data.GetInt("EXP").ToString();
        }
    }

    protected override void OnClose()
    {
        bg.height = originHeight;
    }

    /// <summary>
    /// 初始化表示胜利条件的item 
    /// </summary>
    private void InitVictoryTrackItem()
    {
        // Only WonderLand and Dungeon modes assign a list here.
        List<PLAYER.VictoryCondition> victoryCondition = null;

        // Items from the previous opening are destroyed and forgotten, so reopening does not
        // duplicate them.
        for (int i = 0; i < mVictoryTrackItems.Count; i++)
        {
            Destroy(mVictoryTrackItems[i].gameObject);
        }
        mVictoryTrackItems.Clear();

        if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
        {
            victoryCondition = PLAYER.CurWLDungeonInfo.VictoryCondition;
        }
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
        {
            victoryCondition = PLAYER.CurDungeonInfo.VictoryCondition;
        }

        // 筛选当前关卡胜利条件，做处理
        int i_ = 0;
        // Only LimitTime conditions get an item, laid out in a row. With ItemOffsetX 10 and
        // VicItemStartOffsetX 50, items sit at x 10, 60, 110 and so on.
        foreach (var win in victoryCondition)
        {
            if (!win.LimitTime)
                continue;
            else
            {
                ListItem_DungeonVictoryTrackItem victory_item = UI.CreateListItem<ListItem_DungeonVictoryTrackItem>(
                    transform,
                    new Vector3(ItemOffsetX + VicItemStartOffsetX * i_, ItemOffsetY, 0f),null,"UI/ListItem/Dungeon/");
                victory_item.VictoryCon = win;
                i_++;

                mVictoryTrackItems.Add(victory_item);
            }
        }
    }

    private void UpdateVictoryTrackItem()
    {
        foreach (var item in mVictoryTrackItems)
        {
            item.OnUpdate();
        }
    }

    private void InitStarTrackItem()
    {
        List<PLAYER.StarCondition> starCondition = null;

        for (int i = 0; i < mStarTrackItems.Count; i++)
        {
            Destroy(mStarTrackItems[i].gameObject);
        }
        mStarTrackItems.Clear();

        if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
        {
            starCondition = PLAYER.CurWLDungeonInfo.StarCondition;
        }
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
        {
            starCondition = PLAYER.CurDungeonInfo.StarCondition;
        }

        // 筛选当前关卡未完成星级条件，做处理
        int i_ = 0;
        // Passed conditions and Time or RestBlood types are skipped. Each remaining condition is
        // stacked downward at y = VicItemStartOffsetY - StarItemStartOffsetY * i_.
        foreach (var star in starCondition)
        {
            if (star.Passed)
                continue;
            else if (star.Type == PLAYER.StarConditionType.Time || star.Type == PLAYER.StarConditionType.RestBlood)
                continue;
            else
            {
                ListItem_DungeonTrackItem star_item = UI.CreateListItem<ListItem_DungeonTrackItem>(
                    transform, 
                    new Vector3(ItemOffsetX, VicItemStartOffsetY - StarItemStartOffsetY * i_ , 0f),null,"UI/ListItem/Dungeon/");
                star_item.StarConType = star.Type;
                i_++;

                mStarTrackItems.Add(star_item);
                bg.height += itemHeight;
            }
        }
    }

    private void UpdateStarTrackItem()
    {
        foreach (var item in mStarTrackItems)
        {
            item.OnUpdate();
        }
    }
}
