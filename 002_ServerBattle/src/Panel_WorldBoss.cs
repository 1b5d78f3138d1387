/*
 * Lists world boss dungeons in tabs, one tab per entry of PLAYER.teamBossDungeonDic. On open,
 * InitDungeonInfo names each tab "min-max" or "min" from the first dungeon in its group, then
 * hides the help panel. OnTogValueChanged turns the selected tab's name back into a key and
 * rebuilds the grid with one list item per dungeon in that group. While the panel is open, a
 * static hook on Widget_WorldBoss writes the boss countdown into the Timer label, and closing the
 * panel clears that hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_WorldBoss : IPanel
{
    Dictionary<string, UILabel> mLabels;

    Dictionary<string, UISprite> mSprites;

    Transform tabGroup;

    UIGrid grid;

    UIGrid rewardGrid;

    GameObject detailPanel;

    UIToggle[] togAry;

    public void OnTogValueChanged()
    {
        // InitDungeonInfo sets tab names to "min-max" or "min", so the part before '-' is the
        // minimum level; e.g. "30-49" gives 30, and the list fills only if 30 is a key of
        // teamBossDungeonDic.
        int type = ZALVEROUtil.ToInt(UIToggle.current.name.Split('-')[0]);

        // The Background label is hidden while this tab is checked and shown again when it is
        // unchecked.
        UIToggle.current.transform.Find("Background/tab").GetComponent<UILabel>().enabled = !UIToggle.current.value;

        if (UIToggle.current.value && PLAYER.teamBossDungeonDic.ContainsKey(type))
        {
            ClearGrid();

            foreach (TeamBossDungeon teamDungeonInfo in PLAYER.teamBossDungeonDic[type])
            {
                var item = UI.CreateListItem<ListItem_WorldBoss>(grid.transform, Vector3.zero);
                item.Init(teamDungeonInfo);
            }

            grid.Reposition();
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WorldBoss>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        tabGroup = transform.Find("tabGroup");
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        detailPanel = transform.Find("DetailPanel").gameObject;

        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(this.mSprites["Help"].gameObject).onClick = OnClickHelp;
        UIEventListener.Get(this.mSprites["Mask"].gameObject).onClick = OnCloseHelp;
    }
    protected override void OnOpen()
    {
        mLabels["Timer"].text = string.Empty;

        Widget_WorldBoss.OnRefreshTimer = UpdateTimer;

        togAry[0].value = true;

        InitDungeonInfo();

        OnInvalidate();
    }

    void UpdateTimer(string text)
    {
        mLabels["Timer"].text = TEXT.LABEL("BossComeTime") + text;
    }

    void InitDungeonInfo()
    {
        int tabIndex = 0;

        foreach (var kv in PLAYER.teamBossDungeonDic)
        {
            // Tabs are paired with dictionary entries by enumeration order, so tabGroup needs at
            // least as many children as the dictionary has entries.
            var tog = tabGroup.GetChild(tabIndex);

            var texts = tog.Find("Background/tab").GetComponent<UILabel>();

            var texts1 = tog.Find("Checkmark/tab").GetComponent<UILabel>();

            // A MaxLevelReq of 0 or less means no upper bound; e.g. min 60 with max 0 gives the
            // name "60" and the text "60级以上".
            if (kv.Value[0].MaxLevelReq > 0)
            {
                tog.name = kv.Value[0].MinLevelReq + "-" + kv.Value[0].MaxLevelReq;
                texts.text = texts1.text = kv.Value[0].MinLevelReq + "-" + kv.Value[0].MaxLevelReq + "级";
            }
            else
            {
                tog.name = kv.Value[0].MinLevelReq.ToString();
                texts.text = texts1.text = kv.Value[0].MinLevelReq + "级以上";
            }

            tabIndex++;
        }

        mLabels["DetailTitle"].text = TEXT.LABEL("TeamBossHelpTitle");
        mLabels["Detail"].text = TEXT.LABEL("TeamBossHelpDetail");
        detailPanel.SetActive(false);
    }

    void ClearGrid()
    {
        // Destroying immediately and always at index 0 lowers childCount at once, so the loop
        // ends; a deferred Destroy would leave the count unchanged during the loop.
        while (grid.transform.childCount > 0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    protected override void OnInvalidate()
    {

    }

    void OnClickClose(GameObject go)
    {
        // The hook is cleared so the widget no longer writes into this panel's label after it
        // closes.
        Widget_WorldBoss.OnRefreshTimer = null;
        StopAllCoroutines();
        SetVisible(false, false, false);
    }

    void OnClickHelp(GameObject go)
    {
        detailPanel.SetActive(true);
    }

    void OnCloseHelp(GameObject go)
    {
        detailPanel.SetActive(false);
    }
}
