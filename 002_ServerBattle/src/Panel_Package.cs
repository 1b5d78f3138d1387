using System;
using System.Collections.Generic;
using UnityEngine;
using Share;

/// <summary>
/// The costume and equipment bag beside the character sheet: a tab per card main type
/// (mTabs, toggles "Tab1"...), and the cards of the package of the open tab (mNowTab) as
/// ListItem_Items. OnClose runs when the bag's close button closes it.
/// </summary>
public class Panel_Package : IPanel
{
    public Transform mTabs;
    public int mNowTab = 1;
    public new Action OnClose;

    UIGrid mGrid;
    List<ListItem_Items> mItems = new List<ListItem_Items>();

    /// <summary>Shows the cards of one main type (tab 1 = costumes, MAINTYPE_CARD values).</summary>
    public void Init(int tab)
    {
        mNowTab = tab;
        foreach (ListItem_Items item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();
        PLAYER.InitPackage();
        List<CardInfo> cards;
        if (PLAYER.cardDic.TryGetValue(tab, out cards))
        {
            foreach (CardInfo card in cards)
            {
                ListItem_Items item = UI.CreateListItem<ListItem_Items>(mGrid.transform, Vector3.zero);
                item.Init(card);
                mItems.Add(item);
            }
        }
        mGrid.Reposition();
    }

    void OnTabClick(GameObject go)
    {
        Init(int.Parse(go.name.Substring(3)));
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
        if (OnClose != null)
            OnClose();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Package>(this);
        mTabs = transform.Find("Tabs");
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        for (int i = 0; i < mTabs.childCount; i++)
        {
            UIEventListener.Get(mTabs.GetChild(i).gameObject).onClick = OnTabClick;
        }
        Dictionary<string, UISprite> sprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(sprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
