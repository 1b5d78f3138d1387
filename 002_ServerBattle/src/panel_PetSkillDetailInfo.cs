using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Shows the first skill of a pet: name, icon, cooldown and description, read from the "Skill" data
/// table by info.skillId1. OnAwake sets a default show position, and SetPosition can replace it.
/// </summary>
public class Panel_PetSkillDetailInfo : IPanel 
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public Panel_PetSkillDetailInfo()
	{
    }
    #region Property
    #endregion

    #region Method
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetSkillDetailInfo>(this);

        SetShowPosition(new Vector2(-343.3f,-51.9f));

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void  Init(PetInfoNew info)
    {
        Data resData = DataListManager.inst.GetData("Skill", info.skillId1);
        mLabels["Name"].text = resData.GetString("SkillName");
        mSprites["Final"].spriteName = resData.GetString("icon");
        // The cooldown is shown as the localized prefix followed by the raw CoolTime text.
        mLabels["CD"].text = TEXT.MESSAGE("SKILLCD") + resData.GetString("CoolTime");
        mLabels["Des"].text = resData.GetString("description");
    }

    public void SetPosition(Vector2 pos)
    {
        SetShowPosition(pos);
    }
    #endregion
}
