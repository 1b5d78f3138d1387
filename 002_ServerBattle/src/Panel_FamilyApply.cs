/*
 * Runs the panel for browsing, searching and applying to families. Init fills the normal list
 * grid, and pulling the list past its end asks FamilyManager for the next page. A search query
 * goes to FamilyManager, and its answer comes back through OnSearchResult. The panel switches
 * between two content areas (Normal and Search) and two bottom bars (BottomNormal and
 * BottomSearch); Find, Back, Init and a successful search set these switches. Both grids reuse
 * their child items, create new ones only when a list outgrows them, and hide the leftovers. A
 * help overlay is shown by the info button and hidden by the mask.
 */
using UnityEngine;
using static Protocol;
using System.Collections.Generic;

public class Panel_FamilyApply:IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    FamilyManager mManager;

    bool SearchResultMode = false;
    bool BottomSearchMode = false;

    /// <summary>
    /// Two pairs of areas: SwitchBottomMode sets the bottom bars and SwitchSearchMode sets the
    /// content areas, each keeping exactly one of its pair active.
    /// </summary>
    Transform mBottomSearch;
    Transform mBottomNormal;
    Transform mSearch;
    Transform mNormal;

    UIInput mSearchInput;
    UIGrid mSearchGrid;
    UIGrid mNormalGrid;

    /// <summary>
    /// Scroll view of the normal list only; its drag-finish event drives paging.
    /// </summary>
    UIScrollView mScrollView;

    UnityEngine.GameObject detailPanel;

    protected override void OnAwake()
    {
        // Registers this instance with UI so other code can fetch it through UI.GetPanel.
        UI.AddPanel<Panel_FamilyApply>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mManager = FamilyManager.Inst;

        mSearchInput = transform.Find("BottomSearch/Input").GetComponent<UIInput>();
        mSearchGrid = transform.Find("Search/ScrollView/Grid").GetComponent<UIGrid>();
        mNormalGrid = transform.Find("Normal/ScrollView/Grid").GetComponent<UIGrid>();

        mSearch = transform.Find("Search");
        mNormal = transform.Find("Normal");
        mBottomSearch = transform.Find("BottomSearch");
        mBottomNormal = transform.Find("BottomNormal");

        detailPanel = transform.Find("DetailPanel").gameObject;

        mScrollView = transform.Find("Normal/ScrollView").GetComponent<UIScrollView>();

        // The sprite dictionary is keyed by element name, so each lookup throws
        // KeyNotFoundException if the prefab has no sprite with that name.
        UIEventListener.Get(mSprites["Find"].gameObject).onClick = OnFindClick;
        UIEventListener.Get(mSprites["Apply"].gameObject).onClick = OnApplyClick;
        UIEventListener.Get(mSprites["Create"].gameObject).onClick = OnCreateClick;
        UIEventListener.Get(mSprites["Back"].gameObject).onClick = OnBackClick;
        UIEventListener.Get(mSprites["Search"].gameObject).onClick = OnSearchClick;
        UIEventListener.Get(mSprites["I"].gameObject).onClick = OnInfoClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseHelp;

        mScrollView.onDragFinished = OnDragFinish;

        // The help overlay starts hidden until the info button opens it.
        detailPanel.gameObject.SetActive(false);
    }

    void OnInfoClick(UnityEngine.GameObject go)
    {
        detailPanel.SetActive(true);
        mLabels["DetailTitle"].text = TEXT.LABEL(5227);
        mLabels["Detail"].text = TEXT.LABEL(5228);
    }

    void OnCloseHelp(UnityEngine.GameObject go)
    {
        detailPanel.SetActive(false);
    }

    void OnDragFinish()
    {
        // A negative clip offset y while the SpringPanel is still enabled is taken to mean the
        // list was pulled past its end and is springing back; only then is the next page
        // requested.
        Vector2 clipOffset = mScrollView.GetComponent<UIPanel>().clipOffset;
        SpringPanel panel = mScrollView.gameObject.GetComponent<SpringPanel>();
        if (clipOffset.y < 0f
           && panel != null && panel.enabled)
        {
            mManager.RequestNextFamilyPage();
        }
    }

    public void ResetScrollPos()
    {
        // The clip offset of y 22 and the local position of y -22 cancel each other, so the
        // content sits at the top of the view; the two values must change together.
        mScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 22);
        mScrollView.transform.localPosition = new Vector3(0, -22, 0);
    }

    void SwitchSearchMode(bool enable)
    {
        mSearch.gameObject.SetActive(enable);
        mNormal.gameObject.SetActive(!enable);
    }

    void SwitchBottomMode(bool enable)
    {
        mBottomNormal.gameObject.SetActive(enable);
        mBottomSearch.gameObject.SetActive(!enable);
    }

    void OnSearchClick(UnityEngine.GameObject obj)
    {
        string txt = mSearchInput.value;
        // Null or empty input shows a message and sends no search.
        if (string.IsNullOrEmpty(txt))
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilySearch"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        FamilyManager.Inst.SendSearchInfo(txt);
    }

    void OnFindClick(UnityEngine.GameObject obj)
    {
        SwitchBottomMode(false);
    }

    void OnApplyClick(UnityEngine.GameObject obj)
    {
        mManager.RequsetApplyFamily(0);
    }

    void OnCreateClick(UnityEngine.GameObject obj)
    {
        // Init runs before the panel is shown, so its inputs are reset on each open.
        Panel_FamilyCreate panel = UI.GetPanel<Panel_FamilyCreate>();
        panel.Init();
        panel.SetVisible(true);
    }

    void OnBackClick(UnityEngine.GameObject obj)
    {
        // Back restores both the normal bottom bar and the normal list.
        SwitchBottomMode(true);
        SwitchSearchMode(false);
    }

    private void UpdateGrid(List<FamilyInfo> items, UIGrid grid)
    {
        int count = grid.transform.childCount;
        int i = 0;
        for (; i < items.Count; ++i)
        {
            ListItem_FamilyItem item;
            if (i < count)
                item = grid.transform.GetChild(i).GetComponent<ListItem_FamilyItem>();
            else
            {
                item = UI.CreateListItem<ListItem_FamilyItem>(grid.transform, Vector3.zero, null, "UI/ListItem/Family/");
            }
            grid.transform.GetChild(i).gameObject.SetActive(true);
            item.gameObject.SetActive(true);
            item.Init(items[i]);
        }
        for (; i < count; ++i)
            grid.transform.GetChild(i).gameObject.SetActive(false);
    }

    System.Collections.IEnumerator DoGridRepos(UIGrid grid)
    {
        // Waits until the end of the frame so that newly created or activated items are in place
        // before Reposition lays out the grid.
        yield return new WaitForEndOfFrame();
        grid.Reposition();
    }

    public void OnSearchResult(bool targetIsEmermy, List<FamilyInfo> infos)
    {
        // With no results the message is shown. The search grid is emptied (all children hidden)
        // only if the search area is already showing; the area is not switched.
        if (infos.Count == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyNoFound"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            if (mSearch.gameObject.activeSelf)
                UpdateGrid(infos, mSearchGrid);
        }
        else if (targetIsEmermy)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyIsEmermy"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            if (mSearch.gameObject.activeSelf)
                UpdateGrid(infos, mSearchGrid);
        }
        else
        {
            // Only a non-empty, non-enemy result switches into the search area and repositions its
            // grid.
            SwitchSearchMode(true);
            UpdateGrid(infos, mSearchGrid);
            StartCoroutine(DoGridRepos(mSearchGrid));
        }
    }

    public void RefreshGrid()
    {
        // Only re-lays out the existing normal items; the item data is not rebuilt.
        StartCoroutine(DoGridRepos(mNormalGrid));
    }

    public void Init(List<FamilyInfo> list)
    {
        // Init resets both switches to normal before filling; repositioning is left to
        // RefreshGrid.
        SwitchBottomMode(true);
        SwitchSearchMode(false);
        UpdateGrid(list, mNormalGrid);
    }
}
