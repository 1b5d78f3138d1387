using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;
using Util;

/// <summary>
/// The family dungeons (bosses the family beats down together): each stage's state, the damage
/// done in the current fight, the rankings of the stage (first families to pass, best single
/// fights, members' total damage), the rewards and the results. Limits come from the
/// FamilyConfig table (row 1).
/// </summary>
public class FamilyDungeonManager
{
    public class DamageInfo
    {
        public int Uid;
        public string Name = string.Empty;
        public int Rank = -1;
        public ulong Damage;
        public int Camp;
        public string Hud = string.Empty;
        public string faceUrl = string.Empty;
    }

    public class PassFamilyInfo
    {
        public string FamilyName = string.Empty;
        public string CheifName = string.Empty;
        public int CheifUid;
        public DateTime PassTime;
        public int Rank;
    }

    /// <summary>The state of one family dungeon stage.</summary>
    public class FamilyDungeonInfo
    {
        public int ID;
        public string TotalTopDamageName = string.Empty;
        public string SingleTopDamangeName = string.Empty;
        public string FastPassFamilyName = string.Empty;
        public long RestBlood;
        public long MaxBlood;
        // The player's damage on the stage: in all, and in the current fight.
        public ulong MTotalDamage;
        public ulong MSingleDamage;
        public int BattleMemCnt;
        public bool RewardGot;

        public FamilyDungeonInfo(int id)
        {
            ID = id;
        }

        public void Reset()
        {
            TotalTopDamageName = string.Empty;
            SingleTopDamangeName = string.Empty;
            FastPassFamilyName = string.Empty;
            RestBlood = 0;
            MaxBlood = 0;
            MTotalDamage = 0;
            MSingleDamage = 0;
            BattleMemCnt = 0;
            RewardGot = false;
        }
    }

    // Family dungeons are dungeon type (mode) 21.
    private const int FamilyDungeonType = 21;
    // Members' total damage comes in pages of this many.
    private const int TotalDamagePageSize = 10;

    private static FamilyDungeonManager mInst;

    public static FamilyDungeonManager Inst
    {
        get
        {
            if (mInst == null)
                mInst = new FamilyDungeonManager();
            return mInst;
        }
    }

    public Dictionary<int, FamilyDungeonInfo> Infos = new Dictionary<int, FamilyDungeonInfo>();
    public int CurId;

    // Damage of the fight going on, by member, and the best fights of the stage.
    public Dictionary<int, DamageInfo> BattleMem = new Dictionary<int, DamageInfo>();
    public List<DamageInfo> BattleMemHis = new List<DamageInfo>();

    // The rankings of the stage shown, and the player's (family's) own place in them.
    public Dictionary<int, PassFamilyInfo> PassedFamily = new Dictionary<int, PassFamilyInfo>();
    public Dictionary<int, DamageInfo> SingleDamage = new Dictionary<int, DamageInfo>();
    public Dictionary<int, DamageInfo> TotalDamage = new Dictionary<int, DamageInfo>();
    public DamageInfo MSingleHis = new DamageInfo();
    public DamageInfo MFamilyHis = new DamageInfo();
    public int TotalDamageRankCnt;

    public List<PLAYER.RewardInfo> KillBossReward = new List<PLAYER.RewardInfo>();
    public int KillBossGold;
    public int KillBossExp;
    // The player leaves the dungeon from the revive panel.
    public bool LeaveFromRevive;
    // Some stage has a reward to collect.
    public bool RedEvent;

    private Data Config { get { return DataListManager.inst.GetData("FamilyConfig", 1); } }

    public int FirPassShowCnt { get { return Config.GetInt("FirPassShowCnt"); } }

    public int SingleShowCnt { get { return Config.GetInt("SingleShowCnt"); } }

    /// <summary>Members that can fight a stage at the same time.</summary>
    public int BattleTotalCnt { get { return Config.GetInt("DungeonMemberMax"); } }

