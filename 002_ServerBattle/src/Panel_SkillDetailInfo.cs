/*
 * Shows a skill's basic info through the child ListItem_SkillBasicInfo, offset 100 units left,
 * with a mask whose click hides the panel. OnInvalidate with null hides both info and mask;
 * otherwise it stores the SkillInfo and passes it to the child.
 */
using Share;
using UnityEngine;
using DataProperty;

/// <summary>
/// 技能详细信息面板，承载基础信息面板
/// </summary>
public class Panel_SkillDetailInfo : IPanel
{
    public float OffsetX;
    public float ComboHalfHeight;
    public float BasicHalfHeight;
    private ListItem_SkillBasicInfo mBasic;
    private Transform mMask;

    private Share.SkillInfo mSkillInfo;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_SkillDetailInfo>(this);
        SetShowPosition(new Vector2(-100f, 0f));
        mBasic = transform.FindChild("Basic").GetComponent<ListItem_SkillBasicInfo>();
        mMask = transform.FindChild("Sprite_InfoMask");
        UIEventListener.Get(mMask.gameObject).onClick += OnClickMask;
    }

    public void EnableMask(bool enable)
    {
        if(mMask != null)
            mMask.gameObject.SetActive(enable);
    }

    private void OnClickMask(GameObject go)
    {
        SetVisible(false);
    }

    /// <summary>
    /// A non-null info leaves the mask's state alone; EnableMask sets it separately.
    /// </summary>
    public void OnInvalidate(SkillInfo info)
    {
        if(info == null)
        {
            mBasic.gameObject.SetActive(false);
            mMask.gameObject.SetActive(false);
        }
        else
        {
            mSkillInfo = info;
            mBasic.gameObject.SetActive(true);

            mBasic.OnInvalidate(mSkillInfo);
            
        }
    }
}
