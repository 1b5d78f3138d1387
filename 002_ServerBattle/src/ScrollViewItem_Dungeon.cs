using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage list of one dungeon map in Panel_DungeonStage: a ListItem_Dungeon per stage id of the
/// chosen mode (normal or elite) under "ScrollView/Grid". The newest open stage is marked; a locked
/// map shows the level it opens at instead.
/// </summary>
public class ScrollViewItem_Dungeon : MonoBehaviour
{
    UIGrid mGrid;
    UILabel mLockLabel;
    List<ListItem_Dungeon> mItems = new List<ListItem_Dungeon>();

    void Awake()
    {
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        mLockLabel = transform.Find("Label_Lock").GetComponent<UILabel>();
    }

    public void Init(List<int> stageIDs, Panel_DungeonStage.Mode mode, bool isLock, int unlockLevel)
    {
        foreach (ListItem_Dungeon item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();

        mLockLabel.enabled = isLock;
        if (isLock)
        {
            mLockLabel.text = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), unlockLevel);
            return;
        }

        // The newest stage is the last one that is open (not locked).
        int newest = -1;
        List<DungeonInfo> stages = new List<DungeonInfo>();
        foreach (int id in stageIDs)
        {
            DungeonInfo info = PLAYER.GetDungeonInfo(id);
            if (info == null)
                continue;
            if (info.DungeonStat != DungeonInfo.Stat.Lock)
                newest = stages.Count;
            stages.Add(info);
        }

        for (int i = 0; i < stages.Count; i++)
        {
            ListItem_Dungeon item = UI.CreateListItem<ListItem_Dungeon>(mGrid.transform, Vector3.zero, null, PATH.UI_ListItem_Dungeon);
            item.Init(stages[i], i == newest);
            mItems.Add(item);
        }
        mGrid.Reposition();
    }
}
