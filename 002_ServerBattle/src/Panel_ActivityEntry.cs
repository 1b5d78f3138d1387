/*
 * Builds a tabbed activity list from the "Activity" table: rows are grouped by their Tab value,
 * and rows in tab 3 are grouped again by HolidayID. OnAwake builds the groups once and clones the
 * first toggle in TabGroup for each further tab. Choosing a tab either rebuilds grid from tabDic
 * or, for tab 3, fills tab3Grid once with holiday headers followed by their entries, positioned by
 * hand. OnOpen forces the first toggle off and then on so its change handler runs, and subscribes
 * to PLAYER.RefreshCurrenciesTask; OnClose and the close button remove that subscription.
 */
using DataProperty;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ActivityEntry : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private Transform tabGroup;
    private Transform tab3Grid;

    private Transform grid;

    /// <summary>
    /// tabDic maps a Tab value to its rows; holidayDic maps a HolidayID to the rows of tab 3 only.
    /// </summary>
    private Dictionary<int, List<Data>> tabDic = new Dictionary<int, List<Data>>();
    private Dictionary<int, List<Data>> holidayDic = new Dictionary<int, List<Data>>();

    public int Depth
    {
        get
        {
            return this.grid.parent.GetComponent<UIPanel>().depth;
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ActivityEntry>(this);

        this.mLabels = UI.GetUIElement<UILabel>(base.transform);
        this.mSprites = UI.GetUIElement<UISprite>(base.transform);

        this.grid = base.transform.Find("ScrollView/grid");
        this.tab3Grid = base.transform.Find("ScrollView/tab3Grid");
        this.tabGroup = base.transform.Find("TabGroup");
        this.tabGroup.gameObject.SetActive(false);
        this.tab3Grid.gameObject.SetActive(false);

        // Close
        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = this.OnClickClose;

        Init();
        InitTab();
    }

    private void Init()
    {
        tabDic.Clear();
        var data = DataProperty.DataListManager.inst.GetDataList("Activity");
        var dictionary = data.AllData;
        foreach (var item in dictionary)
        {
            AddToTabDic(item.Value);
        }

        // Holiday grouping draws only from rows whose Tab is 3.
        if (tabDic.ContainsKey(3))
        {
            foreach (var item in tabDic[3])
            {
                AddToHolidayDic(item);
            }
        }
    }

    /// <summary>
    /// Appends the row to its Tab's list, creating the list the first time a Tab value appears.
    /// </summary>
    private void AddToTabDic(Data data)
    {
        int key = data.GetInt("Tab");
        if (tabDic.ContainsKey(key))
        {
            tabDic[key].Add(data);
        }
        else
        {
            List<Data> list = new List<Data>();
            list.Add(data);
            tabDic.Add(key, list);
        }
    }

    private void AddToHolidayDic(Data data)
    {
        int key = data.GetInt("HolidayID");
        if (holidayDic.ContainsKey(key))
        {
            holidayDic[key].Add(data);
        }
        else
        {
            List<Data> list = new List<Data>();
            list.Add(data);
            holidayDic.Add(key, list);
        }
    }

    private void InitTab()
    {
        if (tabDic.Count > 0)
            this.tabGroup.gameObject.SetActive(true);

        int idx = 0;
        foreach (var tabIdx in tabDic.Keys)
        {
            // Each tab's toggle label comes from the ActivityTab row keyed by that tab value.
            var info = DataListManager.inst.GetData("ActivityTab", tabIdx);
            UIToggle tog = null;

            if (idx == 0)
            {
                // The first toggle is reused as it is and keeps its own name, which OnTogChanged
                // still parses as a tab key.
                tog = tabGroup.GetChild(0).GetComponent<UIToggle>();
                var lableB = tabGroup.GetChild(0).Find("Background/Label").GetComponent<UILabel>();
                var lableC = tabGroup.GetChild(0).Find("Checkmark/Label").GetComponent<UILabel>();
                lableB.text = lableC.text = info.Name;
            }
            else
            {
                // Clones are named by their tab key so OnTogChanged can recover the key from
                // UIToggle.current.name.
                GameObject group = (GameObject)GameObject.Instantiate(tabGroup.GetChild(0).gameObject, Vector3.zero, Quaternion.identity);
                group.transform.parent = tabGroup;
                group.name = tabIdx.ToString();
                tog = group.transform.GetComponent<UIToggle>();

                var lableB = group.transform.Find("Background/Label").GetComponent<UILabel>();
                var lableC = group.transform.Find("Checkmark/Label").GetComponent<UILabel>();
                lableB.text = lableC.text = info.Name;
            }
                        
            // Replaces any existing onChange list, so each toggle calls OnTogChanged once per
            // change.
            tog.onChange = new List<EventDelegate>() { new EventDelegate(this.OnTogChanged) };
            idx++;
        }
        this.tabGroup.GetComponent<UIGrid>().Reposition();
    }

    void OnTogChanged()
    {
        // Acts only for the toggle that fired and is turning on; the matching turn-off event does
        // nothing.
        if (UIToggle.current && UIToggle.current.value)
        {
            // Resets the scroll offset and position so a newly chosen tab starts at the top.
            grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            grid.parent.localPosition = Vector3.up * 45.20f;

            if ("3" != UIToggle.current.name)
            {
                grid.gameObject.SetActive(true);
                this.tab3Grid.gameObject.SetActive(false);
                var tabIdx = ZALVEROUtil.ToInt(UIToggle.current.name);
                SwitchTab(tabIdx);
            }
            else
            {
                grid.gameObject.SetActive(false);
                this.tab3Grid.gameObject.SetActive(true);

                // Holiday content is built only on the first visit; later visits reuse the
                // existing children.
                if (this.tab3Grid.childCount == 0)
                {
                    Vector3 pos = Vector3.zero;
                    int offs = 0;

                    foreach (var item in holidayDic)
                    {
                        // 创建活动节日标题
                        var holidayItem = UI.CreateListItem<ListItem_ActivityHoliday>(this.tab3Grid, Vector3.zero);
                        var info = DataListManager.inst.GetData("ActivityInfo", item.Key);
                        holidayItem.Init(info);

                        // 设置位置
                        holidayItem.transform.localPosition = pos - Vector3.up * offs;
                        pos = holidayItem.transform.localPosition;
                        offs = holidayItem.offset + 54;

                        // 创建活动项
                        foreach (var child in item.Value)
                        {
                            // Holiday entries are created under tab3Grid, and each entry is
                            // initialised with its own row.
                            var actItem = UI.CreateListItem<ListItem_ActivityEntry>(this.tab3Grid, Vector3.zero);
                            actItem.Init(child);

                            // 设置位置
                            actItem.transform.localPosition = pos - Vector3.up * offs;
                            pos = actItem.transform.localPosition;
                            offs = 54;
                        }

                        offs += 54;
                    }
                }
            }
        }
    }

    private void SwitchTab(int tabIdx)
    {
        while (this.grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.grid.GetChild(0).gameObject);
        }

        if (tabDic.ContainsKey(tabIdx))
        {
            foreach (var info in tabDic[tabIdx])
            {
                var item = UI.CreateListItem<ListItem_ActivityEntry>(this.grid, Vector3.zero);
                item.Init(info);
            }

            // Repositioning waits one frame's delta time; Invoke finds the method by its name
            // string, so renaming RepositionGrid silently breaks this call.
            Invoke("RepositionGrid", Time.deltaTime);
        }
    }

    private void RepositionGrid()
    {
        grid.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnSetDepth()
    {
        this.grid.parent.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 2;
    }

    protected override void OnOpen()
    {
        UIToggle tog = tabGroup.GetChild(0).GetComponent<UIToggle>();
        // optionCanBeNone lets a grouped toggle be set false; setting it back to true then fires
        // onChange, so the list rebuilds even if this tab was already selected.
        tog.optionCanBeNone = true;
        tog.value = false;
        tog.optionCanBeNone = false;
        tog.value = true;

        // Removing before adding keeps a single subscription across repeated opens.
        PLAYER.RefreshCurrenciesTask -= OnInvalidate;
        PLAYER.RefreshCurrenciesTask += OnInvalidate;
    }

    protected override void OnInvalidate()
    {
        // Refreshes only entries under grid; holiday entries under tab3Grid are not revisited
        // here.
        var items = grid.GetComponentsInChildren<ListItem_ActivityEntry>();
        foreach (var item in items)
            item.OnInvalidate();
    }

    /// <summary>
    /// Clear grid.
    /// </summary>
    private void ClearGrid()
    {
        while (this.grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.grid.GetChild(0).gameObject);
        }
    }

    protected override void OnClose()
    {
        // Unsubscribes and clears grid; tab3Grid's holiday content is kept for the next open.
        PLAYER.RefreshCurrenciesTask -= OnInvalidate;
        ClearGrid();
    }

    private void OnClickClose(GameObject go)
    {
        // UIToggle.current may be unset during a click, hence the check; the active tab is cleared
        // so the next OnOpen starts from the first tab.
        if (UIToggle.current)
        {
            UIToggle.current.optionCanBeNone = true;
            UIToggle.current.value = false;
            UIToggle.current.optionCanBeNone = false;
        }

        ClearGrid();
        PLAYER.RefreshCurrenciesTask -= OnInvalidate;
        this.SetVisible(false);
    }
}
