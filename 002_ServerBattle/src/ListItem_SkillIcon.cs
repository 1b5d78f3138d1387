using UnityEngine;
using Share;

/// <summary>
/// Equipped skill slot of the battle skill bar: the skill's icon over an empty placeholder, a
/// cooldown sweep that Process advances each frame, a pressed look and a lock mark. Slot ids
/// (EquippedSlotID) start at 1.
/// </summary>
public class ListItem_SkillIcon : MonoBehaviour
{
    public SkillInfo SkillInfo;
    public string SkillAtlasName = "SkillIcon_HuoFaS";
    public string EmptySkillIconName = "Skill_Icon_1100";

    UISprite mIcon;
    UISprite mIconBg;
    UISprite mCD;
    UISprite mLock;
    UISprite mPress;
    bool mIsOnCD;
    bool mLocked;
    bool mInventoryMode;

    public int EquippedSlotID { get; private set; }

    void Awake()
    {
        mIcon = transform.Find("Skill_Small/Sprite_icon").GetComponent<UISprite>();
        mIconBg = transform.Find("Skill_Small/Sprite_empty").GetComponent<UISprite>();
        mCD = transform.Find("Skill_Small/Sprite_coolTime").GetComponent<UISprite>();
        mLock = transform.Find("Skill_Small/Sprite_lock").GetComponent<UISprite>();
        mPress = transform.Find("Skill_Small/Sprite_press").GetComponent<UISprite>();
    }

    public void Init()
    {
        UI.UpdateItemIconSprite(mIconBg, SkillAtlasName, EmptySkillIconName);
        mCD.fillAmount = 0f;
        mLock.enabled = false;
        mPress.enabled = false;
    }

    /// <summary>Shows the skill equipped in slot index (0-based); an empty skill shows the placeholder.</summary>
    public void OnInvalidate(SkillInfo info, int index, bool inventoryMode)
    {
        SkillInfo = info;
        EquippedSlotID = index + 1;
        mInventoryMode = inventoryMode;

        bool empty = info == null || PLAYER.IsEmptySkillID(info.skillID);
        mIcon.gameObject.SetActive(!empty);
        if (!empty)
        {
            UI.UpdateItemIconSprite(mIcon, string.IsNullOrEmpty(info.AtlasName) ? SkillAtlasName : info.AtlasName, info.icon);
        }
        mIsOnCD = !empty && !inventoryMode && info.IsOnCD;
        if (!mIsOnCD)
            mCD.fillAmount = 0f;
    }

    public bool IsOnCD
    {
        get { return mIsOnCD; }
        set
        {
            mIsOnCD = value;
            mCD.fillAmount = value ? 1f : 0f;
        }
    }

    /// <summary>Advances the cooldown sweep; it ends when the skill's cooldown has passed.</summary>
    public void Process(float deltaTime)
    {
        if (SkillInfo == null || SkillInfo.totalCooltime <= 0)
        {
            IsOnCD = false;
            return;
        }
        double passed = (System.DateTime.Now - SkillInfo.LastTime).TotalSeconds;
        if (passed >= SkillInfo.totalCooltime)
        {
            IsOnCD = false;
            return;
        }
        mCD.fillAmount = 1f - (float)(passed / SkillInfo.totalCooltime);
    }

    public void SetPressStatus(bool pressed)
    {
        mPress.enabled = pressed;
    }

    public void Lock(bool enable)
    {
        mLocked = enable;
        mLock.enabled = enable;
    }

    public bool GetLockStatus()
    {
        return mLocked;
    }
}