    /// <summary>The VIP level still allows buying fights today.</summary>
    public bool CanBuyCnt
    {
        get
        {
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyDungeonBuyFreq);
            return PLAYER.CurrentActorInfo.VIPData.GetInt("FamilyDungeonBuyFreq") > PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq];
        }
    }

    public bool IsFamilyLevelUnlock(int familyLevel, out int unlockLevel)
    {
        unlockLevel = Config.GetInt("DungeonFamilyLevel");
        return familyLevel >= unlockLevel;
    }

    public bool IsActorLevelUnlock(out int unlockLevel)
    {
        unlockLevel = Config.GetInt("DungeonActorLevel");
        return PLAYER.CurrentActorInfo.level >= unlockLevel;
    }

    public bool IsInFamilyDungeon()
    {
        return PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == FamilyDungeonType && Infos.ContainsKey(PLAYER.CurDungeonInfo.ID);
    }

    /// <summary>The dungeon rewards of the stages (the first clear of each stage's table row).</summary>
    public void InitReward()
    {
        foreach (FamilyDungeonInfo info in Infos.Values)
            info.RewardGot = false;
    }

    /// <summary>Opens the stage list and asks for the stages' state.</summary>
    public void RequesetFamilyDungeonInfo()
    {
        UI.GetPanel<Panel_FamilyDungeonItem>().SetVisible(true);
        NET.GAME_REQ.Request_FamilyDungeonInfo();
    }

    /// <summary>Opens the entry of a stage.</summary>
    public void RequestDungeonInfo(int id)
    {
        CurId = id;
        UI.SetVisiblePanel<Panel_FamilyDungeonItem>(false);
        Panel_FamilyDungeonEntry panel = UI.GetPanel<Panel_FamilyDungeonEntry>();
        panel.Init(PLAYER.GetDungeonInfo(id));
        panel.SetVisible(true, false, false);
    }

    /// <summary>Closing a stage's entry returns to the stage list.</summary>
    public void BackToFamilyDungeonItem()
    {
        RequesetFamilyDungeonInfo();
    }

    public void RequestEnterBattle(int id)
    {
        CurId = id;
        BattleMem.Clear();
        NET.GAME_REQ.Request_FamilyDungeonEnter(id);
    }

    public void RequestLeaveDungeon()
    {
        NET.GAME_REQ.Request_LeaveDungeonFamily();
    }

    public void RequestReward(int id)
    {
        CurId = id;
        NET.GAME_REQ.Request_FamilyDungeonReward(id);
    }

    /// <summary>The stage's rewards: first pass, damage and pass rewards, shown one after another.</summary>
    public void OnRecGetReward(List<PLAYER.RewardInfo> first, List<PLAYER.RewardInfo> damage, List<PLAYER.RewardInfo> pass, int rank)
    {
        FamilyDungeonInfo info;
        if (Infos.TryGetValue(CurId, out info))
            info.RewardGot = true;
        float delay = 0f;
        foreach (List<PLAYER.RewardInfo> list in new List<PLAYER.RewardInfo>[] { first, damage, pass })
        {
            foreach (PLAYER.RewardInfo reward in list)
            {
                UI.MessageLine_Reward(string.Format(TEXT.MESSAGE("GetCoin"), reward.Num, RewardName(reward)), delay, SOUND_PATH.GetReward);
                delay += 1f;
            }
        }
        UpdateState();
        if (UI.IsPanelVisible<Panel_FamilyDungeonEntry>())
            UI.GetPanel<Panel_FamilyDungeonEntry>().Invalidate();
    }

    /// <summary>The rewards a stage gives: its dungeon's detail.</summary>
    public void ShowRewardPreview()
    {
        Panel_DungeonDetailInfo panel = UI.GetPanel<Panel_DungeonDetailInfo>();
        panel.Info = PLAYER.GetDungeonInfo(CurId);
        panel.SetVisible(true, false, false);
        panel.Invalidate();
    }

    private static string RewardName(PLAYER.RewardInfo reward)
    {
        return reward.DataInfo != null ? reward.DataInfo.GetString("ItemName") : TEXT.LABEL(reward.Type.ToString());
    }

    public void RequestFastPassHistory()
    {
        NET.GAME_REQ.Request_FamilyDungeonFastPassHis(CurId);
    }

    public void RequestSingleDamageHistory()
    {
        NET.GAME_REQ.Request_FamilyDungeonSingleHis(CurId);
    }

    /// <summary>The first page of the members' total damage.</summary>
    public void RequestFamilyDamageRank()
    {
        TotalDamage.Clear();
        NET.GAME_REQ.Request_FamilyDungeonFamilyDamageHis(CurId, 0);
    }

    /// <summary>The next page of the members' total damage.</summary>
    public void RequestFamilyDamageHistory()
    {
        if (TotalDamage.Count >= TotalDamageRankCnt)
            return;
        NET.GAME_REQ.Request_FamilyDungeonFamilyDamageHis(CurId, TotalDamage.Count / TotalDamagePageSize);
    }

    public void OnRecFastPassHis()
    {
        RefreshRankItem();
    }

    public void OnRecSingleDamageHis()
    {
        RefreshRankItem();
    }

    public void OnRecFamilyDamageHis()
    {
        RefreshRankItem();
    }

    private void RefreshRankItem()
    {
        ListItem_FamilyDungeonRankItem item = UnityEngine.Object.FindObjectOfType(typeof(ListItem_FamilyDungeonRankItem)) as ListItem_FamilyDungeonRankItem;
        if (item != null)
            item.Refresh();
    }

    /// <summary>Before the stages' state is read again.</summary>
    public void ResetDungeonState()
    {
        foreach (FamilyDungeonInfo info in Infos.Values)
            info.Reset();
    }

    /// <summary>The stages' state has been read: the reward dot follows it.</summary>
    public void UpdateState()
    {
        RedEvent = false;
        foreach (FamilyDungeonInfo info in Infos.Values)
        {
            if (!info.RewardGot && info.MTotalDamage > 0 && info.RestBlood <= 0 && info.MaxBlood > 0)
                RedEvent = true;
        }
        if (UI.IsPanelVisible<Panel_Camp>())
            UI.GetPanel<Panel_Camp>().InitPage2(FamilyManager.Inst.CurInfo != null);
    }

    /// <summary>In the dungeon: the fight's damage board shows from the start.</summary>
    public void ShowBattleInfo()
    {
        UpdateBattleInfo(CurId);
    }

    /// <summary>The player's damage in this fight and the fighters present.</summary>
    public void UpdateBattleInfo(int id)
    {
        FamilyDungeonInfo info;
        if (!Infos.TryGetValue(id, out info))
            return;
        UI.MessageLine(string.Format(TEXT.MESSAGE("FamilyDungeonBattleInfo"), info.MSingleDamage, info.BattleMemCnt, BattleTotalCnt));
    }

    public void ShowKillBoss()
    {
        UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyDungeonKillBoss"), KillBossGold, KillBossExp));
        float delay = 1f;
        foreach (PLAYER.RewardInfo reward in KillBossReward)
        {
            UI.MessageLine_Reward(string.Format(TEXT.MESSAGE("GetCoin"), reward.Num, RewardName(reward)), delay, SOUND_PATH.GetReward);
            delay += 1f;
        }
    }

    /// <summary>A boss has fallen: the stages' state is asked for again (the next stage opens).</summary>
    public void UpdateNextDungeon()
    {
        NET.GAME_REQ.Request_FamilyDungeonInfo();
    }

    /// <summary>The result of a fight: the player's damage and the best fighter of the stage.</summary>
    public void ShowLeaveReward(int deadCount, ulong damage, ulong accumulateDamage, bool isBreak, int damageRank,
        int level, string peerage, ulong topDamage, string name, CampType camp, int[] parts)
    {
        Panel_FamilyDungeonRes panel = UI.GetPanel<Panel_FamilyDungeonRes>();
        panel.Init(deadCount, damage, accumulateDamage, isBreak, damageRank, level, peerage, topDamage, name, camp, parts);
        panel.SetVisible(true);
    }

    public void Reset()
    {
        CurId = 0;
        BattleMem.Clear();
        BattleMemHis.Clear();
        PassedFamily.Clear();
        SingleDamage.Clear();
        TotalDamage.Clear();
        MSingleHis = new DamageInfo();
        MFamilyHis = new DamageInfo();
        TotalDamageRankCnt = 0;
        KillBossReward.Clear();
        KillBossGold = 0;
        KillBossExp = 0;
        LeaveFromRevive = false;
        RedEvent = false;
        ResetDungeonState();
    }
}
