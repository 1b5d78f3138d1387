using System;
using System.Collections.Generic;
using DataProperty;
using Share;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// PLAYER state of items, currencies, pets, mounts and skills: the package, the equipment slots,
/// the pet and mount lists and the skill loadouts.
/// </summary>
public static partial class PLAYER
{
    #region Items

    /// <summary>Every visible card of the package, by uid.</summary>
    public static Dictionary<ulong, CardInfo> inven = new Dictionary<ulong, CardInfo>();
    /// <summary>Cards the package does not show (the table's IsVisible is not 1), by uid.</summary>
    public static Dictionary<ulong, CardInfo> invenInvisible = new Dictionary<ulong, CardInfo>();
    /// <summary>The package grouped by card Type; rebuilt by InitPackage.</summary>
    public static Dictionary<int, List<CardInfo>> cardDic = new Dictionary<int, List<CardInfo>>();
    /// <summary>The uid worn in each equipment slot (0 = empty), indexed by slot.</summary>
    public static ulong[] equipSlots = new ulong[(int)EQUIP_SLOT.Max + 1];
    public static Dictionary<int, List<CardInfo>> equipDic = new Dictionary<int, List<CardInfo>>();
    public static CardInfo equipBest;
    public static List<CardInfo> fastList = new List<CardInfo>();
    public static List<CardInfo> matForgeList = new List<CardInfo>();
    public static Dictionary<ulong, CardInfo> JewelList = new Dictionary<ulong, CardInfo>();
    public static Dictionary<ulong, CardInfo> PetExtCard = new Dictionary<ulong, CardInfo>();
    public static Dictionary<ulong, EquipReInforceStatus> ReInforceInven = new Dictionary<ulong, EquipReInforceStatus>();
    /// <summary>The card whose request is waiting for its answer.</summary>
    public static CardInfo curCard;
    static NET.Callback_Request<PKS_ZC_ADD_INVENTORY_COUNT> callbackPack;
    static NET.Callback_Request<PKS_ZC_CARD_REMOVE> callbackSellAll;
    public static bool hasNewItem;
    public static bool IsGetMaterialEnable = true;

    public static ulong tempBaptizeUid;
    public static List<PKS_ZC_BAPTIZE_NatureGrade> tempBaptizeNatureList = new List<PKS_ZC_BAPTIZE_NatureGrade>();
    public static bool isNeedToShowTenBaptize;
    public static bool isNeedToShowBaptizeSecondConfirm = true;

    public static void ClearCardList()
    {
        inven.Clear();
        invenInvisible.Clear();
        cardDic.Clear();
        JewelList.Clear();
        PetExtCard.Clear();
        fastList.Clear();
        matForgeList.Clear();
        for (int i = 0; i < equipSlots.Length; i++)
        {
            equipSlots[i] = 0;
        }
    }

    public static CardInfo AddCard(PKS_ZC_ITEM item)
    {
        CardInfo card = new CardInfo(item.uid, item.type_id);
        card.BindMsg(item);
        inven[item.uid] = card;
        hasNewItem = true;
        return card;
    }

    public static void AddInVisibleCard(PKS_ZC_ITEM item)
    {
        CardInfo card = new CardInfo(item.uid, item.type_id);
        card.BindMsg(item);
        invenInvisible[item.uid] = card;
    }

    public static void RemoveCard(ulong uid)
    {
        inven.Remove(uid);
        invenInvisible.Remove(uid);
        JewelList.Remove(uid);
        PetExtCard.Remove(uid);
        for (int i = 0; i < equipSlots.Length; i++)
        {
            if (equipSlots[i] == uid)
                equipSlots[i] = 0;
        }
    }

    public static CardInfo GetCardByUID(ulong uid)
    {
        CardInfo card;
        if (inven.TryGetValue(uid, out card) || invenInvisible.TryGetValue(uid, out card))
            return card;
        return null;
    }

    /// <summary>The first card of the package with this table id, or null.</summary>
    public static CardInfo GetCardByID(int id)
    {
        foreach (CardInfo card in inven.Values)
        {
            if (card.type_id == id)
                return card;
        }
        return null;
    }

