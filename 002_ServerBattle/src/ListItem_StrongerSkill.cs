/*
 * One skill slot in the strengthen view. An unlocked skill shows its icon and level, and an arrow
 * when the level is below the threshold its StrongerItemInfo status asks for. A locked skill shows
 * a fixed icon and the level it opens at. Awake fills the widget dictionaries, so it must run
 * before Init.
 */
using System.Collections.Generic;
using UnityEngine;
using Share;

public class ListItem_StrongerSkill : MonoBehaviour
{
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;

    private SkillInfo mSkill;
    private StrongerItemInfo mInfo;

    public void Init(SkillInfo cardInfo, StrongerItemInfo info, int index)
    {       
        mSkill = cardInfo;
        mInfo = info;
        // mSkill must not be null, because its lock flag is read at once.
        if (!mSkill.IsLocked)
        {
            UI.UpdateItemIconSprite(mSprites["Icon"], mSkill.AtlasName, mSkill.icon);
            mLabels["Lock"].text = string.Empty;
            mLabels["Tip"].text = "Lv" + mSkill.Level;
            //特效
            mLabels["Tip"].effectStyle = UILabel.Effect.Outline;
            mLabels["Tip"].effectColor = new Color(63f / 255f, 48f / 255f, 37f / 255f);

            // The arrow compares the level against Perfect under MinPass and against Min under
            // NonePass. For example, Min 10 and a level of 8 under NonePass shows the arrow. Any
            // other status leaves the arrow as it was.
            if (mInfo.Status == StrongerItemInfo.State.PerfectPass)
            {
                mSprites["Arrow"].enabled = false;
            }
            else if (mInfo.Status == StrongerItemInfo.State.MinPass)
            {
                if (mSkill.Level < mInfo.Perfect)
                {
                    mSprites["Arrow"].enabled = true;
                }
                else
                {
                    mSprites["Arrow"].enabled = false;
                }
            }
            else if (mInfo.Status == StrongerItemInfo.State.NonePass)
            {
                if (mSkill.Level < mInfo.Min)
                {
                    mSprites["Arrow"].enabled = true;
                }
                else
                {
                    mSprites["Arrow"].enabled = false;
                }
            }
        }
        else
        {
            // Locked skills always use this one fixed icon name from the skill's atlas.
            UI.UpdateItemIconSprite(mSprites["Icon"], mSkill.AtlasName, "Skill_Icon_1100");
            mLabels["Lock"].text = string.Format(TEXT.LABEL("SkillUnlock"), mSkill.OpenLevel);
            mLabels["Tip"].text = string.Empty;
            mSprites["Arrow"].enabled = false;
        }
    }

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
}
