using UnityEngine;

/// <summary>
/// The equip slots of the skill inventory: slot i (0-based) shows the skill equipped there for the
/// current inventory mode (normal or arena).
/// </summary>
public class SkillInventorySlots : MonoBehaviour
{
    public int PhaseMode;
    public bool LevelUpMode;

    ListItem_SkillInventorySlot[] mSlots;

    void Awake()
    {
        mSlots = GetComponentsInChildren<ListItem_SkillInventorySlot>(true);
    }

    public void OnInvalidate()
    {
        for (int i = 0; i < mSlots.Length; i++)
        {
            mSlots[i].Init(PLAYER.GetInventoryEquippedSkill(i), i + 1);
            // Slots cannot be changed while skills are being levelled up.
            mSlots[i].gameObject.SetActive(!LevelUpMode || mSlots[i].SkillInfo != null);
        }
    }
}
