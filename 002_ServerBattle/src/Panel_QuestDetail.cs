/*
 * Quest window with two tabs. Tab 1 lists ordinary quests and has a detail area for the selected
 * quest; tab 2 lists daily camp quests. Selecting a tab rebuilds both grids from QuestManager
 * data. Selecting a tab 1 row fills the objective, detail and rewards through OnItemChange and
 * stores the row in curItem for the DoQuest button. tabIndex picks the tab for the next open only,
 * and OnClose clears both grids and deselects both tabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static UI;
using Share;

public class Panel_QuestDetail : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform tabGroup;
    private UIToggle tab1;
    private UIToggle tab2;
    private Transform grid1;
    private Transform grid2;
    private Transform rewardGrid;

    private ListItem_QuestNew curItem;
    private int tabIndex = 0;

    /// <summary>
    /// Static callback slot, invoked each time tab 2 is built while it is set.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_QuestDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid1 = transform.Find("quest1/ScrollView/Grid");
        grid2 = transform.Find("quest2/ScrollView/Grid");
        tabGroup = transform.Find("TabGroup");
        rewardGrid = transform.Find("quest1/rewardGrid");
        // The first two children of TabGroup become tab 1 and tab 2, so their order under TabGroup
        // matters.
        tab1 = tabGroup.GetChild(0).GetComponent<UIToggle>();
        tab2 = tabGroup.GetChild(1).GetComponent<UIToggle>();


        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["DoQuest"].gameObject).onClick = OnQuestClick;
    }

    protected override void OnOpen()
    {
        // With optionCanBeNone false, one tab always stays selected while the panel is open.
        // OnClose sets it back to true so both tabs can be turned off.
        tab1.optionCanBeNone = false;
        tab2.optionCanBeNone = false;
        if (tabIndex == 0)
        {
            PLAYER.isActivityCamp = false;
            tab1.value = true;
        }
        else if (tabIndex == 1)
        {
            tab2.value = true;
        }
        // Resetting here means SetTabIndex or ShowQueslPanel affects only the next open.
        tabIndex = 0;
        UI.GetPanel<Panel_Resources>().SetVisible(true,false,false);
    }
    protected override void OnSetDepth()
    {
        // The scroll views draw above the panel: at depth 10, tab 1's list gets 12 and tab 2's
        // list gets 13.
        grid1.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
        grid2.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 3;
    }
    public void SetTabIndex(int index)
    {
        tabIndex = index;
    }
    public void OnTabChange()
    {
        // Reacts only when a toggle turns on, so the other tab turning off does not rebuild
        // anything.
        if (UIToggle.current && UIToggle.current.value)
        {
            if (tab1 == UIToggle.current)
            {
                InitTab1();
            }
            else
            {
                InitTab2();
            }
        }
    }
    public void UpdateTab2()
    {
        InitTab2();
    }
    private void OnQuestClick(GameObject go)
    {
        // curItem must already be set, either by InitTab1's default selection or by OnItemChange.
        // The quest is marked Pressed before the panel hides.
        PLAYER.curQuestInfo = curItem.quest;
        PLAYER.curQuestInfo.Pressed = true;
        SetVisible(false, false, false);
    }
    private void OnCloseClick(GameObject go)
    {
        SetVisible(false,false,false);
        // isActivityCamp makes closing return to the activity panel. OnOpen clears this flag when
        // it opens on tab 1.
        if (PLAYER.isActivityCamp)
        {
            UI.GetPanel<Panel_Activity>().ShowActivity();
            PLAYER.isActivityCamp = false;
        }
    }
    public void ShowQueslPanel()
    {
        tabIndex = 1;
        SetVisible(true, false, false);
    }
    protected override void OnClose()
    {
        // Both toggles are turned off so that setting a tab true on the next open is a change of
        // state again.
        tab1.optionCanBeNone = true;
        tab1.value = false;
        tab2.optionCanBeNone = true;
        tab2.value = false;
        Clear(grid1);
        Clear(grid2);
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
        ZooUtil.ChangeLayersRecursively(transform, "UI");
    }
    public void SetTabEvent(int tabIndex, bool enable)
    {
        // Shows or hides a tab's event marker. For example, SetTabEvent(2, true) enables
        // TabGroup/Tab2/event.
        transform.Find("TabGroup/Tab" + tabIndex + "/event").GetComponent<UISprite>().enabled = enable;
    }
    private void InitTab1()
    {
        Clear(grid1);
        Clear(grid2);
        grid2.parent.parent.gameObject.SetActive(false);
        grid1.parent.parent.gameObject.SetActive(true);

        // Quests that cannot show, or that are activity quests, are skipped. Each kept row
        // receives OnItemChange as its change callback.
        foreach (var item in QuestManager.questDic)
        {
            if (!item.Value.CanShow)
                continue;
            if (item.Value.IsActivityType)
                continue;
            ListItem_QuestNew questItem = UI.CreateListItem<ListItem_QuestNew>(grid1, Vector3.zero,null,null);
            questItem.OnInit(item.Value, new EventDelegate(OnItemChange));
        }

        // The first row is selected by default when any quest passed the filters.
        if (grid1.childCount > 0)
        {
            curItem = grid1.GetChild(0).GetComponent<ListItem_QuestNew>();
            curItem.Select(true);
        }

        grid1.GetComponent<UIGrid>().Reposition();
    }
    private void InitTab2()
    { 
        if (null != GuideDoneList.Done)
        {
            GuideDoneList.Done();
        }
        
        Clear(grid1);
        Clear(grid2);
        grid1.parent.parent.gameObject.SetActive(false);
        grid2.parent.parent.gameObject.SetActive(true);
        QuestManager.ReflushOrder();
        bool isComplete = false;
        foreach (var item in QuestManager.campDailyDic)
        {
            if (!item.Value.CanShow)
                continue;
            ListItem_Quest2 campItem = UI.CreateListItem<ListItem_Quest2>(grid2, Vector3.zero, null,null);
            campItem.OnInit(item.Value);
            // isComplete turns true when any listed camp quest is complete, and the scroll view is
            // then reset.
            if (item.Value.IsComplete && !isComplete)
            {
                isComplete = true;
            }
        }
        grid2.GetComponent<UIGrid>().Reposition();
        if (grid2.childCount > 0)
        {
            mSprites["Tex"].enabled = false;
            mLabels["Open"].text = string.Empty;
        }
        else
        {
            // With no camp quests listed, Tex is shown and the label text depends on CampConfig
            // record 1. With QuestOpenLevel 30 and QuestMainId 1000, a level 32 player on main
            // quest 1005 sees CampDailyQuestDone. A level 28 player, or one with no current main
            // quest, sees GuideCampQuest.
            mSprites["Tex"].enabled = true;
            DataProperty.Data campdata = DataProperty.DataListManager.inst.GetData("CampConfig", 1);
            int lv = campdata.GetInt("QuestOpenLevel");
            int mainQuestId = campdata.GetInt("QuestMainId");
            if ((PLAYER.CurrentActorInfo.level >= lv)
                && (QuestManager.curMainQuest != null && QuestManager.curMainQuest.ID >= mainQuestId))
            {
                mLabels["Open"].text = TEXT.LABEL("CampDailyQuestDone");
            }
            else
            {
                mLabels["Open"].text = TEXT.LABEL("GuideCampQuest");
            }
        }
        if (isComplete)
        {
            grid2.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }
    private void Clear(Transform grid)
    {
        // DestroyImmediate lowers childCount right away, which this loop needs in order to end.
        while (grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);
        
        }
    }
    private void OnItemChange()
    {
        if (UIToggle.current && UIToggle.current.value)
        {
            ListItem_QuestNew item = UIToggle.current.GetComponent<ListItem_QuestNew>();
            string proType1 = item.quest.data.GetString("prog_type1");
            // KILL and COLLECT quests show their progress while unfinished, for example
            // Objective(3/10). Other quests show only the objective. Completed quests show their
            // Complete text.
            if (proType1 == "KILL" || proType1 == "COLLECT")
            {
                if (item.quest.IsComplete)
                {
                    mLabels["Content"].text = item.quest.Complete;
                }
                else
                {
                    mLabels["Content"].text = item.quest.Objective + "(" + item.quest.CurCount + "/" + item.quest.TotalCnt +
                        ")";
                }
            }
            else
            {
                if (item.quest.IsComplete)
                {
                    mLabels["Content"].text = item.quest.Complete;
                }
                else
                {
                    mLabels["Content"].text = item.quest.Objective;
                }
                
            }
            mLabels["Detail"].text = item.quest.Detail;
            // RewardList entry 0 is shown as EXP and entry 1 as gold, so at least two entries are
            // expected. Entries from index 2 on become icons.
            mLabels["EXP"].text = string.Empty + item.quest.RewardList[0].Num;
            mLabels["Gold"].text = "" + item.quest.RewardList[1].Num;
            Clear(rewardGrid);
            for (int i = 2; i < item.quest.RewardList.Count; i++)
            {
                ListItem_ItemNew tItem = UI.CreateListItem<ListItem_ItemNew>(rewardGrid, Vector3.zero, null,null);
                PLAYER.RewardInfo info = item.quest.RewardList[i];
                // Icons use the same ID ranges as Panel_Popup.CreateRewardList, but without
                // effects or card counts. Equipment IDs are resolved by job and written back into
                // the quest's reward entry.
                if (item.quest.RewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP)
                {
                    int index = int.Parse(info.ID);
                    if (index < 1000)
                    {
                        tItem.Init(index, ZALVEROUtil.ToInt(info.Num), true);
                    }
                    else if (index > 40000000 && index < 50000000)
                    {
                        PetInfo pet = new PetInfo(item.quest.RewardList[i].DataInfo);
                        tItem.inPackage = false;
                        tItem.Init(pet, ZALVEROUtil.ToInt(item.quest.RewardList[i].Num));
                    }
                    else
                    {
                        CardInfo card = new CardInfo(info.DataInfo);
                        tItem.inPackage = false;
                        tItem.Init(card,false,false,true);
                    }
                }
                else
                {
                    info.ID = PLAYER.ParseCardIDByJob(info.ID);
                    DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", int.Parse(info.ID));
                    CardInfo card = new CardInfo(data);
                    tItem.inPackage = false;
                    tItem.Init(card, false, false, true);
                }
            }
            curItem = item;
            rewardGrid.GetComponent<UIGrid>().Reposition();
        }
    }
    private void Start()
    {

    }
    private void Update()
    {
        
    }
}
