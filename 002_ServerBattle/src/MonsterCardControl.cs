using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The player's monster cards: every card of the MonsterCard table for the hand book, the cards
/// held but not worn (monsterCardDic, by uid) and the cards worn in the EnabledCount slots
/// (equipedList), kept in step with the server's card messages.
/// </summary>
public static class MonsterCardControl
{
    /// <summary>Card slots the character can wear.</summary>
    public const int EnabledCount = 6;

    public static IMonsterCard_ItemInfo[] equipedList = new IMonsterCard_ItemInfo[EnabledCount];
    public static Dictionary<int, IMonsterCard_ItemInfo> monsterCardDic = new Dictionary<int, IMonsterCard_ItemInfo>();
    public static Dictionary<int, IMonsterCard_ItemInfo> handBookDic = new Dictionary<int, IMonsterCard_ItemInfo>();

    static void InitHandBook()
    {
        handBookDic.Clear();
        DataList list = DataListManager.inst.GetDataList("MonsterCard");
        if (list == null)
            return;
        foreach (KeyValuePair<uint, Data> row in list)
        {
            handBookDic[row.Value.ID] = new MonsterCard_ItemInfo(row.Value.ID);
        }
    }

    public static void Init(PKS_ZC_MONSTERCARD_INFO msg)
    {
        InitHandBook();
        monsterCardDic.Clear();
        for (int i = 0; i < equipedList.Length; i++)
        {
            equipedList[i] = null;
        }
        foreach (PKS_ZC_MONSTERCARD_ITEM item in msg.Cards)
        {
            Place(new MonsterCard_ItemInfo(item));
        }
    }

    /// <summary>Puts a card in its slot when worn, otherwise among the held cards.</summary>
    static void Place(MonsterCard_ItemInfo card)
    {
        Remove(card.Uid);
        if (card.SlotIndex >= 0 && card.SlotIndex < equipedList.Length)
            equipedList[card.SlotIndex] = card;
        else
            monsterCardDic[card.Uid] = card;
    }

    static void Remove(int uid)
    {
        monsterCardDic.Remove(uid);
        for (int i = 0; i < equipedList.Length; i++)
        {
            if (equipedList[i] != null && equipedList[i].Uid == uid)
                equipedList[i] = null;
        }
    }

    static IMonsterCard_ItemInfo FindByUid(int uid)
    {
        IMonsterCard_ItemInfo card;
        if (monsterCardDic.TryGetValue(uid, out card))
            return card;
        foreach (IMonsterCard_ItemInfo equipped in equipedList)
        {
            if (equipped != null && equipped.Uid == uid)
                return equipped;
        }
        return null;
    }

    public static int FreeSlot()
    {
        for (int i = 0; i < equipedList.Length; i++)
        {
            if (equipedList[i] == null)
                return i;
        }
        return -1;
    }

    public static void UpdateMonsterCard(PKS_ZC_MONSTERCARD_UPDATE msg)
    {
        foreach (PKS_ZC_MONSTERCARD_ITEM item in msg.Cards)
        {
            MonsterCard_ItemInfo card = FindByUid(item.Uid) as MonsterCard_ItemInfo;
            if (card == null)
                card = new MonsterCard_ItemInfo(item);
            else
                card.Update(item);
            Place(card);
        }
        foreach (int uid in msg.RemoveUids)
        {
            Remove(uid);
        }
    }

    public static void OnEquip(PKS_ZC_MONSTERCARD_EQUIP msg)
    {
        IMonsterCard_ItemInfo card = FindByUid(msg.CardUid);
        if (card == null)
            return;
        monsterCardDic.Remove(card.Uid);
        card.SlotIndex = msg.SlotIndex;
        if (msg.SlotIndex >= 0 && msg.SlotIndex < equipedList.Length)
            equipedList[msg.SlotIndex] = card;
        card.EquipResult(msg);
    }

    public static void OnUnequip(PKS_ZC_MONSTERCARD_UNEQUIP msg)
    {
        IMonsterCard_ItemInfo card = FindByUid(msg.CardUid);
        if (card == null)
            return;
        Remove(card.Uid);
        card.SlotIndex = -1;
        monsterCardDic[card.Uid] = card;
        card.UnequipResult(msg);
    }

    /// <summary>A card was fed experience (and may have changed stage).</summary>
    public static void OnReInforce(PKS_ZC_MONSTERCARD_REINFORCE msg)
    {
        MonsterCard_ItemInfo card = new MonsterCard_ItemInfo(msg.Card);
        Place(card);
    }

    /// <summary>The held or worn card of a table id, or null.</summary>
    public static IMonsterCard_ItemInfo GetCard(int cardId)
    {
        foreach (IMonsterCard_ItemInfo card in monsterCardDic.Values)
        {
            if (card.ID == cardId)
                return card;
        }
        foreach (IMonsterCard_ItemInfo card in equipedList)
        {
            if (card != null && card.ID == cardId)
                return card;
        }
        return null;
    }

    /// <summary>How many cards of a table id the player has.</summary>
    public static int GetTotalCnt(int cardId)
    {
        int count = 0;
        foreach (IMonsterCard_ItemInfo card in monsterCardDic.Values)
        {
            if (card.ID == cardId)
                count++;
        }
        foreach (IMonsterCard_ItemInfo card in equipedList)
        {
            if (card != null && card.ID == cardId)
                count++;
        }
        return count;
    }

    /// <summary>The last stage the card reaches when exp is added to its experience.</summary>
    public static MonsterCard_ItemInfo GetHighestNextStageCard(IMonsterCard_ItemInfo card, int exp)
    {
        MonsterCard_ItemInfo stage = new MonsterCard_ItemInfo(card.ID);
        int total = card.Exp + exp;
        while (stage.NextStageID > 0 && total >= stage.GrowExp)
        {
            total -= stage.GrowExp;
            stage = new MonsterCard_ItemInfo(stage.NextStageID);
        }
        return stage;
    }
}
