/*
 * Builds a two-column NPC history view: one button per NPC row from the "NPC" data list whose
 * script name marks a sub-quest giver, and a quest list for whichever button is clicked. Each
 * button's GameObject name holds that row's "job" string, and OnBtnClick passes it to
 * ShowQuestList as the name of a second data list whose rows become quest items. OnEnable and
 * ShowQuestList both clear the quest grid before it is filled again, and both grids are
 * repositioned after children are added.
 */
using DataProperty;
using System;
using UnityEngine;

public class Panel_NPCHistory : IPanel
{
    public UIGrid qustListGrid;
    public UIGrid npcListGrid;
    public ListItem_NPCHistory historyPrefab;
    public ListItem_NPCQuest questPrefab;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_NPCHistory>(this);
        DataList dlst = DataListManager.inst.GetDataList("NPC");
        foreach( var kvp in dlst )
        {
            Data d = kvp.Value;
            if (d == null) continue;
            // Only rows whose scName is exactly "NPC_SubQuest()" get a button; null rows and every
            // other NPC are skipped.
            if (d.GetString("scName") != "NPC_SubQuest()") continue;

            var inst = NGUITools.AddChild(this.npcListGrid.gameObject, this.historyPrefab.gameObject);
            inst.GetComponent<ListItem_NPCHistory>().npcName.text = d.GetString("NpcName");
            // The portrait sprite name is "portrait_" plus the lower-cased type, so a type of
            // "Guard" selects "portrait_guard".
            inst.GetComponent<ListItem_NPCHistory>().npcIcon.spriteName = "portrait_" + d.GetString("type").ToLower();
            inst.GetComponent<ListItem_NPCHistory>().icon.spriteName = d.GetString("Icon");
            // The object name is the lookup key that ShowQuestList later uses as a data list name,
            // so it must match a list registered in DataListManager.
            inst.name =  d.GetString("job");

            UIEventListener.Get(inst.gameObject).onClick = OnBtnClick;
        }

        this.npcListGrid.Reposition();
    }

    void OnEnable()
    {
        // Each reopen clears every highlight and destroys the old quest rows, so no NPC appears
        // selected and the right column starts empty.
        ZALVEROUtil.ForEach<ListItem_NPCHistory>(this.npcListGrid.GetComponentsInChildren<ListItem_NPCHistory>(), (btn) => { btn.spriteBG.spriteName = "img_ranking_bar_1"; });
        ZALVEROUtil.ForEach<ListItem_NPCQuest>(this.qustListGrid.transform.GetComponentsInChildren<ListItem_NPCQuest>(), (go) => { GameObject.DestroyImmediate(go.gameObject); });
    }

    void OnBtnClick(GameObject go)
    {
        // All buttons go back to the unselected background before the clicked one is highlighted,
        // so only one stays selected.
        ZALVEROUtil.ForEach<ListItem_NPCHistory>(this.npcListGrid.GetComponentsInChildren<ListItem_NPCHistory>(), (btn) => { btn.spriteBG.spriteName = "img_ranking_bar_1"; });
        go.GetComponent<ListItem_NPCHistory>().spriteBG.spriteName = "img_ranking_bar_2";

        ShowQuestList(go.name);
    }

    void ShowQuestList(string npcName)
    {
        // DestroyImmediate removes the old rows at once rather than at the end of the frame, so
        // Reposition below only lays out the new rows.
        ZALVEROUtil.ForEach<ListItem_NPCQuest>(this.qustListGrid.transform.GetComponentsInChildren<ListItem_NPCQuest>(), (go) => { GameObject.DestroyImmediate(go.gameObject); });
        DataList dlst = DataListManager.inst.GetDataList(npcName);

        foreach (var kvp in dlst)
        {
            Data d = kvp.Value;
            if (d == null) continue;

            var newItem = NGUITools.AddChild(this.qustListGrid.gameObject, this.questPrefab.gameObject);
            newItem.GetComponent<ListItem_NPCQuest>().questName.text = d.GetString("QuestName");
            string strOclock = TEXT.LABEL("oclock");
            // Start and end hours are plain integers followed by the localized "oclock" label, so
            // 9 shows as 9 and then that label.
            newItem.GetComponent<ListItem_NPCQuest>().startTime.text = d.GetInt("StartTime").ToString() + strOclock;
            newItem.GetComponent<ListItem_NPCQuest>().endTime.text = d.GetInt("EndTime").ToString() + strOclock;
            // The quest item is looked up in the "Card" list by QuestCard id and shown as its
            // ItemName, then " X ", then the count.
            newItem.GetComponent<ListItem_NPCQuest>().questItem.text = DataListManager.inst.GetData("Card", d.GetInt("QuestCard")).GetString("ItemName") + " X " + d.GetInt("QuestItemCount");
            newItem.GetComponent<ListItem_NPCQuest>().rewardGold.text = d.GetInt("RewardGold").ToString();
            newItem.GetComponent<ListItem_NPCQuest>().rewardEXP.text = d.GetInt("RewardEXP").ToString();

            // A RewardCard of 0 means there is no card reward, and the label is blanked so text
            // from a reused prefab does not linger.
            if (d.GetInt("RewardCard") != 0)
            {
                newItem.GetComponent<ListItem_NPCQuest>().rewardCard.text = DataListManager.inst.GetData("Card", d.GetInt("RewardCard")).GetString("ItemName");
            }
            else
            {
                newItem.GetComponent<ListItem_NPCQuest>().rewardCard.text = string.Empty;
            }
        }

        this.qustListGrid.Reposition();
    }

}
