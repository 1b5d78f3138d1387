/*
 * Init stores the skill and calls OnInvalidate, which hides the whole row when there is no skill
 * and otherwise fills icon, name and level from SkillInfo. A locked skill shows its unlock level
 * in place of "Lv", a grey icon and the lock mark, and loses its drag. Pressing the icon shows the
 * skill's detail in Panel_SkillOP at the row's position, and releasing hides it again.
 */
using UnityEngine;
using Share;

/// <summary>
/// A basic skill in the skill inventory list: icon, name and level, greyed while locked. Pressing
/// it shows the skill's details in Panel_SkillOP; DragDropSkillItem drags its SkillInfo onto a slot.
/// </summary>
public class ListItem_SkillInventoryItem : MonoBehaviour
{
    public SkillInfo SkillInfo;

    UISprite mIcon;
    UILabel mName;
    UILabel mLevel;
    UISprite mLock;

    void Awake()
    {
        mIcon = transform.Find("Sprite_icon").GetComponent<UISprite>();
        mName = transform.Find("Label_Name").GetComponent<UILabel>();
        mLevel = transform.Find("Label_Level").GetComponent<UILabel>();
        mLock = transform.Find("Sprite_lock").GetComponent<UISprite>();
        UIEventListener.Get(mIcon.gameObject).onPress = OnPressIcon;
    }

    public void Init(SkillInfo info)
    {
        SkillInfo = info;
        OnInvalidate();
    }

    public void OnInvalidate()
    {
        // The row is hidden before the null return, so a row rebound to null disappears instead of
        // keeping the last skill's look.
        gameObject.SetActive(SkillInfo != null);
        if (SkillInfo == null)
            return;
        UI.UpdateItemIconSprite(mIcon, SkillInfo.AtlasName, SkillInfo.icon);
        mName.text = SkillInfo.skillName;
        mLevel.text = SkillInfo.IsLocked ? string.Format(TEXT.LABEL("SkillUnlockLevel"), SkillInfo.UnLockLevel) : "Lv" + SkillInfo.Level;
        mLock.enabled = SkillInfo.IsLocked;
        mIcon.color = SkillInfo.IsLocked ? Color.gray : Color.white;
        // Passing true also finds the drag component on an inactive child; a skill unlocked later
        // becomes draggable at its next OnInvalidate.
        GetComponentInChildren<DragDropSkillItem>(true).enabled = !SkillInfo.IsLocked;
    }

    void OnPressIcon(GameObject go, bool pressed)
    {
        Panel_SkillOP panel = UI.GetPanel<Panel_SkillOP>();
        if (pressed)
            panel.UpdateDetailInfo(SkillInfo, transform.position);
        else
            panel.DisableDetailInfo();
    }
}
