/*
 * Shows the detail view for the skill "stronger" entry. OnAwake registers the panel, caches named
 * widgets, binds Close and Go and maps each Grid child index to its skill row. Init stores the
 * entry, then fills one row per basic skill slot and a tip chosen by the entry's Status. Go opens
 * the role info panel in skill-preview mode, with a close callback that brings Panel_Stronger
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_StrongerSkill : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    StrongerItemInfo mInfo;
    Transform mGrid;

    /// <summary>
    /// Keys are the grid child indices, the same indices UpdateInfo passes as basic skill slots.
    /// </summary>
    Dictionary<int, ListItem_StrongerSkill> mSkills = new Dictionary<int, ListItem_StrongerSkill>();

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_StrongerSkill>( this );

        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        mGrid = base.transform.FindChild("Grid");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Go"].gameObject).onClick = OnGoBtnClick;

        for (int i = 0; i < mGrid.childCount; i++)
        {
            ListItem_StrongerSkill li = mGrid.GetChild(i).GetComponent<ListItem_StrongerSkill>();
            mSkills.Add(i, li);
        }
    }

    public void Init(StrongerItemInfo info)
    {
        mInfo = info;
        UpdateInfo();
        UpdateBottomTip();
    }

    public void UpdateBottomTip()
    {
        if (mInfo.Status == StrongerItemInfo.State.NonePass)
        {
            // The skill tips have one placeholder, filled with Min or Perfect depending on the
            // status.
            mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.MinTip), mInfo.Min);
        }
        else if (mInfo.Status == StrongerItemInfo.State.MinPass)
        {
            mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.PerfectTip),  mInfo.Perfect);
        }
        else if (mInfo.Status == StrongerItemInfo.State.PerfectPass)
        {
            mLabels["DetailTip"].text = TEXT.LABEL(mInfo.AllPassTip);
        }   
    }

    public void UpdateInfo()
    {
        mLabels["Title"].text = TEXT.LABEL("StrongSkillDetail");
        mLabels["Go"].text = TEXT.LABEL("GoToLevel");

        // Grid child i shows basic skill slot i. A slot with no skill hides its row, so rows left
        // over from an earlier call are also hidden.
        for (int i = 0; i < mGrid.childCount; i++)
        {
            Share.SkillInfo info = PLAYER.GetBasicSkillInfoBySlot(i);
            if (info != null)
            {
                mSkills[i].gameObject.SetActive(true);
                mSkills[i].Init(info, mInfo, i);
            }
            else
            {
                mSkills[i].gameObject.SetActive(false);
            }
        }
    }

    void OnCloseClick(GameObject obj)
    {
        SetVisible(false);

        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }
    
    void OnGoBtnClick(GameObject obj)
    {
        Panel_RoleInfo panel = UI.GetPanel<Panel_RoleInfo>();
        // The mode is set before SetVisible so the role panel opens straight into the skill
        // preview.
        panel.Sepcified = Panel_RoleInfo.Mode.SkillPreview;
        panel.SetVisible(true);

        panel.OnCloseEvent = show;
       
        SetVisible(false);
    }

    void show()
    {
        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }
}
