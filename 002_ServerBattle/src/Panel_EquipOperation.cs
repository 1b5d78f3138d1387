using System;
using System.Collections.Generic;
using UnityEngine;
using Share;

/// <summary>
/// Equipment workshop: the equipped items on the left (ListItem_ItemDetail, one per worn slot) and
/// four tabs on the right for the selected item: refine (ListItem_EquipRefine), raise star
/// (ListItem_EquipRaiseStar), inlay (its sockets as ListItem_EquipJewel, the jewels that fit as
/// ListItem_JewelDetail) and baptize
/// (ListItem_EquipBaptize on mBaptize). SpecifyTab, set before Init, picks the tab to open on;
/// a tab opens once its function is unlocked.
/// </summary>
public class Panel_EquipOperation : IPanel
{
    public enum Mode
    {
        Refine = 1,
        RaiseStar = 2,
        Inlay = 3,
        Baptize = 4
    }

    /// <summary>Runs whenever the equipment changed here, so the main menu can update its marks.</summary>
    public static event Action OnCheckEvent;
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    public int SpecifyTab = (int)Mode.Refine;
    /// <summary>The socket (counted over all sockets of the item) the jewel list was opened for, or -1.</summary>
    public int JewelScrollIndex = -1;
    public GameObject mBaptize;

    Dictionary<string, UISprite> mSprites;
    UIGrid mEquipGrid;
    GameObject mRefine;
    GameObject mRaiseStar;
    GameObject mInlay;
    Mode mMode = Mode.Refine;
    CardInfo mCurCard;
    List<ListItem_ItemDetail> mEquipItems = new List<ListItem_ItemDetail>();

    /// <summary>The worn items the workshop works on (gear slots 0 to 8).</summary>
    List<CardInfo> EquippedCards()
    {
        List<CardInfo> cards = new List<CardInfo>();
        for (int i = 0; i < 9; i++)
        {
            CardInfo card = PLAYER.GetEquippedCard(i);
            if (card != null)
                cards.Add(card);
        }
        return cards;
    }

    public void Init()
    {
        mMode = Enum.IsDefined(typeof(Mode), SpecifyTab) ? (Mode)SpecifyTab : Mode.Refine;
        List<CardInfo> cards = EquippedCards();
        if (mCurCard == null || !cards.Exists(c => c.uid == mCurCard.uid))
            mCurCard = cards.Count > 0 ? cards[0] : null;
        // A row picked in the list calls Init again: the rows are rebuilt only when the worn
        // items changed, so picking one does not make new rows that pick again.
        if (mEquipItems.Count != cards.Count)
            UpdateEquip();
        else
        {
            RefreshList();
            ShowTab();
        }
    }

    /// <summary>Opened from the equipment screen: shows the tab asked for on the selected item.</summary>
    public void EnterFromEquipUI()
    {
        mMode = Enum.IsDefined(typeof(Mode), SpecifyTab) ? (Mode)SpecifyTab : mMode;
        ShowTab();
    }

    /// <summary>Opened from an item's detail: that item is selected on the refine tab.</summary>
    public void EnterFromEquipDetail(ulong uid)
    {
        SpecifyTab = (int)Mode.Refine;
        Init();
        FocusOn(PLAYER.GetCardByUID(uid), 0);
    }

    /// <summary>Opened from a jewel: the item is selected on the inlay tab.</summary>
    public void OpenInlay(ulong uid)
    {
        SpecifyTab = (int)Mode.Inlay;
        Init();
        FocusOn(PLAYER.GetCardByUID(uid), 0);
    }

    /// <summary>Selects an item (and, for the inlay tab, the socket index to show).</summary>
    public void FocusOn(CardInfo card, int socketIndex)
    {
        if (card == null)
            return;
        mCurCard = card;
        JewelScrollIndex = mMode == Mode.Inlay ? socketIndex : -1;
        RefreshList();
        ShowTab();
    }

