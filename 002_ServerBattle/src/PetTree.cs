using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// The mount and pet growth tree: every mount of the PetMounts table (Pets, by id), the ability
/// books by tree position (AbilityBook table), the tree's nodes, the wisdom the books are paid with (CoinCount), and
/// the resources the tree gives once a day.
/// </summary>
public static class PetTree
{
    public static Dictionary<int, IPetInfo> Pets = new Dictionary<int, IPetInfo>();
    public static Dictionary<int, IAbiltyBook> AbilityBooks = new Dictionary<int, IAbiltyBook>();
    public static Dictionary<int, IPetNode> AllNodes = new Dictionary<int, IPetNode>();

    public const string Help = "PetTreeHelp";
    public const string HelpTitle = "PetTreeHelpTitle";

    /// <summary>Runs when the wisdom amount changed.</summary>
    public static event Action RefershCoin;
    /// <summary>Runs when the tree changed and its view must be drawn again.</summary>
    public static event Action refresh;

    /// <summary>True once today's resources were taken.</summary>
    public static bool IsGetEveryday;

    static Callback_Request<PKS_ZC_PetResourcesList> getCallback;

    public static int CoinCount
    {
        get { return PLAYER.Currrencise == null ? 0 : PLAYER.Currrencise[CurrenciesType.WisdomValue]; }
    }

    public static bool IsCanUseBookshelf
    {
        get { return AbilityBooks.Count > 0; }
    }

    public static void Init()
    {
        Pets.Clear();
        DataList mounts = DataListManager.inst.GetDataList("PetMounts");
        if (mounts != null)
        {
            foreach (KeyValuePair<uint, Data> row in mounts)
            {
                Share.PetInfo held = PLAYER.GetPetById(row.Value.ID);
                Pets[row.Value.ID] = held != null ? held : new Share.PetInfo(row.Value);
            }
        }
        AbilityBooks.Clear();
        DataList books = DataListManager.inst.GetDataList("AbilityBook");
        if (books != null)
        {
            foreach (KeyValuePair<uint, Data> row in books)
            {
                AbilityBooks[row.Value.ID] = new AbiltyBook(row.Value);
            }
        }
        PLAYER.RegisterCoinTask(CurrenciesType.WisdomValue, OnWisdomChanged, typeof(PetTree).GetHashCode());
    }

    static void OnWisdomChanged(int before, int after)
    {
        if (RefershCoin != null)
            RefershCoin();
    }

    /// <summary>Asks for today's resources; the callback gets what was given.</summary>
    public static void GetSomethingEveryDay(Callback_Request<PKS_ZC_PetResourcesList> callback)
    {
        getCallback = callback;
        NET.GAME_REQ.PetGetResource();
    }

    public static void ResGetSomethingEveryDay(PKS_ZC_PetResourcesList pks)
    {
        IsGetEveryday = true;
        if (getCallback != null)
        {
            Callback_Request<PKS_ZC_PetResourcesList> callback = getCallback;
            getCallback = null;
            callback(pks);
        }
        if (refresh != null)
            refresh();
    }
}
