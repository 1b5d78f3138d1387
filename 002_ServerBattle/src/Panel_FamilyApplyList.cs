/*
 * Shows the pending applications to the player's family. Init fills the grid from a list of
 * ApplyInfo, writes the count label and shows the accept-all and clear-all buttons only for
 * members whose JobType is Top or Second. Pulling the list past its end requests the next page
 * from FamilyManager. RemoveApplyInfo and RemoveAll hide rows rather than destroy them. Every
 * change to the grid schedules RepositionGrid 0.1 seconds later through Invoke, which finds the
 * method by its name string, so renaming RepositionGrid silently stops the re-layout.
 */
using UnityEngine;
using static Protocol;
using System.Collections.Generic;

public class Panel_FamilyApplyList:IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    FamilyManager mManager;
    UIGrid mGrid;
    UIScrollView mScrollView;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyApplyList>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mManager = FamilyManager.Inst;
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        mScrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        UIEventListener.Get(mSprites["AcceptAll"].gameObject).onClick = OnAcceptAllClick;
        UIEventListener.Get(mSprites["ClearAll"].gameObject).onClick = OnClearAllClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;

        mScrollView.onDragFinished = OnDragFinish;
    }

    protected override void OnOpen()
    {
        // Each time the panel opens, the scroll view is reset to its starting position.
        mScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        mScrollView.transform.localPosition = new Vector3(0, 22 , 0);
    }

    void OnDragFinish()
    {
        Vector2 clipOffset = mScrollView.GetComponent<UIPanel>().clipOffset;
        SpringPanel panel = mScrollView.gameObject.GetComponent<SpringPanel>();
        // Uses the same pulled-past-the-end test as the family list: a negative clip offset y
        // while the spring is still active.
        if (clipOffset.y < 0f
           && panel != null && panel.enabled)
        {
            mManager.SendRequsetNextApplyList();
        }
    }

    public void Init(List<ApplyInfo> list)
    {
        UpdateGrid(list, mGrid);
        // The count shown is the length of the list passed to this call.
        mLabels["ApplyNum"].text = string.Format(TEXT.LABEL("FamilyApplyValue"), list.Count);
        FamilyMemberInfo info = FamilyManager.Inst.CurMemInfo;
        // Only members whose job is Top or Second see the bulk actions.
        if (info.JobType == FamilyMemberInfo.Type.Top ||
            info.JobType == FamilyMemberInfo.Type.Second)
        {
            mSprites["AcceptAll"].gameObject.SetActive(true);
            mSprites["ClearAll"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["AcceptAll"].gameObject.SetActive(false);
            mSprites["ClearAll"].gameObject.SetActive(false);
        }
    }

    public void RemoveApplyInfo(List<int> uids)
    {
        // Rows are matched by Uid against the given list; matched rows are hidden and stay in the
        // grid, where the next UpdateGrid can reuse them.
        for (int i = 0; i < mGrid.transform.childCount; ++i)
        {
            ListItem_FamilyApply item = mGrid.transform.GetChild(i).GetComponent<ListItem_FamilyApply >();
            ApplyInfo info = item.Info;
            if (uids.Contains(info.Uid))
                item.gameObject.SetActive(false);
        }
        // Called by name after a short delay so the hidden rows are left out when the grid is laid
        // out again.
        Invoke("RepositionGrid", 0.1f);
    }

    public void RemoveAll()
    {
        for (int i = 0; i < mGrid.transform.childCount; ++i)
        {
            ListItem_FamilyApply item = mGrid.transform.GetChild(i).GetComponent<ListItem_FamilyApply>();
            item.gameObject.SetActive(false);
        }
        Invoke("RepositionGrid", 0.1f);
    }

    void OnCloseClick(UnityEngine.GameObject obj)
    {
        SetVisible(false);
    }

    void OnAcceptAllClick(UnityEngine.GameObject obj)
    {
        mManager.SendAcceptAll();
    }

    void OnClearAllClick(UnityEngine.GameObject obj)
    {
        mManager.SendClearAll();
    }
    private void UpdateGrid(List<ApplyInfo> items, UIGrid grid)
    {
        // Follows the same reuse-or-create pattern as the family list, and passes the current
        // member info along with each ApplyInfo to the row.
        int count = grid.transform.childCount;
        int i = 0;
        for (; i < items.Count; ++i)
        {
            ListItem_FamilyApply item;
            if (i < count)
                item = grid.transform.GetChild(i).GetComponent<ListItem_FamilyApply>();
            else
            {
                item = UI.CreateListItem<ListItem_FamilyApply>(grid.transform, Vector3.zero, null, "UI/ListItem/Family/");
            }            
            grid.transform.GetChild(i).gameObject.SetActive(false);
            item.gameObject.SetActive(true);
            item.Init(items[i],mManager.CurMemInfo);
        }
        for (; i < count; ++i)
            grid.transform.GetChild(i).gameObject.SetActive(false);
        // The re-layout is delayed and called by name, like the removal paths.
        Invoke("RepositionGrid", 0.1f);
    }

    void RepositionGrid()
    {
        mGrid.Reposition();
    }
}
