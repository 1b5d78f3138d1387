using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// One of a camp's four totems. A totem is charged up to four slots of CampManager.EXPMaxCnt
/// charges each; every full slot adds its stats. Its row of the CampTotemCharged table (by totem
/// index) gives, for each slot i, the stats "Nature{i}" ("natureId:value|...") and the materials
/// of one charge: "Id{i}1".."Id{i}4", "Num" of each.
/// </summary>
public class CampTotem
{
    private const int SlotCnt = 4;

    private Data mData;
    private int mCampId;
    private int mIndex;
    private int mEnergyCnt;
    private Callback_Request<PKS_ZC_TOTEM_CHARGED> mChargeCallback;

    public List<int> expCnt = new List<int>();
    public Dictionary<string, int> PropDic = new Dictionary<string, int>();
    public Dictionary<string, int> PropAddiDic = new Dictionary<string, int>();
    public List<Share.CardInfo> NeedMaterial = new List<Share.CardInfo>();

    public CampTotem(int campId, int index, int energyCnt)
    {
        mCampId = campId;
        mIndex = index;
        mEnergyCnt = energyCnt;
        mData = DataListManager.inst.GetData("CampTotemCharged", index);
        Update();
    }

    public int ID { get { return mData.ID; } }

    public int Index { get { return mIndex; } }

    public string Name { get { return mData.Name; } }

    public string IconName { get { return mData.GetString("IconName"); } }

    /// <summary>Charges done so far.</summary>
    public int EnergyCnt { get { return mEnergyCnt; } }

    public int MaxEnergyCnt { get { return SlotCnt * CampManager.EXPMaxCnt; } }

    public int RestEnergyCnt { get { return MaxEnergyCnt - mEnergyCnt; } }

    public bool EnergyOver { get { return mEnergyCnt >= MaxEnergyCnt; } }

    /// <summary>Rebuilds the slot fill, the stat bonuses and the material of the next charge.</summary>
    public void Update()
    {
        expCnt.Clear();
        int rest = mEnergyCnt;
        while (rest > 0 && expCnt.Count < SlotCnt)
        {
            int fill = rest < CampManager.EXPMaxCnt ? rest : CampManager.EXPMaxCnt;
            expCnt.Add(fill);
            rest -= fill;
        }

        int fullSlots = mEnergyCnt / CampManager.EXPMaxCnt;
        PropDic.Clear();
        for (int slot = 1; slot <= fullSlots && slot <= SlotCnt; slot++)
            AddNatures(PropDic, slot);
        PropAddiDic.Clear();
        NeedMaterial.Clear();
        if (EnergyOver)
            return;
        int curSlot = fullSlots + 1;
        AddNatures(PropAddiDic, curSlot);
        for (int j = 1; j <= 4; j++)
        {
            int itemId = mData.GetInt("Id" + curSlot + j);
            if (itemId == 0)
                continue;
            Share.CardInfo material = new Share.CardInfo(DataListManager.inst.GetData("Card", itemId));
            material.CombineNeedCnt = mData.GetInt("Num");
            NeedMaterial.Add(material);
        }
    }

    private void AddNatures(Dictionary<string, int> dic, int slot)
    {
        string natures = mData.GetString("Nature" + slot);
        if (string.IsNullOrEmpty(natures))
            return;
        foreach (string nature in natures.Split('|'))
        {
            string[] pair = nature.Split(':');
            string name = DataListManager.inst.QureyPropCNNameById(int.Parse(pair[0]));
            int value;
            dic.TryGetValue(name, out value);
            dic[name] = value + int.Parse(pair[1]);
        }
    }

    public void Charge(Callback_Request<PKS_ZC_TOTEM_CHARGED> callback)
    {
        mChargeCallback = callback;
        NET.GAME_REQ.Request_CampTotemCharged(ID);
    }

    /// <summary>The server's answer to Charge: Num is the totem's charge count now.</summary>
    public void OnCharged(PKS_ZC_TOTEM_CHARGED msg)
    {
        mEnergyCnt = msg.Num;
        Update();
        if (mChargeCallback != null)
        {
            var callback = mChargeCallback;
            mChargeCallback = null;
            callback(msg);
        }
    }
}
