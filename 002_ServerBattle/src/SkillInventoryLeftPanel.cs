using UnityEngine;

/// <summary>
/// The basic skills of the skill inventory, in slot order, for the current inventory mode; phase 0
/// shows them without the drag hint.
/// </summary>
public class SkillInventoryLeftPanel : MonoBehaviour
{
    public int PhaseMode;
    public bool LevelUpMode;

    ListItem_SkillInventoryItem[] mItems;

    void Awake()
    {
        mItems = GetComponentsInChildren<ListItem_SkillInventoryItem>(true);
    }

    public void OnInvalidate()
    {
        bool normal = PLAYER.SkillInventoryMode == PLAYER.InventoryMode.Normal;
        int count = normal ? PLAYER.GetBasicSkillsCnt() : PLAYER.GetBasicSkillsCntPVP();
        for (int i = 0; i < mItems.Length; i++)
        {
            Share.SkillInfo info = null;
            if (i < count)
                info = normal ? PLAYER.GetBasicSkillInfoBySlot(i) : PLAYER.GetBasicSkillInfoBySlotPVP(i);
            mItems[i].Init(info);
        }
    }
}
