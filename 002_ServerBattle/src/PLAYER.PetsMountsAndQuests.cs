/*
 * Handles the player's pets, mounts, pet treasure chests and quest tracking on the static PLAYER
 * state. Server replies (PKS_ZC_* messages) arrive in the On* handlers, which write into shared
 * static fields such as curPet, PetInfo, fruitFreeNum, fruitTime and the quest lists, and then
 * refresh whichever UI panels are visible. Comparers order pet lists and set display flags on the
 * pets as a side effect. Helper queries read the "PetConfig" row 1, "Card", "Limit" and "Quest"
 * tables to compute costs, timers, unlock levels and whether an action is possible. The
 * kill-monster lists are rebuilt from open quests and feed IsQuestMonster and the minimap.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using Share;
using UnityEngine;
using Util;

/// <summary>
/// 玩家数据
/// </summary>
public static partial class PLAYER
{
    //按照上阵状态排序
    private static int OrderByEquip(PetInfoNew pet1, PetInfoNew pet2)
    {
        //战斗空间武将做特殊处理
        if (FightSpace)
        {
            // In a fight space, each pet compared gets FightPlacePass set to the opposite of
            // IsEquip. Outside one, both flags are cleared. This happens on every comparison, so
            // sorting a list refreshes the flag on each pet the sort touches.
            if (!pet1.IsEquip)
            {
                pet1.FightPlacePass = true;
            }
            else
            {
                pet1.FightPlacePass = false;
            }

            if (!pet2.IsEquip)
            {
                pet2.FightPlacePass = true;
            }
            else
            {
                pet2.FightPlacePass = false;
            }
        }
        else
        {
            pet1.FightPlacePass = false;
            pet2.FightPlacePass = false;
        }

        // Equipped pets sort before unequipped ones, and equipped pets sort by slot ascending. For
        // example, slots 2 and 0 give 1, so slot 0 comes first.
        if (pet1.IsEquip && pet2.IsEquip)
        {
            if (pet1.EquipIndex < pet2.EquipIndex)
            {
                return -1;
            }
            else if (pet1.EquipIndex == pet2.EquipIndex)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else if (pet1.IsEquip && !pet2.IsEquip)
        {
            return -1;
        }
        else if (!pet1.IsEquip && pet2.IsEquip)
        {
            return 1;
        }
        else
        {
            // Two unequipped pets sort by Score descending. Scores 500 and 300 give -1, so the
            // higher score comes first.
            if (pet1.Score > pet2.Score)
            {
                return -1;
            }
            else if (pet1.Score == pet2.Score)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    //按照order排序
    private static int OrderByOrderIndex(PetInfoNew pet1, PetInfoNew pet2)
    {
        // Sorts by Order descending. Orders 5 and 3 give -1, so 5 comes first.
        if (pet1.Order > pet2.Order)
        {
            return -1;
        }
        else if (pet1.Order == pet2.Order)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    //按照碎片进度排序
    private static int OrderByPiect(PetInfoNew pet1, PetInfoNew pet2)
    {
        // A pet whose PieceCount has reached PieceCntMax can be summoned, so it is flagged with
        // CallPetPass. The shared PetPieceCall flag is only ever set to true in this comparer and
        // never cleared here.
        if (pet1.PieceCntMax <= pet1.PieceCount)
        {
            pet1.CallPetPass = true;
            PetPieceCall = true;
        }
        else
        {
            pet1.CallPetPass = false;
        }

        if (pet2.PieceCntMax <= pet2.PieceCount)
        {
            pet2.CallPetPass = true;
            PetPieceCall = true;
        }
        else
        {
            pet2.CallPetPass = false;
        }

        // Summonable pets come before the others. Within each group pets sort by Order ascending,
        // which is the reverse of OrderByOrderIndex.
        if (pet1.PieceCntMax <= pet1.PieceCount && pet2.PieceCntMax <= pet2.PieceCount)
        {
            if (pet1.Order < pet2.Order)
            {
                return -1;
            }
            else if (pet1.Order == pet2.Order)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else if (pet1.PieceCntMax <= pet1.PieceCount && pet2.PieceCntMax > pet2.PieceCount)
        {
            return -1;
        }
        else if (pet1.PieceCntMax > pet1.PieceCount && pet2.PieceCntMax <= pet2.PieceCount)
        {
            return 1;
        }
        else
        {
            if (pet1.Order < pet2.Order)
            {
                return -1;
            }
            else if (pet1.Order == pet2.Order)
            {
                // For equal Order among pets that are not yet summonable, more collected pieces
                // sort first. For example, 8 pieces comes before 5.
                if (pet1.PieceCount > pet2.PieceCount)
                {
                    return -1;
                }
                else if (pet1.PieceCount == pet2.PieceCount)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }

            // Reached only when pet1.Order is greater than pet2.Order, so pet1 sorts after pet2.
            return 1;
        }
    }

    /// <summary>
    /// Returns true as soon as one pet reaches the quality or has any RevivalType above 0. An empty
    /// list gives false.
    /// </summary>
    public static bool CheckQuality(List<PetInfoNew> pet_list, int quality)
    {
        foreach (PetInfoNew petNew in pet_list)
        {
            if (petNew.Quality >= quality || petNew.RevivalType > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects every "Card" row with Type 3 and ItemType 110. If the player owns the card, its
    /// CardInfo is used. Otherwise a fresh CardInfo with pileNum 0 is made, so materials that are
    /// not owned still appear in the list.
    /// </summary>
    public static List<CardInfo> GetPetLvMaterial()
    {
        List<CardInfo> list = new List<CardInfo>();
        DataList dataList = DataListManager.inst.GetDataList("Card");
        foreach (Data data in dataList.AllData.Values)
        {
            int type = data.GetInt("Type");
            int itemType = data.GetInt("ItemType");
            if (type == 3 && itemType == 110)
            {
                CardInfo card = GetCardByID(data.ID);
                if (card == null)
                {
                    card = new CardInfo(data);
                    card.pileNum = 0;
                }
                list.Add(card);
            }
        }

        return list;
    }

    public static List<CardInfo> GetMountLvMaterial()
    {
        List<CardInfo> list = new List<CardInfo>();

        // The mount material ids come from the pipe-separated "MountExmpItems" field of PetConfig
        // row 1. The returned list keeps the configured order, and cards that are not owned get an
        // entry with pileNum 0.
        DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
        string[] arr = data.GetString("MountExmpItems").Split('|');
        foreach (string id in arr)
        {
            CardInfo card = GetCardByID(id.ToInt());
            if (card == null)
            {
                card = new CardInfo(0UL, id.ToInt());
                card.pileNum = 0;
            }
            list.Add(card);
        }

        return list;
    }

    /// <summary>
    /// 获取对应等级槽位开放等级
    /// </summary>
    /// <returns></returns>
    public static int GetPetSlotUnlockLevel(int equipIdx)
    {
        int id = 0;
        // Slots 0, 1 and 2 map to "Limit" rows 75, 76 and 77, the same ids that CanEquipPet
        // checks. Any other index leaves id at 0 and looks up row 0.
        switch (equipIdx)
        {
            case 0:
                id = 75;
                break;
            case 1:
                id = 76;
                break;
            case 2:
                id = 77;
                break;
        }
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Limit", id);
        return data.GetInt("level");
    }

    /// <summary>
    /// 宠物上阵
    /// </summary>
    /// <param name="msg"></param>
    public static void OnPetFighting(PKS_ZC_PET_FIGHTING msg)
    {
        if (msg.Result == PKS_ZC_PET_FIGHTING.RESULT.SUCCEEDED)
        {
        }
    }

    //加武将经验
    public static void OnPetLevelEXP(PKS_ZC_PET msg)
    {
        // Level experience is applied to the pet currently selected in curPet. The same holds for
        // OnPetRaiseStar and OnPetHatch below.
        curPet.OnAddLevelEXP(msg);
    }

    //武将品质进阶
    public static void OnPetQualityEXP1(PKS_ZC_PET_GAIN_REINFORCE_EXP msg)
    {
        if (msg.Result == PKS_ZC_PET_GAIN_REINFORCE_EXP.RESULT.SUCCESS)
        {
            // Only a successful result gets feedback. Other results are ignored here.
            ShowQualitySuccess(msg.TypeId);
        }
    }

    private static void ShowQualitySuccess(int typeID)
    {
        SOUND.PlaySound("Sound/system/forge_sucess");

        // A type id that differs from oldPet means the quality step changed the pet's type. The
        // result panel then compares oldPet with a new PetInfoNew built from the new type and
        // curPet's current level and stars.
        if (typeID != oldPet.Id)
        {
            Panel_PetQualityRes resPanel = UI.GetPanel<Panel_PetQualityRes>();
            PetInfoNew pet_info = new PetInfoNew(typeID, curPet.Level, curPet.Stars);
            resPanel.Init(oldPet, pet_info);
            resPanel.SetVisible(true);
        }

        // The quality panel is redrawn and its effect played only when it is open. This runs
        // whether or not the type changed.
        if (UI.IsPanelVisible<Panel_PetQuality>())
        {
            UI.GetPanel<Panel_PetQuality>().Invalidate();
            UI.GetPanel<Panel_PetQuality>().playEff();
        }
    }

    //加武将升星经验
    public static void OnPetRaiseStar(PKS_ZC_PET_RAISE_STAR msg)
    {
        curPet.OnRaiseStar(msg);
    }

    public static void OnPetHatch(PKS_ZC_PET_REINCARNATION msg)
    {
        curPet.OnHatch(msg);
    }

    /// <summary>
    /// 透视免费次数
    /// </summary>
    public static int FruitFreeNum
    {
        // Each of these config properties reads PetConfig row 1 on every access. Nothing is
        // cached.
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitFreeNum");
        }
    }

    /// <summary>
    /// 透视免费次数恢复间隔
    /// </summary>
    public static int FruitFreeInterval1
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitFreeInterval1");
        }
    }
    /// <summary>
    /// FruitFreeInterval1 to FruitFreeInterval4 are picked by how many free uses have been spent.
    /// See ShowPetTreasure.
    /// </summary>
    public static int FruitFreeInterval2
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitFreeInterval2");
        }
    }
    public static int FruitFreeInterval3
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitFreeInterval3");
        }
    }
    public static int FruitFreeInterval4
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitFreeInterval4");
        }
    }


    //水晶免费次数恢复间隔
    public static int CrystalFreeInterval
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("CrystalFreeInterval");
        }
    }

    //透视单次消耗
    public static int FruitCostOne
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitCostOne");
        }
    }

    //透视十次消耗
    public static int FruitCostTen
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("FruitCostTen");
        }
    }

    //水晶单次消耗
    public static int CrystalCostOne
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("CrystalCostOne");
        }
    }

    //水晶10次消耗
    public static int CrystalCostTen
    {
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            return data.GetInt("CrystalCostTen");
        }
    }

    //橙色碎片宠物预览类型列表
    public static List<int> OrangeList
    {
        // Builds a new list on every access by splitting the pipe-separated "Preview" field into
        // integers.
        get
        {
            DataProperty.Data data = DataListManager.inst.GetData("PetConfig", 1);
            List<int> list = new List<int>();
            string[] arr = data.GetString("Preview").Split('|');
            foreach (string cd in arr)
            {
                list.Add(cd.ToInt());
            }
            return list;
        }
    }

    //获得武将宝箱返回
    public static void OnPetTreasure(PKS_ZC_PET_TREASURE msg)
    {
        // The waiting indicator is released before the result is checked, so it closes on failures
        // too.
        UI.ReleaseWait();
        if (msg.Result == PKS_ZC_PET_TREASURE.RESULT.SUCCESS)
        {
            // The remaining free count and both chest timers are updated before the rewards are
            // shown. The countdown logic in ShowPetTreasure depends on these fields.
            fruitFreeNum = msg.FruitFreeNum;               // 剩余透视免费次数
            InitPetTimer(msg.FruitTime, msg.CrystalTime);
            List<PetBoxReward> reward_list = new List<PetBoxReward>();
            // TypeIds and Nums are parallel lists, and Nums[i] is the count for TypeIds[i]. Each
            // id is looked up in the "Pet" table first. If it is not there, it is treated as a
            // "Card" item.
            for (int i = 0; i < msg.TypeIds.Count; i++)
            {
                Data cinfo = null;
                PetBoxReward plInfo = null;
                cinfo = DataListManager.inst.GetData("Pet", msg.TypeIds[i]);
                if (cinfo == null)
                {
                    cinfo = DataListManager.inst.GetData("Card", msg.TypeIds[i]);
                    plInfo = new CardInfo(cinfo);
                }
                else
                {
                    plInfo = new PetInfoNew(cinfo, 1, 1);
                }
                if (plInfo != null)
                {
                    plInfo.CurrentCount = msg.Nums[i];
                    reward_list.Add(plInfo);
                }
            }
            Panel_PetBoxRes panel = UI.GetPanel<Panel_PetBoxRes>();
            panel.Init(reward_list, isCostDiamond);
            // If the result panel is already open, for example after a repeat purchase, only its
            // open effect replays. Otherwise the panel is shown.
            if (panel.IsVisible())
            {
                panel.PlayOpenEff();
            }
            else
            {
                panel.SetVisible(true);
            }

            Panel_Pet petui = UI.GetPanel<Panel_Pet>();
            // The pet panel is redrawn only when it is open on tab 0.
            if (petui.IsVisible() && petui.tabIndex == 0)
            {
                petui.Invalidate();
            }
        }
        else if (msg.Result == PKS_ZC_PET_TREASURE.RESULT.TIME_ERROR)
        {
            UI.FloatingBox(TEXT.MESSAGE("TimeError"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("FAIL_BUY"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    /// <summary>
    /// Whole pets and pieces are counted differently. For a whole pet, the result is the number of
    /// owned copies with the same Id, skipping equipped ones when containEquip is false. For a
    /// piece, the result is the sum of PieceCount over matching piece entries.
    /// </summary>
    public static int GetHavePetNum(PetInfoNew pet, bool containEquip = true)
    {
        int num = 0;

        bool isPiece = pet.IsPiece;
        if (!isPiece)
        {
            foreach (var petNew in m_pet_list)
            {
                if (petNew.Id == pet.Id)
                {
                    if (!containEquip && petNew.IsEquip)
                    {
                        continue;
                    }
                    num++;
                }
            }
        }
        else
        {
            foreach (var petNew in pet_piece_list)
            {
                if (petNew.Id == pet.Id)
                {
                    num += petNew.PieceCount;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// 初始化宠物宝箱时间
    /// </summary>
    public static void InitPetTimer(string fTime, string cTime)
    {
        // The server strings are parsed with DateTime.Parse, which throws FormatException if a
        // string cannot be parsed.
        fruitTime = DateTime.Parse(fTime);
        crystalTime = DateTime.Parse(cTime);
    }

    /// <summary>
    /// 显示宝箱宝箱倒计时还是免费
    /// </summary>
    /// <returns></returns>
    public static bool ShowPetTreasure()
    {
        TimeSpan ts1 = new TimeSpan();
        TimeSpan ts2 = new TimeSpan();
        Data pInfo = DataListManager.inst.GetData("PetConfig", 1);
        // freeNum is the number of free fruit uses already spent. Spending 0 or 1 uses
        // FruitFreeInterval1, and spending n uses FruitFreeIntervaln. For example, FruitFreeNum 4
        // with 2 remaining gives freeNum 2 and reads FruitFreeInterval2.
        int freeNum = FruitFreeNum - fruitFreeNum;
        int interval = pInfo.GetInt("FruitFreeInterval" + (freeNum == 0 || freeNum == 1 ? 1 : freeNum));
        // Rebuilding the DateTime from its parts drops milliseconds, and its Kind becomes
        // Unspecified. The result is then compared with the synced server time.
        DateTime dtfruitTime = new DateTime(fruitTime.Year, fruitTime.Month, fruitTime.Day, fruitTime.Hour, fruitTime.Minute, fruitTime.Second);
        ts1 = dtfruitTime.AddSeconds(interval) - Singleton<RefreshTimer>.inst.GetSyncTime();

        interval = pInfo.GetInt("CrystalFreeInterval");
        DateTime dtcrystalTime = new DateTime(crystalTime.Year, crystalTime.Month, crystalTime.Day, crystalTime.Hour, crystalTime.Minute, crystalTime.Second);
        ts2 = dtcrystalTime.AddSeconds(interval) - Singleton<RefreshTimer>.inst.GetSyncTime();

        // Because && binds tighter than ||, the result is true when the fruit countdown has run
        // out and free uses remain, or when the crystal countdown has run out, whatever fruit uses
        // remain.
        return ts1.Ticks <= 0 && fruitFreeNum > 0 || ts2.Ticks <= 0;
    }

    /// <summary>
    /// 是否能装备宠物
    /// </summary>
    public static bool CanEquipPet()
    {
        int num = 0;                    //战斗武将数
        int num1 = 0;                    //最大武将数
        // Counts the pets currently in battle slots.
        foreach (var petNew in m_pet_list)
        {
            if (petNew.IsEquip)
            {
                num++;
            }
        }

        bool isOpen;
        // Each open slot adds one to the maximum, using the same Limit ids 75 to 77 as
        // GetPetSlotUnlockLevel. For example, two open slots and one equipped pet give 2 > 1, so
        // the player can equip another pet.
        isOpen = Verification.Verify(75, CurrentActor);
        num1 = !isOpen ? num1 : num1 + 1;

        isOpen = Verification.Verify(76, CurrentActor);
        num1 = !isOpen ? num1 : num1 + 1;

        isOpen = Verification.Verify(77, CurrentActor);
        num1 = !isOpen ? num1 : num1 + 1;

        return num1 > num;
    }

    //福利坐骑
    public static PetInfoNew GiftMount
    {
        get
        {
            // Created once from the "LegendMounts" id in PetConfig and cached in mGiftMount. Later
            // changes to the config row are not picked up. GiftPet below works the same way with
            // "LegendPets".
            if (mGiftMount == null)
            {
                Data data = DataListManager.inst.GetData("PetConfig", 1);
                int typeId = data.GetInt("LegendMounts");
                Data dataMount = DataListManager.inst.GetData("PetMounts", typeId);
                mGiftMount = new PetInfoNew(dataMount, 1, 1);
            }
            return mGiftMount;
        }
    }

    //福利宠物
    public static PetInfoNew GiftPet
    {
        get
        {
            if (mGiftPet == null)
            {
                Data data = DataListManager.inst.GetData("PetConfig", 1);
                int typeId = data.GetInt("LegendPets");
                Data petData = DataListManager.inst.GetData("Pet", typeId);
                mGiftPet = new PetInfoNew(petData, 1, 1);
            }
            return mGiftPet;
        }
    }

    //每日赠送坐骑道具的状态改变则通知主界面刷新
    public static void CheckChangedGiftMountStatus()
    {
        // Nothing needs to change when both gifts are already claimed, when both are still locked,
        // or before an actor exists.
        if (GiftMountGot == GiftMountMode.Got && GiftPetGot == GiftMountMode.Got)
            return;

        if (GiftMountGot == GiftMountMode.Lock && GiftPetGot == GiftMountMode.Lock)
            return;

        if (CurrentActor == null)
            return;

        // nexTime is the calendar day after the mount gift was claimed.
        DateTime nexTime = giftMountTime.Date;
        nexTime = nexTime.AddDays(1);

        if (GiftMountGot == GiftMountMode.Got)
        {
            DateTime nowTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            // Once the mount gift is claimed, the pet gift unlocks when the synced day of month
            // matches the day after the claim. The main panel's gift button is then refreshed.
            if (nowTime.Day == nexTime.Day)
            {
                GiftPetGot = GiftMountMode.Unlock;
                UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateGiftMount();
                return;
            }
        }

        if (GiftMountGot == GiftMountMode.Lock)
        {
            // The mount gift stays locked on the day the character was created and unlocks on any
            // later date.
            if (Singleton<RefreshTimer>.inst.GetSyncTime().Date != createPlayerTime.Date)
            {
                GiftMountGot = GiftMountMode.Unlock;
                UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateGiftMount();
                return;
            }
        }
    }

    //解锁坐骑
    public static void OnActivateMounts(PKS_ZC_ACTIVATE_MOUNTS msg)
    {
        if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.SUCCESS)
        {
            // On success the selected mount is marked as owned. The mount and Christmas panels are
            // redrawn, and the Christmas mount red-dot event is flagged so its indicator is
            // recalculated.
            curPetInfo.IsHave = true;
            Panel_MountNew panel = UI.GetPanel<Panel_MountNew>();
            panel.Invalidate();

            Panel_ChristmasActivity christmasPanel = UI.GetPanel<Panel_ChristmasActivity>();
            christmasPanel.Invalidate();
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ChristmasMount].Changed = true;
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.DIAMOND_ERROR)
        {
            // A diamond shortage and a VIP shortage both open a yes/no box whose callback is
            // UI.PayBoxCallBack. Every other error shows a floating message.
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.FAIL)
        {
            UI.FloatingBox(TEXT.MESSAGE("ActivateMountFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.GOLD_ERROR)
        {
            UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_GOLD"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.LEADER_ERROR)
        {
            UI.FloatingBox(TEXT.MESSAGE("NeedCampLeader"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.LEVEL_ERROR)
        {
            UI.FloatingBox(TEXT.MESSAGE("LackLevel"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.Result == PKS_ZC_ACTIVATE_MOUNTS.RESULT.VIP_LEVEL_ERROR)
        {
            UI.MessageBox_YesNo(TEXT.LABEL("VIPLevelNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }

    public static void OnUpdateMounts(PKS_ZC_UPDATE_MOUNT_PET_LIST msg)
    {
        if (msg.Pets.Count > 0)
        {
            foreach (PKS_ZC_MOUNT_PET pet in msg.Pets)
            {
                // Each pet is added to the pet list first. Then the matching PetInfo entry is
                // synced: IsEquip is 0 when EquipIndex is -1 and 1 otherwise, and Level is copied.
                AddPet(pet);

                foreach (PetInfo done in m_petInfo_list)
                {
                    if (done.ID == pet.TypeId)
                    {
                        PetInfo curPetInfo = done;
                        curPetInfo.IsEquip = (pet.EquipIndex == -1) ? 0 : 1;  
                        curPetInfo.Level = pet.Level;
                        // lastMount is overwritten for every matched pet, so after the loop it
                        // holds the last matched pet in message order.
                        CurrentActorInfo.lastMount = curPetInfo.ID;
                        break;
                    }
                }
            }

            if (UI.IsPanelVisible<Panel_MountNew>())
                UI.GetPanel<Panel_MountNew>().Invalidate();
        }

        // The attack panel is refreshed even when the message has no pets.
        if (UI.IsPanelVisible<Panel_Attack>())
        {
            UI.GetPanel<Panel_Attack>().Invalidate();
        }
    }

    public static void OnMounts(PKS_ZC_PET_MOUNTS msg)
    {
        // Only the leader error gets feedback. Success and other results are handled elsewhere or
        // not at all.
        if (msg.Result == PKS_ZC_PET_MOUNTS.RESULT.LEADER_ERROR)
        {
            UI.FloatingBox(TEXT.MESSAGE("NotCampLeader"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static PetInfoNew GetPetInfo(string[] idList, int compareId = -1)
    {
        // Groups owned pets by Id, keeping those whose ID matches one of the parsed ids in idList.
        Dictionary<int, List<PetInfoNew>> dic = new Dictionary<int, List<PetInfoNew>>();

        for (int i = 0; i < idList.Length; ++i)
        {
            foreach (var petNew in m_pet_list)
            {
                if (petNew.ID == ZALVEROUtil.ToInt(idList[i]))
                {
                    if (dic.ContainsKey(petNew.Id))
                    {
                        dic[petNew.Id].Add(petNew);
                    }
                    else
                    {
                        List<PetInfoNew> tempList = new List<PetInfoNew>();
                        tempList.Add(petNew);
                        dic.Add(petNew.Id, tempList);
                    }
                }
            }
        }

        // Groups are checked in dictionary enumeration order. A type with more than one copy
        // returns its first copy. A single copy is returned only when it is unequipped and its
        // type differs from compareId. If no group qualifies, the result is null.
        foreach (var type in dic.Keys)
        {
            if (dic[type].Count > 1)
            {
                return dic[type][0];
            }
            else
            {
                if (dic[type].Count == 1)
                {
                    if (!dic[type][0].IsEquip && compareId != type)
                    {
                        return dic[type][0];
                    }
                }
            }
        }

        return null;
    }

    public static void InitMount(PKS_ZC_PET_MOUNTS_STRENGTHEN msg)
    {
        // The static mount-strengthen state on PetInfo holds experience, property level and immune
        // (star) level. The level and star handlers below overwrite these same three fields.
        PetInfo.exp = msg.Exp;
        PetInfo.propLevel = msg.Level;
        PetInfo.immuneLevel = msg.StarLevel;
    }

    public static void OnMountLevel(PKS_ZC_MOUNTS_STRENGTHEN_LEVEL msg)
    {
        if (msg.Result == PKS_ZC_MOUNTS_STRENGTHEN_LEVEL.RESULT.SUCCESS)
        {
            // The level before the update decides the feedback. If only experience was gained, the
            // activation sound plays. If the level went up, the level-up sound and panel effect
            // play.
            int nowLevel = PetInfo.propLevel;

            PetInfo.exp = msg.Info.Exp;
            PetInfo.propLevel = msg.Info.Level;
            PetInfo.immuneLevel = msg.Info.StarLevel;

            if (UI.IsPanelVisible<Panel_MountLevel>())
            {
                Panel_MountLevel panel = UI.GetPanel<Panel_MountLevel>();
                if (PetInfo.propLevel == nowLevel)
                {
                    SOUND.PlaySound("Sound/system/sys_equipreinforce_jihuo");
                }
                else
                {
                    SOUND.PlaySound("Sound/system/sys_levelup");
                    panel.playEff();
                }

                panel.Invalidate();
            }
        }
    }

    /// <summary>
    /// A star upgrade always plays the level-up sound and, when the panel is open, its effect.
    /// </summary>
    public static void OnMountStar(PKS_ZC_MOUNTS_STRENGTHEN_STAR msg)
    {
        if (msg.Result == PKS_ZC_MOUNTS_STRENGTHEN_STAR.RESULT.SUCCESS)
        {
            SOUND.PlaySound("Sound/system/sys_levelup");
            PetInfo.exp = msg.Info.Exp;
            PetInfo.propLevel = msg.Info.Level;
            PetInfo.immuneLevel = msg.Info.StarLevel;

            if (UI.IsPanelVisible<Panel_MountLevel>())
            {
                Panel_MountLevel panel = UI.GetPanel<Panel_MountLevel>();
                panel.playEff();
                panel.Invalidate();
            }
        }
    }

    public static bool MountCondition1()
    {
        // True when at least one configured mount level material has a CurrentCount above 0.
        // Entries made for unowned materials start with pileNum 0.
        List<CardInfo> list = GetMountLvMaterial();

        foreach (var cardInfo in list)
        {
            if (cardInfo.CurrentCount > 0)
            {
                return true;
            }
        }

        return false;
    }

    public static bool MountCondition2()
    {
        // Reads the requirements for the next immune level. It is possible only if gold covers
        // Cost, both items are owned in at least Num1 and Num2, and PetInfo is not already at its
        // limit (IsOver).
        Data data = DataListManager.inst.GetData("PetMountImmune", PetInfo.ImmuneNextLevel());
        CardInfo card01 = GetCardByID(data.GetInt("ItemID1"));
        CardInfo card02 = GetCardByID(data.GetInt("ItemID2"));
        return Currrencise[CurrenciesType.GOLD] >= data.GetInt("Cost") &&
            card01 != null && card01.CurrentCount >= data.GetInt("Num1") &&
            card02 != null && card02.CurrentCount >= data.GetInt("Num2") &&
            !PetInfo.IsOver;
    }
    
    public static bool IsQuestMonster(string mon_type)
    {
        // Returns false only when both lists are null. Otherwise it checks the main quest list and
        // the camp daily list.
        if (quest_kill_monster_list == null && camp_quest_kill_monster_list == null)
        {
            return false;
        }

        return quest_kill_monster_list.Contains(mon_type) ||
            camp_quest_kill_monster_list.Contains(mon_type);
    }

    public static void ClearQuestList()
    {
        m_quest_list.Clear();
    }


    public static void UpdateKillMonsterList()
    {
        // Both kill lists are cleared and rebuilt from scratch, so monsters from finished or
        // removed quests drop out.
        quest_kill_monster_list.Clear();
        var tmp = QuestManager.questDic;
        tmp.ForEach((KeyValuePair<int, Quest> quest) =>
        {
            if (!quest.Value.IsComplete)
            {
                string mon1 = null;
                string mon2 = null;
                // Each quest has up to two progress slots. A slot contributes a monster id only
                // when its raw prog_type value exists and equals "KILL". The Contains checks keep
                // each id once.
                string t1 = quest.Value.data.Get("prog_type1");
                if (t1 != null && quest.Value.data.GetString("prog_type1") == "KILL")
                {
                    mon1 = quest.Value.data.GetString("prog_id1");
                }

                if (mon1 != null && !quest_kill_monster_list.Contains(mon1))
                {
                    quest_kill_monster_list.Add(mon1);
                }

                string t2 = quest.Value.data.Get("prog_type2");
                if (t2 != null && quest.Value.data.GetString("prog_type2") == "KILL")
                {
                    mon2 = quest.Value.data.GetString("prog_id2");
                }

                if (mon2 != null && !quest_kill_monster_list.Contains(mon2))
                {
                    quest_kill_monster_list.Add(mon2);
                }
            }
        });
        
        // Camp daily quests fill their own list by the same rules, so IsQuestMonster can check
        // both lists.
        camp_quest_kill_monster_list.Clear();
        var tmp2 = QuestManager.campDailyDic;
        tmp2.ForEach((KeyValuePair<int, Quest> quest) =>
        {
            if (!quest.Value.IsComplete)
            {
                string mon1 = null;
                string mon2 = null;
                string t1 = quest.Value.data.Get("prog_type1");
                if (t1 != null && quest.Value.data.GetString("prog_type1") == "KILL")
                {
                    mon1 = quest.Value.data.GetString("prog_id1");
                }

                if (mon1 != null && !camp_quest_kill_monster_list.Contains(mon1))
                {
                    camp_quest_kill_monster_list.Add(mon1);
                }

                string t2 = quest.Value.data.Get("prog_type2");
                if (t2 != null && quest.Value.data.GetString("prog_type2") == "KILL")
                {
                    mon2 = quest.Value.data.GetString("prog_id2");
                }

                if (mon2 != null && !camp_quest_kill_monster_list.Contains(mon2))
                {
                    camp_quest_kill_monster_list.Add(mon2);
                }
            }
        });

        // The minimap is refreshed only after both lists are rebuilt, so its quest monster icons
        // match the new lists.
        Singleton<CharacterManager>.inst.UpdateMiniMapIcon();
    }

    public static void AddQuest(PKS_ZC_QUEST quest)
    {
        // Tag 1 marks a main quest. It is appended to m_quest_list, and its completion count is
        // stored. Any other tag replaces the single tracked secondary quest id and count, so only
        // the latest one is kept.
        int tag = DataListManager.inst.GetData("Quest", quest.quest_id).GetInt("Tag");
        if (tag == 1)
        {
            m_quest_list.Add(quest);
            mainQuestCount = quest.complete_count;
        }
        else
        {
            secondQuestId = quest.quest_id;
            secondQuestCount = quest.complete_count;
        }
        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
    }

    public static void RemoveQuest(int quest_id)
    {
        // The quest is looked up in the list chosen by its Tag, and that same Tag picks which list
        // it is removed from. Removing a main quest resets m_oldQuestId, and removing a tag 3
        // quest resets b_oldQuestId. If no matching quest is held, nothing changes.
        PKS_ZC_QUEST quest = GetQuestById(quest_id);
        int tag = DataListManager.inst.GetData("Quest", quest_id).GetInt("Tag");
        if (quest != null)
        {
            if (tag == 1)
            {
                m_quest_list.Remove(quest);
                m_oldQuestId = 0;
            }
            else if (tag == 3)
            {
                b_quest_list.Remove(quest);
                b_oldQuestId = 0;
            }
            else if(tag == 2)
            {
                fashionQuestList.Remove(quest);
            }
        }
    }

    public static int GetQuestCount()
    {
        return m_quest_list.Count;
    }

    public static PKS_ZC_QUEST GetQuest(int index)
    {
        // An out-of-range index returns null instead of throwing.
        if (index >= 0 && index < m_quest_list.Count)
        {
            return m_quest_list[index];
        }
        return null;
    }

    public static PKS_ZC_QUEST GetQuestById(int quest_id)
    {
        // Tag 1 searches the main list, tag 3 b_quest_list and tag 2 fashionQuestList. Any other
        // tag, or a missing id, returns null.
        int tag = DataListManager.inst.GetData("Quest", quest_id).GetInt("Tag");
        if (tag == 1)
        {
            foreach (var quest in m_quest_list)
            {
                if (quest.quest_id == quest_id)
                {
                    return quest;
                }
            }
        }
        else if (tag == 3)
        {
            foreach (var quest in b_quest_list)
            {
                if (quest.quest_id == quest_id)
                {
                    return quest;
                }
            }
        }
        else if (tag == 2)
        {
            foreach (var quest in fashionQuestList)
            {
                if (quest.quest_id == quest_id)
                {
                    return quest;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 炸船任务显示已完成个数
    /// </summary>
    /// <param name="quest"></param>
    /// <returns></returns>
    public static bool NeedShowCompleteCnt(DataProperty.Data quest)
    {
        // The quest row's "ShowCompleteCnt" field must be exactly 1. Any other value hides the
        // completed count.
        return quest.GetInt("ShowCompleteCnt") == 1;
    }
}
