using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// A material a recipe needs: the item (held or not), how many are needed, and the item's own
/// combine recipe when the player wants to make the missing ones.
/// </summary>
public class NeedMaterial : INeedMaterial
{
    private IItems material;

    public NeedMaterial(int needCount, IItems material)
    {
        NeedCount = needCount;
        this.material = material;
    }

    public IItems Material { get { return material; } }

    public int NeedCount { get; set; }

    public int CurrentCount { get { return material == null ? 0 : material.CurrentCount; } }

    public bool IsHave { get { return CurrentCount >= NeedCount; } }

    public void Combine(Callback_Request<PKS_ZC_ITEM_COMBIN> callback = null)
    {
        material.Combine(callback);
    }

    public void ResCombine(PKS_ZC_ITEM_COMBIN pks)
    {
        material.ResCombine(pks);
    }

    public List<INeedMaterial> NeedList
    {
        get
        {
            Share.CardInfo card = material as Share.CardInfo;
            return card == null ? new List<INeedMaterial>() : card.NeedList;
        }
    }

    public bool CanCombine
    {
        get
        {
            Share.CardInfo card = material as Share.CardInfo;
            return card != null && card.CanCombine;
        }
    }
}
