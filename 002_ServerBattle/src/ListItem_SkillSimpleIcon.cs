using UnityEngine;

/// <summary>
/// A skill icon of the job preview: Init takes a skill id, OnInvalidate shows its icon and name
/// from the Skill table.
/// </summary>
public class ListItem_SkillSimpleIcon : MonoBehaviour
{
    int mSkillID;
    UISprite mIcon;
    UILabel mName;

    void Awake()
    {
        mIcon = transform.Find("Sprite_icon").GetComponent<UISprite>();
        mName = transform.Find("Label_Name").GetComponent<UILabel>();
    }

    public void Init(int skillID)
    {
        mSkillID = skillID;
    }

    public void OnInvalidate()
    {
        Share.SkillInfo info = new Share.SkillInfo(mSkillID);
        UI.UpdateItemIconSprite(mIcon, info.AtlasName, info.icon);
        mName.text = info.skillName;
    }
}
