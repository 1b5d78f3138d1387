/*
 * Shows a list of rewards, either for a random event or as a plain treasure reward, and closes
 * itself after a countdown. Init fills the texts and rebuilds the item grid, and it reads the
 * RandomEvent table when given an event id. OnOpen then slides the panel in, lays out the grid and
 * starts the countdown. The countdown's length depends on the eventType and curTreasureCnt that
 * Init stored. In event mode, closing through Continue or the countdown uses one of the player's
 * treasure items and reports failures in OnUse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_TreasureReward : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform grid;
    /// <summary>
    /// Type column of the RandomEvent row, or 0 when Init got no event id. A value of 0 selects the
    /// plain reward texts and skips treasure use on close.
    /// </summary>
    private int eventType;
    /// <summary>
    /// Treasure count read in Init; OnOpen uses it to choose between an 8 s and a 5 s countdown.
    /// </summary>
    private int curTreasureCnt;

    /// <summary>
    /// The treasure item being used on close, kept so that OnUse can read its levelLimit.
    /// </summary>
    private Share.CardInfo item;

    public Panel_TreasureReward()
    {
    }

    /// <summary>
    /// Needs OnAwake to have run, since it uses mLabels and grid. When eventID is 0, eventType
    /// is reset to 0.
    /// </summary>
    public void Init(List<PLAYER.RewardInfo> rewardList,int eventID = 0)
    {
        DataProperty.Data data = null;
        // data stays null unless eventID is positive. It is read below only inside eventType > 0,
        // which can only hold when eventID > 0.
        if (eventID > 0)
        {
            data = DataProperty.DataListManager.inst.GetData("RandomEvent", eventID);

            eventType = data.GetInt("Type");
        }
        else
        {
            eventType = 0;
        }


        if (eventType > 0)
        {
            mLabels["Title"].text = TEXT.LABEL(5176);

            // Type 7 puts the event's information text in Tip and blanks Content; every other type
            // does the reverse.
            if (eventType == 7)
            {
                mLabels["Content"].text = string.Empty;
                mLabels["Tip"].text = TEXT.LABEL(data.GetInt("InfomationTextId"));
            }
            else
            {
                mLabels["Tip"].text = string.Empty;
                mLabels["Content"].text = TEXT.LABEL(data.GetInt("InfomationTextId"));
            }
            // An empty reward list overrides both labels and leaves only the NoTreasure tip.
            if (rewardList.Count == 0)
            {
                mLabels["Content"].text = string.Empty;
                mLabels["Tip"].text = TEXT.LABEL("NoTreasure");

            }


            curTreasureCnt = PLAYER.GetTreasureCount();
            // The count is appended to label 5171; when the count is 0, it is wrapped in an NGUI
            // color tag.
            mLabels["Tip1"].text = TEXT.LABEL(5171) + (curTreasureCnt == 0 ? "[FFE238]" + curTreasureCnt + "[-]" : curTreasureCnt.ToString());
        }
        else
        {
            mLabels["Title"].text = TEXT.LABEL(5177);
            mLabels["Tip"].text = mLabels["Tip1"].text = string.Empty;
            mLabels["Content"].text = TEXT.LABEL(5170);
        }


        // Items are appended to the grid here, after earlier items are cleared.
        for (int i = grid.childCount - 1; i >= 0; i--)
        {
            Transform child = grid.GetChild(i);
            // Each old child is unparented before Destroy because Destroy only takes effect at the
            // end of the frame. Detaching keeps the child out of the grid's children and layout
            // until then.
            child.parent = null;
            Destroy(child.gameObject);
        }
        foreach (PLAYER.RewardInfo info in rewardList)
        {


            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null, null);

            item.inPackage = false;

            //转职需独立处理
            if (info.ID.Contains("JOB"))
            {
                // As in Panel_TowerResult.InitReward, "JOB" is replaced by JobItemId padded to two
                // digits (5 becomes "05"), and the new id is stored back on the RewardInfo.
                string JobIdNum = string.Empty;
                int JobId = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (JobId < 10)
                {
                    JobIdNum = "0" + JobId;
                }
                else
                {
                    JobIdNum = JobId.ToString();
                }

                info.ID = info.ID.Replace("JOB", JobIdNum);
            }

            int id = int.Parse(info.ID);


            // Ids below 1000 use the plain id-and-count Init. Ids from 40000000 inclusive to
            // 50000000 exclusive come from the Pet table, and an empty or "0" count is shown and
            // stored as 1. All other ids come from the Card table.
            if (id < 1000)
            {
                item.Init(id, ZALVEROUtil.ToInt(info.Num), true);
            }
            else if ((40000000 <= id) && (id < 50000000))
            {
                DataProperty.Data data2 = DataProperty.DataListManager.inst.GetData("Pet", id);
                Share.PetInfo eqm_m_modelInfo = new Share.PetInfo(data2);
                item.Init(eqm_m_modelInfo, 0);
                item.EnableDrag();
                if (info.Num == "0" || string.IsNullOrEmpty(info.Num))
                {
                    info.Num = "1";
                }

                item.SetCount(ZALVEROUtil.ToInt(info.Num));
            }
            else
            {
                DataProperty.Data data2 = DataProperty.DataListManager.inst.GetData("Card", id);
                Share.CardInfo itemInfo = new Share.CardInfo(data2);

                item.Init(itemInfo, false, false,true);
                item.EnableDrag();
                item.SetCount(ZALVEROUtil.ToInt(info.Num));
            }
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TreasureReward>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("ScrollView/Grid");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Continue"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen()
    {
        SOUND.PlaySound("Sound/system/sys_equipreinforce_jinjie");
        // The panel starts 520 units above its resting place and tweens to the origin over 0.2 s.
        transform.localPosition = new Vector2(0f, 520f);
        TweenPosition.Begin(gameObject, 0.2f, new Vector2(0f, 0f));
        // The grid is laid out here because Init only creates the items.
        grid.GetComponent<UIGrid>().Reposition();

        // The countdown runs 8 s when an event leaves the player holding treasure and 5 s
        // otherwise, each with its own label text.
        if (eventType > 0)
        {
            if (curTreasureCnt > 0)
            {
                StartCoroutine(DoTimer(TEXT.LABEL(5175), 8));
            }
            else
            {
                StartCoroutine(DoTimer(TEXT.LABEL(4194),5));
            }

        }
        else
        {
            StartCoroutine(DoTimer(TEXT.LABEL(5174), 5));
        }

        Panel_TeamInvite panel = UI.GetPanelExist<Panel_TeamInvite>();
        // When a team invite panel is visible, this panel goes one level above it and the scroll
        // view three levels above it. That is the same +2 offset over this panel that OnSetDepth
        // keeps.
        if (panel && panel.IsVisible())
        {
            SetDepth(panel.GetComponent<UIPanel>().depth + 1);
            grid.parent.GetComponent<UIPanel>().depth = panel.GetComponent<UIPanel>().depth + 3;
        }
    }

    /// <summary>
    /// Polls every frame rather than waiting a fixed second, and lowers sec whenever at least one
    /// second has passed since the last drop. A start of 5 shows "(5s)" down to "(0s)", then closes
    /// with a null sender.
    /// </summary>
    IEnumerator DoTimer(string text, int seconds)
    {
        int sec = seconds;
        float lastTime = Time.time;
        mLabels["Continue"].text = text + "(" + sec + "s)";
        while (sec > 0)
        {
            if (Time.time - lastTime >= 1)
            {
                sec--;
                mLabels["Continue"].text = text + "(" + sec + "s)";
                lastTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }

        OnCloseClick(null);
    }

    protected override void OnSetDepth()
    {
        grid.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
    }

    void OnCloseClick(GameObject go)
    {
        // The flag is cleared on every close path, before the sender is checked.
        QuestManager.isTreasureComplete = false;
        // Unity treats a null GameObject as false, so the countdown's null call takes the same
        // path as the Continue button. The Close button only hides the panel.
        if (!go || go == mSprites["Continue"].gameObject)
        {
            if (eventType > 0)
            {
                 // In event mode one treasure item is used and its result goes to OnUse; with no
                 // treasure item, the TreasureInvalid message is shown instead.
                 item = PLAYER.GetTreasure();
                if (item != null)
                {
                   
                    UI.FloatingBox(TEXT.MESSAGE("GoTreasure"));
                    item.Use(1, OnUse);

                    
                }
                else
                {
                    UI.FloatingBox(TEXT.MESSAGE("TreasureInvalid"));
                }
            }
        }

        SetVisible(false, false, false);
    }
    /// <summary>
    /// Success needs nothing here. A level-limit failure shows the item's levelLimit in a floating
    /// box two levels above this panel, and any other result shows a generic failure.
    /// </summary>
    private void OnUse(Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE msg)
    {
        if (msg.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE.RESULT.FAILED_LEVELLIMIT)
        {
            string str = string.Format(TEXT.MESSAGE("PackageItemUse"), item.levelLimit);
            UI.FloatingBox(str, this.GetComponent<UIPanel>().depth + 2, Color.white, 400, "UI_Overstroy");
        }
        else if (msg.Result != Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE.RESULT.SUCCESS)
        {
            UI.FloatingBox("Use Failed ");
        }
    }
}