    /// <summary>
    /// The goods of this Card table id as the player holds them: HaveNum is the count over every
    /// stack (GetItemNum), 0 when none is held.
    /// </summary>
    public static IGoods GetGoods(int id)
    {
        CardInfo goods = new CardInfo(DataListManager.inst.GetData("Card", id));
        goods.pileNum = GetItemNum(id);
        return goods;
    }

    public static CardInfo GetEquippedCard(int slot)
    {
        if (slot < 0 || slot >= equipSlots.Length || equipSlots[slot] == 0)
            return null;
        return GetCardByUID(equipSlots[slot]);
    }

    /// <summary>Rebuilds the slots from the equip_index of every card held.</summary>
    public static void BindEquipList()
    {
        for (int i = 0; i < equipSlots.Length; i++)
        {
            equipSlots[i] = 0;
        }
        foreach (CardInfo card in inven.Values)
        {
            if (card.IsEquipped && card.equip_index < equipSlots.Length)
                equipSlots[card.equip_index] = card.uid;
        }
        InitPackage();
    }

    public static void Equip(ulong card_uid, int equip_index)
    {
        if (equip_index < 0 || equip_index >= equipSlots.Length)
            return;
        CardInfo old = GetEquippedCard(equip_index);
        if (old != null)
            old.SetEquip_index(-1);
        CardInfo card = GetCardByUID(card_uid);
        if (card != null)
            card.SetEquip_index(equip_index);
        equipSlots[equip_index] = card_uid;
    }

    public static void UnEquip(ulong card_uid)
    {
        for (int i = 0; i < equipSlots.Length; i++)
        {
            if (equipSlots[i] == card_uid)
                equipSlots[i] = 0;
        }
        CardInfo card = GetCardByUID(card_uid);
        if (card != null)
            card.SetEquip_index(-1);
    }

    /// <summary>The held card of a material id, or a card of that id with nothing held.</summary>
    public static IItems GetMaterial(int id)
    {
        CardInfo card = GetCardByID(id);
        if (card == null)
            card = new CardInfo(0, id);
        return card;
    }

    /// <summary>An item shows its event mark while its table row names an open event.</summary>
    public static bool CheckCardEvent(int typeId)
    {
        Data data = DataListManager.inst.GetData("Card", typeId);
        return data != null && data.GetInt("Event") == 1;
    }

    public static void SaveTempBaptizeResult(PKS_ZC_EQUIP_BATPIZE_TEMP msg)
    {
        tempBaptizeUid = msg.ItemUid;
        tempBaptizeNatureList = msg.BaptizeNatureLst;
        isNeedToShowTenBaptize = tempBaptizeNatureList != null && tempBaptizeNatureList.Count > 0;
    }

    /// <summary>The shown name of a reward id: a currency, a pet or an item card.</summary>
    public static string GetTargetName(int id)
    {
        Data data = DataListManager.inst.GetData("Currencies", id);
        if (data != null)
            return data.GetString("describe");
        data = DataListManager.inst.GetData("Pet", id);
        if (data != null)
            return data.GetString("PetName");
        data = DataListManager.inst.GetData("Card", id);
        return data == null ? string.Empty : data.GetString("ItemName");
    }

    /// <summary>
    /// The character's look as a preview model takes it (ItemSlot.Type order): hair, hair color,
    /// eyes, both weapons, head parts, mount and root.
    /// </summary>
    public static int[] GetCharacterEquipInfo()
    {
        Share.Actor_Info info = CurrentActorInfo;
        return new int[]
        {
            info.hairId, info.hairColorId, info.eyeId, info.weaponBL, info.weaponBR,
            info.headTopId, info.headMiddleId, info.headBottomId, info.mountId, info.rootId
        };
    }

    #endregion

    #region Currencies

    public static Currencies Currrencise
    {
        get { return CurrentActorInfo == null ? null : CurrentActorInfo.currencies; }
    }

    /// <summary>Runs after any currency changed.</summary>
    public static Action RefreshCurrenciesTask;

