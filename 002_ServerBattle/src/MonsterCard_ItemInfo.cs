/*
 * Wraps one row of the MonsterCard table together with the server's data for the player's copy.
 * Every stat, buff and link is read from the row's columns on each access, with nothing cached.
 * Whether the extra stat and buffs are enabled depends on MonsterCardControl's handBookDic and
 * equipedList. Equip and Unequip store a callback and send a request; MonsterCardControl later
 * passes the reply to EquipResult or UnequipResult, which hand it to the stored callback once.
 */
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// A monster card, from its MonsterCard row, with what the server reports of the player's copy
/// (uid, experience, the slot it is worn in or -1). The stats and buffs are given while worn; the
/// extra stat and buffs need the card's combination (CombinationID) worn as a whole.
/// </summary>
public class MonsterCard_ItemInfo : IMonsterCard_ItemInfo
{
    Data mData;
    int uid;
    /// <summary>
    /// -1 means not worn. IsWorn treats any value of 0 or more as worn, while MonsterCardControl
    /// places a card in equipedList only when the index is inside the array.
    /// </summary>
    int slotIndex = -1;
    /// <summary>
    /// One pending callback per direction: a second Equip before the reply replaces the first
    /// callback, which is then never called.
    /// </summary>
    NET.Callback_Request<PKS_ZC_MONSTERCARD_EQUIP> equipCallback;
    NET.Callback_Request<PKS_ZC_MONSTERCARD_UNEQUIP> unequipCallback;

    public MonsterCard_ItemInfo(int cardId)
    {
        // When the lookup gives null, mData stays null and every getter below falls back to 0 or
        // an empty string through Get and GetInt.
        mData = DataListManager.inst.GetData("MonsterCard", cardId);
    }

    public MonsterCard_ItemInfo(PKS_ZC_MONSTERCARD_ITEM item) : this(item.CardId)
    {
        Update(item);
    }

    public void Update(PKS_ZC_MONSTERCARD_ITEM item)
    {
        uid = item.Uid;
        Exp = item.Exp;
        slotIndex = item.SlotIndex;
    }

    public Data MData { get { return mData; } }
    public int Uid { get { return uid; } }
    public int ID { get { return mData == null ? 0 : mData.ID; } }
    public string Name { get { return Get("Name"); } }
    public int Race { get { return GetInt("Race"); } }
    public string AtlasName { get { return Get("AtlasName"); } }
    public string IconName { get { return Get("IconName"); } }
    public string Tag { get { return Get("Tag"); } }
    public int CombinationID { get { return GetInt("CombinationID"); } }
    public string Description { get { return Get("Description"); } }
    public int MyQuality { get { return GetInt("Quality"); } }
    public int Star { get { return GetInt("Star"); } }
    public int MaxStar { get { return GetInt("MaxStar"); } }
    public int NextStageID { get { return GetInt("NextStageID"); } }
    public int Exp { get; set; }
    /// <summary>Experience that takes the card to its next stage.</summary>
    public int GrowExp { get { return GetInt("GrowExp"); } }
    /// <summary>Experience the card gives when it is fed to another.</summary>
    public int ExchangeExp { get { return GetInt("ExchangeExp"); } }
    /// <summary>
    /// True once stored experience reaches the grow cost and a next stage exists. For example, Exp
    /// 120 with GrowExp 100 and NextStageID 5 gives true, while NextStageID 0 gives false at any
    /// Exp.
    /// </summary>
    public bool CanUpgrade { get { return NextStageID > 0 && Exp >= GrowExp; } }
    public bool NeedUpgrade { get { return CanUpgrade; } }
    public int SlotIndex { get { return slotIndex; } set { slotIndex = value; } }
    public int BookPosition { get { return GetInt("BookPosition"); } }
    public bool JustEquip { get; set; }
    public string CombinDescription { get { return Get("CombinDescription"); } }
    /// <summary>The dungeons that drop the card: "DropPosition" lists dungeon ids "id|id".</summary>
    public List<IAccess> DropPosition
    {
        get
        {
            List<IAccess> list = new List<IAccess>();
            // RemoveEmptyEntries drops the empty pieces that an empty column or a trailing '|'
            // would give, so "3|7|" yields only the pieces "3" and "7". Ids with no dungeon info
            // are skipped.
            foreach (string id in Get("DropPosition").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                DungeonInfo info = PLAYER.GetDungeonInfo(ZALVEROUtil.ToInt(id));
                if (info != null)
                    list.Add(info);
            }
            return list;
        }
    }

    bool IsWorn { get { return slotIndex >= 0; } }