    public void OnEquipChanged(CardInfo card)
    {
        FocusOn(card, 0);
    }

    /// <summary>Greys the tabs whose function is still locked; with showTip a locked current tab says so.</summary>
    public void CheckTabUnlockEvent(bool showTip)
    {
        for (int i = (int)Mode.Refine; i <= (int)Mode.Baptize; i++)
        {
            bool open = IsTabOpen((Mode)i);
            mSprites["Tab" + i].color = open ? Color.white : Color.gray;
            if (showTip && !open && (Mode)i == mMode)
                UI.FloatingBox(string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), Util.Verification.GetLimitLevel(LimitOf((Mode)i))));
        }
    }

    static int LimitOf(Mode mode)
    {
        switch (mode)
        {
            case Mode.RaiseStar: return (int)Util.Conditions.Promotion;
            case Mode.Inlay: return (int)Util.Conditions.Jewel;
            case Mode.Baptize: return (int)Util.Conditions.Baptize;
            default: return (int)Util.Conditions.Refine;
        }
    }

    static bool IsTabOpen(Mode mode)
    {
        return Util.Verification.Verify(LimitOf(mode), PLAYER.CurrentActor);
    }

    /// <summary>Rebuilds the list of worn items and the current tab after the equipment changed.</summary>
    public void UpdateEquip()
    {
        foreach (ListItem_ItemDetail item in mEquipItems)
        {
            Destroy(item.gameObject);
        }
        mEquipItems.Clear();
        foreach (CardInfo card in EquippedCards())
        {
            ListItem_ItemDetail item = UI.CreateListItem<ListItem_ItemDetail>(mEquipGrid.transform, Vector3.zero);
            mEquipItems.Add(item);
        }
        RefreshList();
        ShowTab();
        if (OnCheckEvent != null)
            OnCheckEvent();
    }

    void RefreshList()
    {
        List<CardInfo> cards = EquippedCards();
        for (int i = 0; i < mEquipItems.Count && i < cards.Count; i++)
        {
            CardInfo card = cards[i];
            switch (mMode)
            {
                case Mode.RaiseStar: mEquipItems[i].InitForEquipRaiseStar(card, card.RaiseStarPass); break;
                case Mode.Inlay: mEquipItems[i].InitForInlay(card, card.CanEquipJewel); break;
                case Mode.Baptize: mEquipItems[i].InitForEquipBaptize(card); break;
                default: mEquipItems[i].InitForEquipRefine(card, card.RefinePass); break;
            }
            mEquipItems[i].OnSetHighLight(mCurCard != null && card.uid == mCurCard.uid);
        }
        mEquipGrid.Reposition();
    }

    void ShowTab()
    {
        mRefine.SetActive(mMode == Mode.Refine);
        mRaiseStar.SetActive(mMode == Mode.RaiseStar);
        mInlay.SetActive(mMode == Mode.Inlay);
        mBaptize.SetActive(mMode == Mode.Baptize);
        for (int i = (int)Mode.Refine; i <= (int)Mode.Baptize; i++)
        {
            mSprites["Tab" + i].spriteName = i == (int)mMode ? "tab_select" : "tab_unselect";
        }
        if (mCurCard == null)
            return;

        switch (mMode)
        {
            case Mode.Refine:
                mRefine.GetComponent<ListItem_EquipRefine>().Init(mCurCard, true);
                break;
            case Mode.RaiseStar:
                mRaiseStar.GetComponent<ListItem_EquipRaiseStar>().Init(mCurCard, true);
                break;
            case Mode.Inlay:
                ShowSockets();
                break;
            case Mode.Baptize:
                UpdateBaptizeValues();
                break;
        }
    }

    /// <summary>One ListItem_EquipJewel per socket: the ordinary ones, then the VIP ones.</summary>
    void ShowSockets()
    {
        ListItem_EquipJewel[] sockets = mInlay.GetComponentsInChildren<ListItem_EquipJewel>(true);
        int total = 0;
        for (int i = 0; i < sockets.Length; i++)
        {
            bool normal = i < mCurCard.jewelList.Count;
            bool vip = !normal && i - mCurCard.jewelList.Count < mCurCard.jewelVIPList.Count;
            sockets[i].gameObject.SetActive(normal || vip);
            if (normal)
                sockets[i].Init(mCurCard, mCurCard.jewelList[i], i, false, total++);
            else if (vip)
                sockets[i].Init(mCurCard, mCurCard.jewelVIPList[i - mCurCard.jewelList.Count], i - mCurCard.jewelList.Count, true, total++);
        }
        // The jewels that fit the item, a row each: a tap inlays it in the first empty socket.
        Transform jewels = mInlay.transform.Find("JewelList/Grid");
        while (jewels.childCount > 0)
            DestroyImmediate(jewels.GetChild(0).gameObject);
        List<ulong> listed = new List<ulong>();
        foreach (CardInfo jewel in PLAYER.GetSuitbleJewelList(mCurCard))
        {
            if (listed.Contains(jewel.uid))
                continue;
            listed.Add(jewel.uid);
            UI.CreateListItem<ListItem_JewelDetail>(jewels, Vector3.zero).Init(mCurCard, jewel);
        }
        jewels.GetComponent<UIGrid>().Reposition();
    }

    public void UpdateBaptizeValues()
    {
        if (mCurCard != null)
            mBaptize.GetComponent<ListItem_EquipBaptize>().Init(mCurCard, true);
    }

    /// <summary>Plays the refine effect on the refined item and shows its new values.</summary>
    public void PlayRefineEff(ulong uid)
    {
        List<CardInfo> cards = EquippedCards();
        for (int i = 0; i < mEquipItems.Count && i < cards.Count; i++)
        {
            if (cards[i].uid == uid)
                mEquipItems[i].PlayRefineEff();
        }
        RefreshList();
        ShowTab();
    }

    /// <summary>The selected item cannot be refined: moves on to a worn item that can, if any.</summary>
    public void GetEnoughEquip_Refine()
    {
        CardInfo next = EquippedCards().Find(c => c.RefinePass);
        if (next != null && (mCurCard == null || next.uid != mCurCard.uid))
        {
            mCurCard = next;
            RefreshList();
            mRefine.GetComponent<ListItem_EquipRefine>().Init(mCurCard, false);
        }
    }

    /// <summary>The selected item cannot gain a star: moves on to a worn item that can, if any.</summary>
    public void GetEnoughEquip_RaiseStar()
    {
        CardInfo next = EquippedCards().Find(c => c.RaiseStarPass);
        if (next != null && (mCurCard == null || next.uid != mCurCard.uid))
        {
            mCurCard = next;
            RefreshList();
            mRaiseStar.GetComponent<ListItem_EquipRaiseStar>().Init(mCurCard, false);
        }
    }

    void OnTabClick(GameObject go)
    {
        // The tab's name ends in its mode's number ("Sprite_Tab4").
        Mode mode = (Mode)int.Parse(go.name.Substring(go.name.LastIndexOf("Tab") + 3));
        if (!IsTabOpen(mode))
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), Util.Verification.GetLimitLevel(LimitOf(mode))));
            return;
        }
        mMode = mode;
        SpecifyTab = (int)mode;
        JewelScrollIndex = -1;
        RefreshList();
        ShowTab();
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipOperation>(this);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mEquipGrid = transform.Find("EquipList/Grid").GetComponent<UIGrid>();
        mRefine = transform.Find("Refine").gameObject;
        mRaiseStar = transform.Find("RaiseStar").gameObject;
        mInlay = transform.Find("Inlay").gameObject;
        mBaptize = transform.Find("Baptize").gameObject;
        for (int i = (int)Mode.Refine; i <= (int)Mode.Baptize; i++)
        {
            UIEventListener.Get(mSprites["Tab" + i].gameObject).onClick = OnTabClick;
        }
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
