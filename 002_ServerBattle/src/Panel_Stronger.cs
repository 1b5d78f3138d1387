using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "stronger" guide: a tab per page of StrongerManager (ListItem_StrongerItem, in page Index
/// order) on the left, and the page's own view on the right: the child named after the page
/// ("equip", "skill", "pet", or a StrongerItemGoTo with that Key). SetIndex switches the page.
/// </summary>
public class Panel_Stronger : IPanel
{
    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;
    List<ListItem_StrongerItem> mTabs = new List<ListItem_StrongerItem>();
    Dictionary<string, GameObject> mPages = new Dictionary<string, GameObject>();
    int mIndex;

    public void SetIndex(int index)
    {
        mIndex = index;
        foreach (ListItem_StrongerItem tab in mTabs)
        {
            bool selected = tab.Index == index;
            tab.SetSelect(selected);
            GameObject page;
            if (mPages.TryGetValue(tab.Info.Name, out page))
                page.SetActive(selected);
        }
    }

    protected override void OnOpen()
    {
        SetIndex(mIndex);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Stronger>(this);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.Find("Tabs/Grid").GetComponent<UIGrid>();

        List<StrongerInfo> pages = new List<StrongerInfo>(StrongerManager.Inst.Dic.Values);
        pages.Sort((a, b) => a.Index.CompareTo(b.Index));
        // The first page shows on opening.
        if (pages.Count > 0)
            mIndex = pages[0].Index;
        foreach (StrongerInfo info in pages)
        {
            Transform page = transform.Find("Pages/" + info.Name);
            if (page != null)
                mPages[info.Name] = page.gameObject;
            ListItem_StrongerItem tab = UI.CreateListItem<ListItem_StrongerItem>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Stronger/");
            tab.Init(info, SetIndex);
            mTabs.Add(tab);
        }
        mGrid.Reposition();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