    /// <summary>Per panel (instance id) and currency it watches: its (before, after) callback.</summary>
    public static Dictionary<KeyValuePair<int, CurrenciesType>, Action<int, int>> CoinRefreshTask = new Dictionary<KeyValuePair<int, CurrenciesType>, Action<int, int>>();

    public static void RegisterCoinTask(CurrenciesType type, Action<int, int> callback, int instanceId)
    {
        CoinRefreshTask[new KeyValuePair<int, CurrenciesType>(instanceId, type)] = callback;
    }

    /// <summary>Tells the watchers of one currency that it went from before to after.</summary>
    public static void NotifyCoinChanged(CurrenciesType type, int before, int after)
    {
        foreach (var task in new List<KeyValuePair<KeyValuePair<int, CurrenciesType>, Action<int, int>>>(CoinRefreshTask))
        {
            if (task.Key.Value == type && task.Value != null)
                task.Value(before, after);
        }
    }

    /// <summary>The stamina exchange being asked about (the price and amount the server offers).</summary>
    static Ask<PKS_ZC_EXCHANGERESULTLIST> ask;

    public static int exp_min;
    public static int exp_max;

    /// <summary>Experience bounds of the current level: PlayerProperty's EXP is the total needed to leave a level.</summary>
    public static void BindExp()
    {
        if (CurrentActorInfo == null)
            return;
        int level = CurrentActorInfo.level;
        Data prev = DataListManager.inst.GetData("PlayerProperty", level - 1);
        Data cur = DataListManager.inst.GetData("PlayerProperty", level);
        exp_min = prev == null ? 0 : prev.GetInt("EXP");
        exp_max = cur == null ? exp_min : cur.GetInt("EXP");
    }

    public static int Power;

    public static void UpdateBattlePower(PKS_ZC_POWER msg)
    {
        Power = msg.Power;
        if (CurrentActorInfo != null)
            CurrentActorInfo.power = msg.Power;
    }

    public const string PROP_Color = "[705142]";
    public const string PROP1_Color = "[927161]";
    public const string PROPADD_Color = "[5FDF34]";
    public const string PROP_Brown = "[927161]";
    public const string PROP_Green = "[5FDF34]";
    public const string PROP_Orange = "[FC7C3C]";
    public const string PROP_Yellow = "[CFC340]";

    #endregion

    #region Pets and mounts

    public static PKS_ZC_PET_LIST PetList;
    public static List<PetInfoNew> m_pet_list = new List<PetInfoNew>();
    public static List<PetInfoNew> pet_piece_list = new List<PetInfoNew>();
    public static List<PetInfoNew> EquipPetList = new List<PetInfoNew>();
    public static PetInfoNew curPet;
    public static PetInfoNew oldPet;
    static PetInfoNew mGiftPet;
    static PetInfoNew mGiftMount;
    public static bool PetPieceCall;
    public static bool FightSpace;
    public static int LowestPetQualityCost = int.MaxValue;
    public static bool RefinePetGoldEnough;
    public static bool isOpenNewPet;
    public static bool isCostDiamond;
    public static bool firstCrystalTen;
    public static int fruitFreeNum;
    public static int fruitNum;
    public static int crystalNum;
    public static DateTime fruitTime;
    public static DateTime crystalTime;
    public static DateTime giftMountTime;
    public static GiftMountMode GiftMountGot = GiftMountMode.Lock;
    public static GiftMountMode GiftPetGot = GiftMountMode.Lock;

    /// <summary>Mounts (Share.PetInfo) the character holds.</summary>
    public static List<PetInfo> m_petInfo_list = new List<PetInfo>();
    public static IPetInfo curPetInfo;
    public static IPetInfo curMount;
    public static Dictionary<int, IAbiltyBook> AbilityBooks { get { return PetTree.AbilityBooks; } }

    public static void ClearPetList()
    {
        foreach (PetInfo info in m_petInfo_list)
            info.Reset();
        m_petInfo_list.Clear();
    }

