/*
 * Fills a detail popup for one activity from a Data row, and enables Join only when the player's
 * level meets OpenLevel and, if OpenTime is set, the synced clock has reached today's opening
 * time. Join forwards to the ListItem_ActivityEntry given to Init and then closes the popup. Init
 * uses the name dictionaries filled in OnAwake, so it must run after OnAwake.
 */
using DataProperty;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ActivityDetail : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// The list entry that opened this popup; OnClickJoin calls back into it.
    /// </summary>
    private ListItem_ActivityEntry item;

    private Transform grid;

    public int Depth
    {
        get
        {
            return this.grid.parent.GetComponent<UIPanel>().depth;
        }
    }

    public void Init(ListItem_ActivityEntry item, Data data, int curCount)
    {
        this.item = item;
        UI.UpdateItemIconSprite(mSprites["Icon"], data.GetString("Atlas"), data.GetString("Icon"));
        mLabels["Title"].text = data.GetString("ActivityName");
        mLabels["Time"].text = TEXT.LABEL(5191);
        mLabels["TimeValue"].text = data.GetString("TimeDesp");
        // The bracketed hex code colors the label part and "[-]" ends that color before the type
        // text.
        mLabels["Type"].text = "[E7D9C7]" + TEXT.LABEL(5190) + "[-]" + data.GetString("TypeDesp");
        mLabels["Level"].text = TEXT.LABEL(5189) + data.GetInt("OpenLevel");
        mLabels["Desc"].text = TEXT.LABEL(5188);
        mLabels["DescValue"].text = data.GetString("Description");
        mLabels["Count"].text = TEXT.LABEL(5187) + curCount + "/" + data.GetInt("CountMax");
        mLabels["RewardValue"].text = data.GetString("Reward");        

        var setting = false;
        // OpenTime is read as "hour:minute" and placed on today's synced date; e.g. "20:30"
        // checked at 19:00 sets setting to true and grays out Join.
        if (!string.IsNullOrEmpty(data.GetString("OpenTime")))
        {
            var time = Singleton<RefreshTimer>.inst.GetSyncTime();

            var openTime = new DateTime(
                time.Year,
                time.Month,
                time.Day,
                ZALVEROUtil.ToInt(data.GetString("OpenTime").Split(':')[0]),
                ZALVEROUtil.ToInt(data.GetString("OpenTime").Split(':')[1]),
                0);
            setting = time < openTime;           
        }

        // Turning off the collider as well as graying the sprite stops the click from reaching
        // OnClickJoin.
        if (PLAYER.CurrentActorInfo.level < data.GetInt("OpenLevel") || setting)
        {
            mSprites["Join"].spriteName = "btn_new_gray";
            mSprites["Join"].collider.enabled = false;
            mSprites["JoinText"].spriteName = "btn_text_join_gray";
        }
        else
        {
            mSprites["Join"].spriteName = "btn_new_red";
            mSprites["Join"].collider.enabled = true;
            mSprites["JoinText"].spriteName = "btn_text_join";
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ActivityDetail>(this);

        this.mLabels = UI.GetUIElement<UILabel>(base.transform);
        this.mSprites = UI.GetUIElement<UISprite>(base.transform);

        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = this.OnClickClose;
        UIEventListener.Get(this.mSprites["Join"].gameObject).onClick = this.OnClickJoin;
    }

    protected override void OnSetDepth()
    {
        this.grid.parent.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 2;
    }

    protected override void OnInvalidate()
    {
    }

    /// <summary>
    /// Clear grid.
    /// </summary>
    private void ClearGrid()
    {
        while (this.grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.grid.GetChild(0).gameObject);
        }
    }

    private void OnClickClose(GameObject go)
    {
        this.SetVisible(false);
    }

    private void OnClickJoin(GameObject go)
    {
        // Passes null as the clicked object, then closes this popup.
        this.item.OnJoinClick(null);
        this.SetVisible(false);
    }
}
