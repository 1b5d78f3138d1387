/*
 * Fills skill tooltip widgets from a Share.SkillInfo. JJCSkillDetailInfo wraps a child named Basic
 * and hides it when it gets no skill. ListItem_SkillBasicInfo writes the name, level, description,
 * cooldown and icon. ListItem_SkillComboInfo does the same for a combo skill, splitting it into
 * its two basic skills to show their icons and levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class JJCSkillDetailInfo : MonoBehaviour
{
	private ListItem_SkillBasicInfo mBasic;
	private Share.SkillInfo mSkillInfo;

	void Awake()
	{
		// The Basic child must exist when Awake runs, and its ListItem_SkillBasicInfo does the
		// drawing.
		mBasic = transform.FindChild("Basic").GetComponent<ListItem_SkillBasicInfo>();
	}

	public void SetVisible(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public void OnInvalidate(Share.SkillInfo info)
	{
		// A null skill hides the Basic view and keeps the previously stored skill.
		if (info == null)
		{
			mBasic.gameObject.SetActive(false);
			return;
		}
		mSkillInfo = info;

		mBasic.gameObject.SetActive(true);

		mBasic.OnInvalidate(mSkillInfo);
	}
}

public class ListItem_SkillBasicInfo : MonoBehaviour
{
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	private Share.SkillInfo mSkillInfo;
	private void Awake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
	}

	public void OnInvalidate(Share.SkillInfo info)
	{
		mSkillInfo = info;

		// Expects a non-null info, since every field is read directly.
		mLabels["Name"].text = mSkillInfo.skillName;
		mLabels["Lv"].text = TEXT.MESSAGE("SKILLUP_LEVEL") + mSkillInfo.Level;
		mLabels["Des"].text = Share.SkillDescriptionParser.GetDescription(mSkillInfo);
		mLabels["CD"].text = TEXT.MESSAGE("SKILLCD") + mSkillInfo.totalCooltime;

        UI.UpdateItemIconSprite(mSprites["Final"], mSkillInfo.AtlasName, mSkillInfo.icon);
		
	}
}

public class ListItem_SkillComboInfo : MonoBehaviour
{
	private const string mDirectionName = "Img_JianTou";
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	private Share.SkillInfo mSkillInfo;

	private void Awake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
	}

	public void OnInvalidate(Share.SkillInfo info)
	{
		mSkillInfo = info;
		mLabels["Name"].text = mSkillInfo.skillName;
		mLabels["Des"].text = Share.SkillDescriptionParser.GetDescription(mSkillInfo);
		mLabels["CD"].text = TEXT.MESSAGE("SKILLCD") + mSkillInfo.totalCooltime;

        UI.UpdateItemIconSprite(mSprites["Final"], mSkillInfo.AtlasName, mSkillInfo.icon);
		// The arrow sprite is looked up in the combo skill's own atlas.
		UI.UpdateItemIconSprite(mSprites["Direction"], mSkillInfo.AtlasName, mDirectionName);

		int basicID1;
		int basicID2;
		// The two basic IDs come from splitting the combo ID, and each is then resolved to the
		// player's own basic skill info.
		Share.SkillInfo.GetBasicIDsFromComboSkillID(mSkillInfo.skillID, out basicID1, out basicID2);

		Share.SkillInfo basicInfo1 = PLAYER.GetBasicSkillInfoBySkillID(basicID1);
		Share.SkillInfo basicInfo2 = PLAYER.GetBasicSkillInfoBySkillID(basicID2);

		UI.UpdateItemIconSprite(mSprites["Skill1"], basicInfo1.AtlasName, basicInfo1.icon);
		UI.UpdateItemIconSprite(mSprites["Skill2"], basicInfo2.AtlasName, basicInfo2.icon);

		// The combo level is the integer average of the two basic levels. For example, levels 3
		// and 4 show 3.
		mLabels["Lv"].text = TEXT.MESSAGE("SKILLUP_LEVEL") + (basicInfo1.Level + basicInfo2.Level) / 2;
		mLabels["Lv1"].text = TEXT.MESSAGE("SKILLUP_LEVEL") + basicInfo1.Level;
		mLabels["Lv2"].text = TEXT.MESSAGE("SKILLUP_LEVEL") + basicInfo2.Level;
	}
}
