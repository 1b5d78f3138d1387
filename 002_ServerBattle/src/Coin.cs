using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The character's currency amounts as the server sends them (PKS_ZC_Currencies, one PKS_ZC_Coin
/// per currency), and the names and icons of the currencies from the Currencies table.
/// </summary>
public static class Coin
{
    /// <summary>
    /// Stores every amount of the message; with notify, the watchers of each changed currency and
    /// PLAYER.RefreshCurrenciesTask are told.
    /// </summary>
    public static void SetCoinInfo(PKS_ZC_Currencies pks, bool notify = true)
    {
        Share.Currencies currencies = PLAYER.Currrencise;
        if (pks == null || currencies == null)
            return;
        List<KeyValuePair<CurrenciesType, int[]>> changed = new List<KeyValuePair<CurrenciesType, int[]>>();
        foreach (PKS_ZC_Coin coin in pks.list)
        {
            CurrenciesType type = (CurrenciesType)coin.type;
            int before = currencies[type];
            currencies[type] = coin.value;
            if (before != coin.value)
                changed.Add(new KeyValuePair<CurrenciesType, int[]>(type, new int[] { before, coin.value }));
        }
        if (!notify)
            return;
        foreach (KeyValuePair<CurrenciesType, int[]> item in changed)
        {
            PLAYER.NotifyCoinChanged(item.Key, item.Value[0], item.Value[1]);
        }
        if (PLAYER.RefreshCurrenciesTask != null)
            PLAYER.RefreshCurrenciesTask();
    }

    static Data Query(int id)
    {
        return DataListManager.inst.GetData("Currencies", id);
    }

    /// <summary>The table name of a currency (used as a label key).</summary>
    public static string QueryCoinName(int id)
    {
        Data data = Query(id);
        return data == null ? string.Empty : data.Name;
    }

    /// <summary>The shown name of a currency.</summary>
    public static string QueryCoinNameCN(int id)
    {
        Data data = Query(id);
        return data == null ? string.Empty : data.GetString("describe");
    }

    public static string QueryCoinIcon(int id)
    {
        Data data = Query(id);
        return data == null ? string.Empty : data.GetString("icon");
    }

    public static string QueryCoinAtlas(int id)
    {
        Data data = Query(id);
        return data == null ? string.Empty : data.GetString("atlas");
    }
}
