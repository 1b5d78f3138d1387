/*
 * Builds one go-to row for each GotoList entry of the StrongerManager entry named by Key, and
 * refreshes all rows on each enable. Key is read in Awake, so it has to be set before then, for
 * example in the Inspector. Rows are keyed by name, so a duplicate name makes Dictionary.Add
 * throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrongerItemGoTo : MonoBehaviour {

    public StrongerInfo Info;

    UIScrollView mScroll;
    UIGrid mGrid;
    Dictionary<string, ListItem_StrongerGoTo> mList = new Dictionary<string, ListItem_StrongerGoTo>();

    public string Key = string.Empty;

    void Awake()
    {
        mScroll = transform.Find("Scroll View").GetComponent<UIScrollView>();
        mGrid =  mScroll.transform.FindChild("Grid").GetComponent<UIGrid>();

        Info = StrongerManager.Inst.Dic[Key];

        foreach (var goTo in Info.GotoList)
        {
            ListItem_StrongerGoTo item = UI.CreateListItem<ListItem_StrongerGoTo>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Stronger/");
            item.Init(goTo);
            mList.Add(goTo.Name, item);
        }

        // Four or fewer rows fit without scrolling; more than four turn scrolling on.
        if (Info.GotoList.Count <= 4)
        {
            mScroll.enabled = false;
        }
        else
        {
            mScroll.enabled = true;
        }
    }

    void OnEnable()
    {
        foreach (var item in mList.Values)
        {
            item.Refresh();
        }
    }
}
