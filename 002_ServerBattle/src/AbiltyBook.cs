using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// An ability book of the pet tree at a tree position (its AbilityBook row, SlotData): up to three
/// rolled attributes (A1 always open, A2 and A3 opened for diamonds), recast with some of them
/// locked, the book item that opens it, and the stars of its perfect attributes. The server's
/// answers come through PLAYER.AbilityBooks[position].ResXxx and are passed to the waiting callback.
/// </summary>
public class AbiltyBook : IAbiltyBook
{
    Data slotData;
    int position;
    bool isOpen;

    Callback_Request<PKS_ZC_RecastResult> recastCallback;
    Callback_Request<PKS_ZC_AbilityOpenSlot2> open2Callback;
    Callback_Request<PKS_ZC_AbilityOpenSlot3> open3Callback;
    Callback_Request<PKS_ZC_AbilityOpenSlot2And3> open23Callback;
    Callback_Request<PKS_ZC_AbilityBook> openCallback;

    public AbiltyBook(Data slotData)
    {
        this.slotData = slotData;
        position = slotData.ID;
        A1 = new AbiltyAttribute(0, 0, 0, 0, true);
        A2 = new AbiltyAttribute(0, 0, 0, 0, false);
        A3 = new AbiltyAttribute(0, 0, 0, 0, false);
    }

    /// <summary>The nature (NatureORM id) an ability type raises, from the AbilityType table.</summary>
    public static int AbilityType2Index(int type)
    {
        Data data = DataListManager.inst.GetData("AbilityType", type);
        return data == null ? type : data.GetInt("NatureID");
    }

    public AbiltyAttribute A1 { get; set; }
    public AbiltyAttribute A2 { get; set; }
    public AbiltyAttribute A3 { get; set; }

    public int ID { get { return BookID; } }
    public int Position { get { return position; } }
    public int SubType { get { return slotData.GetInt("SubType"); } }
    public IPetNode PetNode { get; set; }
    public int VirtueRequire { get { return slotData.GetInt("VirtueRequire"); } }
    public Data SlotData { get { return slotData; } }
    public int Quality { get { return slotData.GetInt("Quality"); } }
    public int PropOpenFee1 { get { return slotData.GetInt("PropOpenFee1"); } }
    public int PropOpenFee2 { get { return slotData.GetInt("PropOpenFee2"); } }
    public int CostLock0 { get { return slotData.GetInt("CostLock0"); } }
    public int CostLock1 { get { return slotData.GetInt("CostLock1"); } }
    public int CostLock2 { get { return slotData.GetInt("CostLock2"); } }
    public int CostLock0X10 { get { return slotData.GetInt("CostLock0X10"); } }
    public int CostLock1X10 { get { return slotData.GetInt("CostLock1X10"); } }
    public int CostLock2X10 { get { return slotData.GetInt("CostLock2X10"); } }
    public int BookID { get { return slotData.GetInt("BookID"); } }
    public int DiamondOffset { get { return slotData.GetInt("DiamondOffset"); } }
    public int Help { get { return slotData.GetInt("Help"); } }

    /// <summary>The book item that opens this position, with one needed.</summary>
    public INeedMaterial Book { get { return new NeedMaterial(1, PLAYER.GetMaterial(BookID)); } }
    public bool IsHavaBook { get { return isOpen; } }
    public bool CanOpen { get { return !isOpen && Book.IsHave; } }

    public List<IStar> Stars
    {
        get
        {
            List<IStar> stars = new List<IStar>();
            AbiltyAttribute[] attributes = { A1, A2, A3 };
            for (int i = 0; i < attributes.Length; i++)
            {
                stars.Add(new AbiltyStar { Position = i, IsSolid = attributes[i].CanCast && attributes[i].IsPerfect });
            }
            return stars;
        }
    }

    /// <summary>The book's state from the server: open, and its three rolled attributes.</summary>
    public void Init(PKS_ZC_AbilityBook item)
    {
        isOpen = true;
        RecastResult(item);
    }

