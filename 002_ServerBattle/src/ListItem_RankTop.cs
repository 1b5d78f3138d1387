/*
 * Builds an expandable top-level rank list entry that owns one child item for each child node of
 * its RankTop. Awake caches the widgets, and Init creates the children hidden under the grid.
 * Clicking the background either expands the children or, when there are none, lights the
 * highlight. Every click, on the top row or on a child, goes out through the stored callback as
 * (top name, child name or empty, grid name). Deselect and Select let the owner collapse the entry
 * or open it at a given child.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_RankTop : MonoBehaviour {

    #region Components

    private UILabel mName;
    private UISprite mLight;
    private UISprite mBG;
    private UIGrid mGrid;

    #endregion

    #region Attributes

    private RankTop mInfo;

    public RankTop Info
    {
        get { return mInfo; }
    }

    /// <summary>
    /// Keyed by each child item's Info.Name, so OnChildClick and Select can match children by name.
    /// Dictionary.Add throws on a duplicate name, so Init must run only once per item.
    /// </summary>
    private Dictionary<string, ListItem_RankChild> mChild = new Dictionary<string,ListItem_RankChild>();

    private System.Action<string, string, string> mOnClickEvent;

    #endregion

    #region Methods

    private void Awake()
    {
        InitWidgets();
    }

    private void InitWidgets() 
    {
        mName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        mLight = transform.FindChild("Sprite_Highlight").GetComponent<UISprite>();
        mBG = transform.FindChild("Sprite_Item").GetComponent<UISprite>();
        mGrid = transform.FindChild("Grid").GetComponent<UIGrid>();

        UIEventListener.Get(mBG.gameObject).onClick = OnTopClick;

        mLight.alpha = 0;
    }

    /// <summary>
    /// Child items are only shown here, never hidden; collapsing them is left to Deselect.
    /// </summary>
    private void OnTopClick(GameObject obj)
    {
        if (mChild.Count > 0)
        {
            foreach (ListItem_RankChild i in mChild.Values)
            {
                i.gameObject.SetActive(true);
            }

            mGrid.Reposition();
        }
        else
        {
            mLight.alpha = 1;
        }

        if (null != mOnClickEvent)
            mOnClickEvent(mInfo.Name, string.Empty, mInfo.GridName);
    }

    public void Deselect()
    {
        mLight.alpha = 0;

        if (mChild.Count > 0)
        {
            foreach (ListItem_RankChild i in mChild.Values)
            {
                i.Deselect();
                i.gameObject.SetActive(false);
            }

            mGrid.Reposition();
        }
    }

    public void Init(RankTop info, System.Action<string, string, string> clickEvent)
    {
        mInfo = info;
        mName.text = mInfo.CNName;
        mOnClickEvent = clickEvent;

        // Children start inactive and only appear after a click or a Select call. mGrid must
        // already be cached, so Init has to follow Awake.
        foreach (RankNode i in mInfo.Children.Values)
        {
            ListItem_RankChild c = UI.CreateListItem<ListItem_RankChild>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Rank/");
            c.Init(i, OnChildClick);
            mChild.Add(c.Info.Name, c);
            c.gameObject.SetActive(false);
        }

        mGrid.Reposition();
    }

    /// <summary>
    /// Deselects every sibling except the clicked child, which keeps its own selection state. It
    /// then repositions the grid and passes the child's name and target grid upward.
    /// </summary>
    private void OnChildClick(string childName, string targetGrid)
    {
        foreach (ListItem_RankChild i in mChild.Values)
        {
            if (i.Info.Name != childName)
            {
                i.Deselect();
            }
        }

        mGrid.Reposition();

        if (null != mOnClickEvent)
            mOnClickEvent(mInfo.Name, childName, targetGrid);
    }

    public void Select(string childName)
    {
        if (mChild.Count > 0)
        {
            foreach (ListItem_RankChild i in mChild.Values)
            {
                i.gameObject.SetActive(true);

                if (i.Info.Name == childName)
                {
                    i.Select();
                }
                else
                {
                    i.Deselect();
                }
            }

            mGrid.Reposition();
        }
        else
        {
            mLight.alpha = 1;
        }
    }

    #endregion
}