    bool CombinationWorn
    {
        get
        {
            // A card with no combination (0 or below) never enables its extra stat or buffs.
            if (CombinationID <= 0)
                return false;
            int worn = 0;
            int needed = 0;
            // needed counts every table card that shares this CombinationID, and worn counts those
            // whose ID sits in some slot, each counted once because of the break. With three cards
            // in the set and two worn, 2 != 3 gives false. The needed > 0 check stops an empty
            // hand book from giving true through 0 == 0.
            foreach (IMonsterCard_ItemInfo card in MonsterCardControl.handBookDic.Values)
            {
                if (card.CombinationID != CombinationID)
                    continue;
                needed++;
                foreach (IMonsterCard_ItemInfo equipped in MonsterCardControl.equipedList)
                {
                    if (equipped != null && equipped.ID == card.ID)
                    {
                        worn++;
                        break;
                    }
                }
            }
            return needed > 0 && worn == needed;
        }
    }

    /// <summary>"Property" lists "natureId:value|..."; the stats count while the card is worn.</summary>
    public IMonsterProperty[] Property
    {
        get
        {
            List<IMonsterProperty> list = new List<IMonsterProperty>();
            foreach (KeyValuePair<int, int> pair in Pairs("Property"))
            {
                list.Add(new MonsterProperty(pair.Key, pair.Value, IsWorn));
            }
            return list.ToArray();
        }
    }

    public IMonsterProperty PropertyEx
    {
        get
        {
            // Only the first parsed pair of PropertyEx is returned; a column with no valid pair
            // gives null.
            foreach (KeyValuePair<int, int> pair in Pairs("PropertyEx"))
            {
                return new MonsterProperty(pair.Key, pair.Value, CombinationWorn);
            }
            return null;
        }
    }

    public IMonsterBuff[] Buff { get { return Buffs("Buff", IsWorn); } }
    public IMonsterBuff[] BuffEx { get { return Buffs("BuffEx", CombinationWorn); } }

    IMonsterBuff[] Buffs(string column, bool enable)
    {
        List<IMonsterBuff> list = new List<IMonsterBuff>();
        foreach (KeyValuePair<int, int> pair in Pairs(column))
        {
            list.Add(new MonsterBuff(pair.Key, pair.Value, enable));
        }
        return list.ToArray();
    }

    IEnumerable<KeyValuePair<int, int>> Pairs(string column)
    {
        string str = Get(column);
        if (string.IsNullOrEmpty(str))
            yield break;
        // Pieces that do not split into exactly two parts on ':' are skipped, so "1:50|bad|2:30"
        // yields the pairs from "1:50" and "2:30" only.
        foreach (string item in str.Split('|'))
        {
            string[] pair = item.Split(':');
            if (pair.Length == 2)
                yield return new KeyValuePair<int, int>(ZALVEROUtil.ToInt(pair[0]), ZALVEROUtil.ToInt(pair[1]));
        }
    }

    string Get(string column) { return mData == null ? string.Empty : mData.GetString(column); }
    int GetInt(string column) { return mData == null ? 0 : mData.GetInt(column); }

    /// <summary>Wears the card in the first free slot; the answer comes to EquipResult.</summary>
    public void Equip(NET.Callback_Request<PKS_ZC_MONSTERCARD_EQUIP> callback = null)
    {
        equipCallback = callback;
        // The slot is chosen on the client from equipedList before sending. When every slot is
        // taken, the player sees a message and no request goes out.
        int slot = MonsterCardControl.FreeSlot();
        if (slot < 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("MonsterCardSlotFull"));
            return;
        }
        NET.GAME_REQ.Request_MonsterEquipAll(new List<int> { uid }, new List<int> { slot });
    }

    public void EquipResult(PKS_ZC_MONSTERCARD_EQUIP msg)
    {
        JustEquip = true;
        if (equipCallback != null)
        {
            // The callback is cleared before it is called, so the reply is delivered once, and a
            // callback that starts another Equip can store its own new callback.
            NET.Callback_Request<PKS_ZC_MONSTERCARD_EQUIP> callback = equipCallback;
            equipCallback = null;
            callback(msg);
        }
    }

    public void Unequip(NET.Callback_Request<PKS_ZC_MONSTERCARD_UNEQUIP> callback = null)
    {
        // There is no client-side check here. The server reply, routed through
        // MonsterCardControl.OnUnequip, moves the card back among the held cards before it reaches
        // UnequipResult.
        unequipCallback = callback;
        NET.GAME_REQ.Request_MonsterUnequip(uid);
    }

    public void UnequipResult(PKS_ZC_MONSTERCARD_UNEQUIP msg)
    {
        if (unequipCallback != null)
        {
            NET.Callback_Request<PKS_ZC_MONSTERCARD_UNEQUIP> callback = unequipCallback;
            unequipCallback = null;
            callback(msg);
        }
    }
}