    /// <summary>Takes the attributes of a message (an opened book or a chosen recast).</summary>
    public void RecastResult(PKS_ZC_AbilityBook item)
    {
        A1 = ToAttribute(item.A1, 1, true);
        A2 = ToAttribute(item.A2, 2, A2.CanCast);
        A3 = ToAttribute(item.A3, 3, A3.CanCast);
    }

    /// <summary>The roll range of an attribute slot is the row's "MinN"/"MaxN" columns.</summary>
    AbiltyAttribute ToAttribute(PKS_ZC_AbiltyAttribute attr, int slot, bool canCast)
    {
        return new AbiltyAttribute(attr.type.AbilityType, attr.count, slotData.GetInt("Min" + slot), slotData.GetInt("Max" + slot), canCast);
    }

    public void Recast(bool isLockA1, bool isLockA2, bool isLockA3, int times, Callback_Request<PKS_ZC_RecastResult> callback = null)
    {
        recastCallback = callback;
        NET.GAME_REQ.Request_AbilityBookRecast(position, isLockA1, isLockA2, isLockA3, times);
    }

    public void ChooseAbilityRecast(int recastnum, Callback_Request<PKS_ZC_RecastResult> callback = null)
    {
        recastCallback = callback;
        NET.GAME_REQ.Request_ChooseAbilityRecast(position, recastnum);
    }

    public void ResRecast(PKS_ZC_RecastResult pks)
    {
        Callback_Request<PKS_ZC_RecastResult> callback = recastCallback;
        recastCallback = null;
        if (callback != null)
            callback(pks);
    }

    public void OpenAbilityAttribute2(Callback_Request<PKS_ZC_AbilityOpenSlot2> callback = null)
    {
        open2Callback = callback;
        NET.GAME_REQ.Request_AbilityOpenSlot2(position);
    }

    public void ResOpenAbilityAttribute2(PKS_ZC_AbilityOpenSlot2 pks)
    {
        A2.CanCast = true;
        Callback_Request<PKS_ZC_AbilityOpenSlot2> callback = open2Callback;
        open2Callback = null;
        if (callback != null)
            callback(pks);
    }

    public void OpenAbilityAttribute3(Callback_Request<PKS_ZC_AbilityOpenSlot3> callback = null)
    {
        open3Callback = callback;
        NET.GAME_REQ.Request_AbilityOpenSlot3(position);
    }

    public void ResOpenAbilityAttribute3(PKS_ZC_AbilityOpenSlot3 pks)
    {
        A3.CanCast = true;
        Callback_Request<PKS_ZC_AbilityOpenSlot3> callback = open3Callback;
        open3Callback = null;
        if (callback != null)
            callback(pks);
    }

    public void OpenAbilityAttribute2And3(Callback_Request<PKS_ZC_AbilityOpenSlot2And3> callback = null)
    {
        open23Callback = callback;
        NET.GAME_REQ.Request_AbilityOpenSlot2And3(position);
    }

    public void ResOpenAbilityAttribute2And3(PKS_ZC_AbilityOpenSlot2And3 pks)
    {
        A2.CanCast = true;
        A3.CanCast = true;
        Callback_Request<PKS_ZC_AbilityOpenSlot2And3> callback = open23Callback;
        open23Callback = null;
        if (callback != null)
            callback(pks);
    }

    /// <summary>Uses the book item on this position; the answer is the opened book.</summary>
    public void Open(Callback_Request<PKS_ZC_AbilityBook> callback = null)
    {
        openCallback = callback;
        NET.GAME_REQ.Request_AbilityBookOpen(position);
    }

    public void ResOpen(PKS_ZC_AbilityBook pks)
    {
        Init(pks);
        Callback_Request<PKS_ZC_AbilityBook> callback = openCallback;
        openCallback = null;
        if (callback != null)
            callback(pks);
    }
}
