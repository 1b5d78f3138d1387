/*
 * Shows one skill slot in the PVP skill panel. Init draws the empty, cooldown and background
 * sprites from this item's atlas fields, and draws the skill icon from skillInfo when one is set.
 * Play runs a coroutine that drains the cooldown overlay. Pressing the item shows the panel's
 * detail view for the skill, and releasing hides it.
 */
using UnityEngine;
using System.Collections;
using Share;

public class ListItem_PVPSkillIcon : MonoBehaviour
{
    public SkillInfo skillInfo;

    UISprite mIcon;
    UISprite mIconBg;
    UISprite mCD;
    UISprite mBG;

    public string AtlasName = "SkillIcon_HuoFaS";
    public string EmptySkillIconName = "Skill_Icon_1100";
    public string BGName = "skillslot_btn";

    void Awake()
    {
        mIcon = transform.Find("Skill_Small/Sprite_icon").GetComponent<UISprite>();
        mIconBg = transform.Find("Skill_Small/Sprite_empty").GetComponent<UISprite>();
        mCD = transform.Find("Skill_Small/Sprite_coolTime").GetComponent<UISprite>();
        mBG = transform.Find("Skill_Small/Sprite_bg").GetComponent<UISprite>();
    }

    public void Init()
    {
        UI.UpdateItemIconSprite(mIconBg, AtlasName, EmptySkillIconName);
        UI.UpdateItemIconSprite(mCD, AtlasName, EmptySkillIconName);
        UI.UpdateItemIconSprite(mBG, AtlasName, BGName);
        mCD.fillAmount = 0f;
        if (skillInfo != null)
        {
            mIcon.gameObject.SetActive(true);
            UI.UpdateItemIconSprite(mIcon, skillInfo.AtlasName, skillInfo.icon);
        }
        else
        {
            mIcon.gameObject.SetActive(false);
        }

        // Each Init call adds ShowDetail to onPress once more.
        UIEventListener.Get(gameObject).onPress += ShowDetail;
    }

    public void Play()
    {
        StartCoroutine(PlayIe());
    }

    /// <summary>
    /// Needs skillInfo set. The fill drops from 1 in 150 equal steps. With totalCooltime 30, each
    /// wait is 30/150*0.92 = 0.184 s, about 27.6 s in all, and then the fill is cleared to 0.
    /// </summary>
    IEnumerator PlayIe()
    {
        int fortime = 150;
        int cdTime = skillInfo.totalCooltime;
        float delayTime = (float)cdTime / (float)fortime;
        for (int i = 0; i < fortime; i++)
        {
            mCD.fillAmount = 1 - 1f / fortime * i;
            yield return new WaitForSeconds(delayTime * 0.92f);
        }
        mCD.fillAmount = 0f;
    }

    void ShowDetail(GameObject go, bool press)
    {
        // Empty slots ignore presses. Releasing the press hides the detail view again.
        if (skillInfo == null) return;
        if (press)
        {
            UI.GetPanel<Panel_PVPSkillSlot>().DetailInfo.SetVisible(true);
            UI.GetPanel<Panel_PVPSkillSlot>().DetailInfo.OnInvalidate(skillInfo);

        }
        else
        {
            UI.GetPanel<Panel_PVPSkillSlot>().DetailInfo.SetVisible(false);
        }
    }
}
