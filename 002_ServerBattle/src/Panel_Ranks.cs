using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ranking panel: a tree of categories on the left (built from RankManager's "Rank" table) and,
/// on the right, one ListItem_RankItem per grid name. Clicking a category or entry shows the
/// matching rank item and calls its Select, which sends the request; the server answer comes
/// back through Refresh.
/// </summary>
public class Panel_Ranks : IPanel
{
    /// <summary>
    /// Which boards the panel offers: the honor battle boards, or the family and camp boards.
    /// </summary>
    public enum Mode
    {
        Honor,
        Family,
    }

    /// <summary>
    /// Category name used by the honor battle boards in the Rank table.
    /// </summary>
    private const string HonorTop = "HonorBattle";

    private Mode mMode = Mode.Family;
    private UIGrid mTreeGrid;
    private UIScrollView mTreeScroll;
    private Dictionary<string, ListItem_RankTop> mTops = new Dictionary<string, ListItem_RankTop>();
    private Dictionary<string, ListItem_RankItem> mItems = new Dictionary<string, ListItem_RankItem>();
    private ListItem_RankItem mCurrent;
    private string mCurrentTop;

    /// <summary>
    /// Called when a drag of the current board's list ends at its bottom, to load more rows.
    /// Each rank item sets it when selected.
    /// </summary>
    public System.Action OnDragFinishEvent;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Ranks>(this);

        Transform tree = transform.Find("Left/ScrollView/Grid");
        if (tree != null)
        {
            mTreeGrid = tree.GetComponent<UIGrid>();
            mTreeScroll = tree.parent.GetComponent<UIScrollView>();
        }

        foreach (ListItem_RankItem item in transform.GetComponentsInChildren<ListItem_RankItem>(true))
        {
            if (!mItems.ContainsKey(item.gameObject.name))
                mItems.Add(item.gameObject.name, item);
            item.gameObject.SetActive(false);
            // Each board's list reports the end of a drag to this panel.
            UIScrollView sv = item.GetComponentInChildren<UIScrollView>(true);
            if (sv != null)
                sv.onDragFinished += OnDragFinished;
        }

        Transform close = transform.Find("Close");
        if (close != null)
            UIEventListener.Get(close.gameObject).onClick = OnCloseClick;
    }

    /// <summary>
    /// Chooses the boards to offer. Call before SetVisible(true).
    /// </summary>
    public void SetMode(Mode mode)
    {
        mMode = mode;
        BuildTree();
    }

    protected override void OnOpen()
    {
        if (mTops.Count == 0)
            BuildTree();
        foreach (ListItem_RankItem item in mItems.Values)
            item.Init();
    }

    protected override void OnClose()
    {
        DeselectAll();
        OnDragFinishEvent = null;
    }

    private bool IsShown(RankTop top)
    {
        return mMode == Mode.Honor ? top.Name == HonorTop : top.Name != HonorTop;
    }

    private void BuildTree()
    {
        DeselectAll();
        if (mTreeGrid == null)
            return;

        while (mTreeGrid.transform.childCount > 0)
            Object.DestroyImmediate(mTreeGrid.transform.GetChild(0).gameObject);
        mTops.Clear();

        List<RankTop> tops = new List<RankTop>();
        foreach (RankTop top in RankManager.Inst.RankDic.Values)
        {
            if (IsShown(top))
                tops.Add(top);
        }
        tops.Sort((a, b) => a.Index.CompareTo(b.Index));

        foreach (RankTop top in tops)
        {
            ListItem_RankTop item = UI.CreateListItem<ListItem_RankTop>(mTreeGrid.transform, Vector3.zero, null, "UI/ListItem/Rank/");
            item.Init(top, OnTreeClick);
            mTops.Add(top.Name, item);
        }
        mTreeGrid.Reposition();
        if (mTreeScroll != null)
            mTreeScroll.ResetPosition();
    }

    /// <summary>
    /// Tree click: parent category, child entry (empty for a category row) and the grid name of
    /// the board to show.
    /// </summary>
    private void OnTreeClick(string parent, string child, string gridName)
    {
        if (mCurrentTop != parent)
        {
            foreach (KeyValuePair<string, ListItem_RankTop> kv in mTops)
            {
                if (kv.Key != parent)
                    kv.Value.Deselect();
            }
            mCurrentTop = parent;
        }
        if (mTreeGrid != null)
            mTreeGrid.Reposition();

        // A category that has entries only expands; its boards open from the entries.
        if (string.IsNullOrEmpty(child) && mTops.ContainsKey(parent) && mTops[parent].Info.Children.Count > 0)
            return;

        ShowBoard(parent, child, gridName);
    }

    private void ShowBoard(string parent, string child, string gridName)
    {
        ListItem_RankItem item;
        if (string.IsNullOrEmpty(gridName) || !mItems.TryGetValue(gridName, out item))
            return;

        if (mCurrent != null)
        {
            mCurrent.Deselect();
            mCurrent.gameObject.SetActive(false);
        }
        OnDragFinishEvent = null;
        mCurrent = item;
        mCurrent.gameObject.SetActive(true);
        mCurrent.Select(parent, child);
    }

    /// <summary>
    /// Opens a board from outside: expands the category, lights the entry and shows the board.
    /// </summary>
    public void SetSelect(string parent, string child, string gridName)
    {
        ListItem_RankTop top;
        if (!mTops.TryGetValue(parent, out top))
            return;
        foreach (KeyValuePair<string, ListItem_RankTop> kv in mTops)
        {
            if (kv.Key != parent)
                kv.Value.Deselect();
        }
        mCurrentTop = parent;
        top.Select(child);
        if (mTreeGrid != null)
            mTreeGrid.Reposition();

        RankNode node;
        if (!string.IsNullOrEmpty(child) && top.Info.Children.TryGetValue(child, out node) && !string.IsNullOrEmpty(node.GridName))
            gridName = node.GridName;
        else if (string.IsNullOrEmpty(gridName))
            gridName = top.Info.GridName;
        ShowBoard(parent, child, gridName);
    }

    /// <summary>
    /// The server answered for the board on show.
    /// </summary>
    public void Refresh()
    {
        UI.ReleaseWait();
        if (mCurrent != null)
            mCurrent.Refresh();
    }

    private void OnDragFinished()
    {
        if (OnDragFinishEvent == null || mCurrent == null)
            return;
        UIScrollView sv = mCurrent.GetComponentInChildren<UIScrollView>();
        if (sv == null)
            return;
        // As in the family lists: a drag past the end of the list (negative clip offset) asks for
        // the next rows; the managers stop by themselves once every row is loaded.
        if (sv.panel != null && sv.panel.clipOffset.y < 0f)
            OnDragFinishEvent();
    }

    private void DeselectAll()
    {
        if (mCurrent != null)
        {
            mCurrent.Deselect();
            mCurrent.gameObject.SetActive(false);
            mCurrent = null;
        }
        foreach (ListItem_RankTop top in mTops.Values)
            top.Deselect();
        mCurrentTop = null;
    }

    private void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