    public static void ResetMountList()
    {
        ClearPetList();
        curPetInfo = null;
        curMount = null;
    }

    public static void AddPet(PKS_ZC_MOUNT_PET pet)
    {
        PetInfo info = GetPetById(pet.TypeId);
        if (info == null)
        {
            // The mount screen lists PetTree's mounts: the held one is that same object.
            IPetInfo known;
            info = PetTree.Pets.TryGetValue(pet.TypeId, out known) && known is PetInfo ? (PetInfo)known : new PetInfo(DataListManager.inst.GetData("PetMounts", pet.TypeId));
            m_petInfo_list.Add(info);
        }
        info.Init(pet);
    }

    public static void SortPetInfoList()
    {
        m_petInfo_list.Sort((a, b) => a.Order.CompareTo(b.Order));
    }

    public static PetInfo GetPetById(int typeId)
    {
        foreach (PetInfo info in m_petInfo_list)
        {
            if (info.ID == typeId)
                return info;
        }
        return null;
    }

    public static ulong GetPetUId(int instanceId)
    {
        foreach (PetInfo info in m_petInfo_list)
        {
            if (info.Instance_id == instanceId)
                return info.Pet_uid;
        }
        return 0;
    }

    /// <summary>Records the equip and summon state of the mount with this uid.</summary>
    public static void UpdatePetInfo(ulong petUid, int instanceId, int isEquip, int isExist)
    {
        foreach (PetInfo info in m_petInfo_list)
        {
            if (info.Pet_uid == petUid)
            {
                info.SetState(instanceId, isEquip, isExist);
                if (isEquip == 1 && CurrentActorInfo != null)
                    CurrentActorInfo.mountId = info.ID;
                else if (CurrentActorInfo != null && CurrentActorInfo.mountId == info.ID)
                    CurrentActorInfo.mountId = 0;
            }
        }
    }

    public static PetInfo GetCurEquipPetInfo()
    {
        foreach (PetInfo info in m_petInfo_list)
        {
            if (info.IsEquip == 1)
                return info;
        }
        return null;
    }

    #endregion

    #region Skills

    /// <summary>Skill ids start here; lower ids are currencies and items.</summary>
    public const int EmptySkill = 30000;

    static Share.SkillInfo[] mBaseSkillInfo = new Share.SkillInfo[8];
    static Share.SkillInfo[] mBaseSkillInfoPVP = new Share.SkillInfo[8];
    static Dictionary<int, Share.SkillInfo> mBasicSkills = new Dictionary<int, Share.SkillInfo>();
    static Dictionary<int, Share.SkillInfo> mBasicSkillsPVP = new Dictionary<int, Share.SkillInfo>();
    static Dictionary<int, int> mEmptySkillList = new Dictionary<int, int>();
    static Dictionary<int, int> mEmptySkillListPVP = new Dictionary<int, int>();
    static List<Share.SkillInfo> mPVPSkills = new List<Share.SkillInfo>();
    public static List<ListItem_SkillIcon> mESkillSlots = new List<ListItem_SkillIcon>();
    static LevelUpCB SkillLevelUpCB;
    static int mTargetEquipSlot = -1;
    public static Info CurSkill;
    public static InventoryMode SkillInventoryMode = InventoryMode.Normal;
    static List<int> PanTargetList = new List<int>();
    public static Queue<AtkMsg> LocalAtkQueue = new Queue<AtkMsg>();
    public static SearchInfo Search = new SearchInfo();
    public static Actor lastSelectedActor;

    /// <summary>True when the character can change into a next job now.</summary>
    public static bool CheckJobConditionPassed()
    {
        if (JobChangingManager.CurList.Count == 0)
            JobChangingManager.Init();
        return JobChangingManager.HasEnabledNextJob();
    }

    /// <summary>A basic skill held, looked up by its id; null when the character has none of that id.</summary>
    public static Share.SkillInfo GetSkillInfoByID(int skillID)
    {
        Share.SkillInfo info;
        if (mBasicSkills.TryGetValue(skillID, out info))
            return info;
        return null;
    }

    #endregion
}
