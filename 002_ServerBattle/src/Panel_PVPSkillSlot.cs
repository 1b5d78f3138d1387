using UnityEngine;

/// <summary>
/// The arena skill bar: the player's three arena skills (PLAYER.GetSkill) as ListItem_PVPSkillIcon,
/// and the detail view (DetailInfo) an icon shows while it is held down.
/// </summary>
public class Panel_PVPSkillSlot : IPanel
{
    public JJCSkillDetailInfo DetailInfo;

    ListItem_PVPSkillIcon[] mIcons;

    protected override void OnOpen()
    {
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        System.Collections.Generic.List<Share.SkillInfo> skills = PLAYER.GetSkill();
        for (int i = 0; i < mIcons.Length; i++)
        {
            mIcons[i].skillInfo = i < skills.Count ? skills[i] : null;
            mIcons[i].Init();
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PVPSkillSlot>(this);
        DetailInfo = GetComponentInChildren<JJCSkillDetailInfo>(true);
        DetailInfo.SetVisible(false);
        mIcons = GetComponentsInChildren<ListItem_PVPSkillIcon>(true);
    }
}
