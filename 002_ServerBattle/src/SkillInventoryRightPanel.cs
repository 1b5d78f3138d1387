using UnityEngine;

/// <summary>
/// The combo skills of the skill inventory (shown from phase 2 on), one item per combo skill.
/// </summary>
public class SkillInventoryRightPanel : MonoBehaviour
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
        Share.SkillInfo[] combos = PLAYER.GetInventoryComboSkillsArray();
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].Init(i < combos.Length ? combos[i] : null);
        }
    }
}
