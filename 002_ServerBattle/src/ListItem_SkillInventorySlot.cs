using UnityEngine;
using Share;

/// <summary>
/// An equip slot of the skill inventory (EquippedSlotID from 1): the skill in it or the empty
/// placeholder. A skill dragged over it leans the slot by OffsetX to show that the two can merge,
/// and PlaySkillCombo plays the merge effect once a combo was equipped.
/// </summary>
public class ListItem_SkillInventorySlot : MonoBehaviour
{
    public float OffsetX = 20f;
    public SkillInfo SkillInfo;
    public int EquippedSlotID;
    public string EmptySkillIconName = "Skill_Icon_1100";

    UISprite mIcon;
    GameObject mComboEff;

    void Awake()
    {
        mIcon = transform.Find("Sprite_icon").GetComponent<UISprite>();
        mComboEff = transform.Find("Eff_Combo").gameObject;
        mComboEff.SetActive(false);
    }

    /// <summary>An empty skill id leaves the slot empty (SkillInfo null).</summary>
    public void Init(SkillInfo info, int slotID)
    {
        EquippedSlotID = slotID;
        SkillInfo = info == null || PLAYER.IsEmptySkillID(info.skillID) ? null : info;
        if (SkillInfo == null)
            UI.UpdateItemIconSprite(mIcon, "SkillIcon_HuoFaS", EmptySkillIconName);
        else
            UI.UpdateItemIconSprite(mIcon, SkillInfo.AtlasName, SkillInfo.icon);
    }

    public void PlaySkillCombo()
    {
        mComboEff.SetActive(false);
        mComboEff.SetActive(true);
        SOUND.PlaySound("Sound/system/skill_combo");
    }
}
