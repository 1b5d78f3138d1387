using System.Collections.Generic;
using DataProperty;

/// <summary>
/// Direct recharge offers: three packs (DirectRecharge rows) bought for money once each
/// (stateList above 0: bought). The player may ask not to be shown the offer again.
/// </summary>
public class GiftPack11 : GiftPackBase
{
    public int neverShowAgain;

    public GiftPack11(Data data, List<int> pays)
        : base(data, "DirectRecharge")
    {
        Update(pays);
        neverShowAgain = UnityEngine.PlayerPrefs.GetInt("DRNotShow" + PLAYER.current_character_uid.ToString(), 0);
    }

    public void Update(List<int> pays)
    {
        for (int i = 0; i < stateList.Count && i < pays.Count; i++)
            stateList[i] = pays[i];
    }

    public bool IsAllPaid()
    {
        return !stateList.Contains(StateNone);
    }

    /// <summary>Buys the pack through the platform SDK (the server reports the payment).</summary>
    public void Pay(int index, int money, string productId)
    {
        Data pack = giftList.Find(each => each.GetInt("Index") == index);
        VIPManager.Inst.PayForProduct(productId, pack == null ? productId : pack.Name, money, PLAYER.PayServerID.ToString(),
            PLAYER.Currrencise[CurrenciesType.Diamond], string.Empty, 0, 0, 1, "Diamond", 10);
    }
}
