/*
 * Server selection panel with a grid of server groups and a table listing the servers of the
 * selected group. InitUI sorts and builds the group rows, picks a starting group and shows the
 * recommended server's name. GroupChanged highlights the chosen row and fills the server table
 * through InitItems. Both lists reuse existing child rows by index, create rows only when there
 * are more entries than children, and deactivate surplus rows, so the panel can be refilled
 * repeatedly.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Panel_ServerList : IPanel
{
    // Fields
    private Transform mClose;
    /// <summary>
    /// mServerGroup scrolls the group grid; mServerItem scrolls the server table under Detail.
    /// </summary>
    private UIScrollView mServerGroup;
    private UIScrollView mServerItem;
    private UIGrid mGroupGrid;
    private UITable mItemTable;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    // Methods
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ServerList>(this);
        this.mLabels = UI.GetUIElement<UILabel>(base.transform);
        this.mSprites = UI.GetUIElement<UISprite>(base.transform);
        this.mServerGroup = base.transform.Find("ScrollView").GetComponent<UIScrollView>();
        this.mServerItem = base.transform.Find("Detail/ScrollView").GetComponent<UIScrollView>();
        this.mGroupGrid = this.mServerGroup.transform.FindChild("Grid").GetComponent<UIGrid>();
        this.mItemTable = this.mServerItem.transform.FindChild("Grid").GetComponent<UITable>();
        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnCloseClick);
    }

    protected override void OnOpen()
    {
    }

    private void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    public void InitItems(ServerGroup group)
    {
        // num is the count of existing rows and num2 the index of the next entry; rows beyond the
        // entry count are kept but deactivated.
        int num = this.mItemTable.transform.childCount;
        int num2 = 0;

        foreach (ServerItem item in group.Items.Values)
        {
            ListItem_ServerItem item2 = null;
            if (num2 < num)
            {
                item2 = this.mItemTable.transform.GetChild(num2).GetComponent<ListItem_ServerItem>();
            }
            else
            {
                item2 = UI.CreateListItem<ListItem_ServerItem>(this.mItemTable.transform);
            }
            item2.Init(item);
            
			// A hidden server still uses a row index, but its row is switched off, so it takes no
			// space after Reposition.
			if (!item.Hide)
            	item2.gameObject.SetActive(true);
			else
				item2.gameObject.SetActive(false);
            // Re-evaluated for each entry before num2 grows, so the final value depends on the
            // last index. Scrolling ends up enabled with 12 or more entries, hidden ones included,
            // and disabled with 11 or fewer.
            if (num2 > 10)
            {
                mServerItem.enabled = true;
            }
            else
            {
                mServerItem.enabled = false;
            }
			num2++;
        }
        while (num2 < num)
        {
			this.mItemTable.transform.GetChild(num2).gameObject.SetActive(false);
			num2++;
        }
        this.mItemTable.Reposition();
    }

    public void InitUI()
    {
        this.InitGroup();
        ServerGroup group;
        // With recent servers, the first group that has servers is chosen, otherwise the
        // recommended server's group. Either can be null, in which case no group is selected.
        if (ServerManager.Instance.RecentList.Count > 0)
        {
            group = this.GetFirGroup();
        }
        else
        {
            group = this.GetRecommandGroup();
        }
        if (group != null)
        {
            GroupChanged(group.Name);
        }
        // Shown regardless of which group was selected above.
        ServerItem recommand = ServerManager.Instance.GetRecommand();
        if (recommand != null)
        {
            SetRecommand(recommand.Name, true);
        }
    }

    private ServerGroup GetRecommandGroup()
    {
        ServerItem item = ServerManager.Instance.GetRecommand();
        if (item == null)
        {
            return null;
        }
        return item.Group;
    }

    /// <summary>
    /// Returns the first group with at least one server, in the dictionary's enumeration order, or
    /// null when there are no groups or all are empty.
    /// </summary>
    private ServerGroup GetFirGroup()
    {
        if (ServerManager.Instance.Groups.Count > 0)
        {
            ServerGroup group = null;
            foreach (ServerGroup group2 in ServerManager.Instance.Groups.Values)
            {
                if (group2.Items.Count == 0)
                {
                    continue;
                }
                group = group2;
                break;
            }
            return group;
        }
        return null;
    }

    private void SortGruopById(Dictionary<string, ServerGroup> dic)
    {
        // Copies the pairs, sorts them by group ID descending (the comparer returns 1 when the
        // first ID is smaller), then clears and refills the same dictionary, so IDs 3, 7, 5 go
        // back in as 7, 5, 3. Keys become each group's Name, and two groups sharing a Name would
        // make Add throw.
        var sortList = new List<KeyValuePair<string, ServerGroup>>(dic);
        sortList.Sort(delegate(KeyValuePair<string, ServerGroup> s1, KeyValuePair<string, ServerGroup> s2)
        {
            if (s1.Value.ID < s2.Value.ID)
                return 1;
            else if (s1.Value.ID == s2.Value.ID)
                return 0;
            else
                return -1;
        });

        dic.Clear();
        for (int i = 0; i < sortList.Count; ++i)
        {
            var group = sortList[i].Value;
            dic.Add(group.Name, group);
        }
    }

    public void InitGroup()
    {
        // Sorts the shared ServerManager.Instance.Groups dictionary in place, then reuses or
        // creates one row per group and points each row's OnGroupChange at GroupChanged.
        int num = 0;
        int num2 = this.mGroupGrid.transform.childCount;
        SortGruopById(ServerManager.Instance.Groups);
        foreach (ServerGroup group in ServerManager.Instance.Groups.Values)
        {
            ListItem_ServerGroup group2;
            Transform transform = null;
            if (num < num2)
            {
                transform = this.mGroupGrid.transform.GetChild(num);
                group2 = transform.GetComponent<ListItem_ServerGroup>();
            }
            else
            {
                group2 = UI.CreateListItem<ListItem_ServerGroup>(this.mGroupGrid.transform);
            }
            group2.gameObject.SetActive(true);
            group2.Init(group);
            // Reassigned on reused rows too, so every active row calls back into this panel.
            group2.OnGroupChange = new ListItem_ServerGroup.GroupChange(this.GroupChanged);
            num++;
        }
        while (num < num2)
        {
            this.mGroupGrid.transform.GetChild(num).gameObject.SetActive(false);
            num++;
        }
        this.mGroupGrid.Reposition();
    }

    public void SetRecommand(string str, bool enable = true)
    {
        this.mLabels["Rec"].gameObject.SetActive(enable);
        this.mLabels["RecVal"].text = str;
    }

	public void SetRecent(string str)
	{
		this.mLabels["RecentVal"].text = str;
	}

    public void UpdateGroup(ServerGroup target, int recommandId)
    {
        // Refills the table from the row whose group has the target's Name without changing
        // highlights, then shows the name of the ServerList data entry with recommandId.
        for (int i = 0; i < this.mGroupGrid.transform.childCount; i++)
        {
            ListItem_ServerGroup component = this.mGroupGrid.transform.GetChild(i).GetComponent<ListItem_ServerGroup>();
            if (component.Info != null && component.Info.Name == target.Name)
            {
                this.InitItems(component.Info);
                break;
            }
        }
        Data data = DataListManager.inst.GetData("ServerList", recommandId);
        this.SetRecommand(data.Name, true);
    }

    public void GroupChanged(string name)
    {
        // Highlights every row whose group Name matches and deselects all others, including rows
        // with null Info. If nothing matches, every row is deselected and the table is left as it
        // was.
        for (int i = 0; i < this.mGroupGrid.transform.childCount; i++)
        {
            ListItem_ServerGroup component = this.mGroupGrid.transform.GetChild(i).GetComponent<ListItem_ServerGroup>();
            if (component.Info != null && component.Info.Name == name)
            {
                component.Select(true);
                this.InitItems(component.Info);
            }
            else
            {
                component.Select(false);
            }
        }
    }
}
