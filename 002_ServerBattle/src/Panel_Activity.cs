/*
 * Builds and refreshes the daily activity panel from ActivityManager's static state: the quest
 * list, the current and previous reward boxes, and a progress slider driven by the box thresholds.
 * OnAwake caches labels and sprites by name and wires the click handlers. OnOpen and OnInvalidate
 * both rerun the same four refresh steps, and those steps read ActivityManager instead of keeping
 * a copy of their own. Claiming a box reward goes through CurBox.GetReward with GetRewardResult as
 * the callback, and the isPackFull flag carries the bag check made before the claim over to that
 * callback.
 */
using DataProperty;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

public class Panel_Activity : IPanel
{

    /// <summary>
    /// Name-keyed lookups filled by UI.GetUIElement; later code indexes them by fixed names such as
    /// "CurReward0", so a missing widget name throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private Transform grid;
    private Transform boxList;
    private UIGrid curBoxGrid;
    private UISlider mySlider;

    [SerializeField]
    public Color color1;
    [SerializeField]
    public Color color2;
 
    /// <summary>
    /// Set by OnGetRewardClick when the bag cannot hold CurBox's rewards; GetRewardResult and DoMsg
    /// read it to choose the message and then reset it to false.
    /// </summary>
    private bool isPackFull = false;

    /// <summary>
    /// Reads the scroll view panel (the grid's parent), which OnSetDepth keeps two above this
    /// panel's own depth.
    /// </summary>
    public int Depth
    {
        get
        {
            return this.grid.parent.GetComponent<UIPanel>().depth;
        }
    }

    /// <summary>
    /// Slider stops used in pairs by InvalidateSlider: a segment ends at an even index and the next
    /// starts at the following odd index, so the bar jumps forward as each box threshold is reached
    /// (e.g. 0.026 to 0.087 at boxList[0]); after index 7 the last segment runs up to 1.
    /// </summary>
    float[] sliderValueAry = { 0.026f, 0.087f, 0.261f, 0.30f, 0.509f, 0.550f, 0.724f, 0.780f };

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Activity>(this);

        this.mLabels = UI.GetUIElement<UILabel>(base.transform);
        this.mSprites = UI.GetUIElement<UISprite>(base.transform);

        this.grid = base.transform.Find("ScrollView/grid");
        this.boxList = base.transform.Find("boxList");
        // Parent of the three CurReward slots; InvalidateBox repositions it after hiding unused
        // slots so the visible ones close up.
        this.curBoxGrid = base.transform.Find("curBox").GetComponent<UIGrid>();
        mySlider = base.transform.GetComponentInChildren<UISlider>();
        this.InitLabels();

        //============== Close & Button listener ========================
        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = this.OnClickClose;
        UIEventListener.Get(this.mSprites["GetReward"].gameObject).onClick = this.OnGetRewardClick;
        // Three slots, matching the slot count InvalidateBox fills and hides; all share
        // OnBoxRewardClick, which tells them apart by the last character of their name.
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(this.mSprites["CurReward" + i].gameObject).onClick = this.OnBoxRewardClick;
        }

    }

    protected override void OnSetDepth()
    {
        // Keeps the scrolling list two depth levels above this panel so it draws over the panel's
        // background.
        this.grid.parent.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 2;
    }

    protected override void OnOpen()
    {
        // Rebuilds the whole view from ActivityManager; OnInvalidate repeats the same four steps
        // in the same order.
        this.InvalidateActiveList();
        this.InvalidateBox();
        this.InvalidateSlider();
        this.InvalidateLabels();
    }

    protected override void OnInvalidate()
    {
        this.InvalidateActiveList();
        this.InvalidateBox();
        this.InvalidateSlider();
        this.InvalidateLabels();
    }

    /// <summary>
    /// Init labels
    /// </summary>
    private void InitLabels()
    {
        this.mLabels["RewardTitle"].text = TEXT.LABEL("ActivityBoxReward");
        this.mLabels["TableName"].text = TEXT.LABEL("ActivityTableName");
        this.mLabels["TableValue"].text = TEXT.LABEL("ActivityTableValue");
        this.mLabels["TableCount"].text = TEXT.LABEL("ActivityTableCount");
    }

    public void ShowActivity()
    {
        this.SetVisible(true);
    }

    private void InvalidateActiveList()
    {
        // Old list items are destroyed before new ones are created, so repeated refreshes do not
        // stack duplicates.
        this.ClearGrid();
        // Each quest's state is reinitialised before the list is sorted and the items are created
        // in the sorted order.
        foreach (var q in ActivityManager.questList)
        {
            q.InitState();
        }

        ActivityManager.SortQuestList();

        foreach (var q in ActivityManager.questList)
        {
            ListItem_Activity item = UI.CreateListItem<ListItem_Activity>(this.grid, Vector3.zero);
            item.Init(q);
        }
        
        // Layout runs once after all items exist.
        this.grid.GetComponent<UIGrid>().Reposition();
    }

    private void InvalidateLabels()
    {
        this.mLabels["CurActive"].text = TEXT.LABEL("ActivityTableValueReward");
        this.mLabels["TodayActivityValue"].text = ActivityManager.curActivityValue + "/" + ActivityManager.ActivityValueMax;
    }

    public void SetBoxRed(bool enable)
    {
        this.mSprites["Event"].enabled = enable;
    }

    private void InvalidateBox()
    {
        // Refreshes box states first so the CurBox.MyState checks below see current values; states
        // other than Active, Lock and Received leave the button sprites as they were.
        ActivityManager.CheckBoxState();

        if (ActivityManager.CurBox.MyState == ActivityBoxState.Active)
        {
            this.mSprites["GetHighlight"].spriteName = "text_lq2";
            this.mSprites["GetHighlight"].SetDimensions(64, 34);
            this.mSprites["GetReward"].spriteName = "Btn_Green";
            this.SetBoxRed(true);
        }
        else if (ActivityManager.CurBox.MyState == ActivityBoxState.Lock || ActivityManager.CurBox.MyState == ActivityBoxState.Received)
        {
            this.mSprites["GetHighlight"].spriteName = "text_ylq";
            this.mSprites["GetHighlight"].SetDimensions(64, 34);
            this.mSprites["GetReward"].spriteName = "Btn_Gray";
            this.SetBoxRed(false);
        }

        int rewardIdx = 0;

        IActivityBox pre = ActivityManager.PreBox;
        // With no PreBox the reward slots and claim button are hidden and the OverActive label is
        // shown instead.
        if (pre == null)
        {
            SetBoxStatus(false); 
        }
        else
        {
            SetBoxStatus(true);
            rewardIdx = 0;
            // rewardIdx is left at the reward count so the next loop hides the remaining slots;
            // e.g. two rewards show CurReward0 and CurReward1 and hide CurReward2.
            for (; rewardIdx < ActivityManager.PreBox.RewardList.Count; rewardIdx++)
            {
                Share.CardInfo info = ActivityManager.PreBox.RewardList[rewardIdx];
                this.mSprites["CurReward" + rewardIdx].gameObject.SetActive(true);
                // Shows the stack size, e.g. pileNum 5 becomes "x5".
                this.mLabels["CurRewardCnt" + rewardIdx].text = ("x" + info.pileNum);

                if (info.Type == 2 && info.ItemType == 3)
                {
                    this.mSprites["CurBorder" + rewardIdx].spriteName = "frame04";
                }
                else
                {
                    this.mSprites["CurBorder" + rewardIdx].spriteName = "frame04";
                }

                // 아이콘
                UI.UpdateItemIconSprite(this.mSprites["CurReward" + rewardIdx], info.AtlasName, info.IconName);
            }

            // 奖励点
            int idx = rewardIdx;
            for (; rewardIdx < 3; rewardIdx++)
            {
                this.mSprites["CurReward" + rewardIdx].gameObject.SetActive(false);
                idx++;  
            }
            this.curBoxGrid.Reposition();
        }
        
        // Box items are matched to boxList by child index, so boxList's order must match the child
        // order under boxList; BoxValue{i} shows each threshold.
        for (int i = 0; i < ActivityManager.boxList.Count; i++)
        {
            var boxItem = this.boxList.GetChild(i).GetComponent<ListItem_ActivityBox>();
            boxItem.OnInvalidate(ActivityManager.boxList[i]);

            this.mLabels["BoxValue" + i].text = ActivityManager.boxList[i].MyActivityValue.ToString();
            // Strictly greater: at exactly the threshold the dim color is used, e.g. a value of 40
            // against a threshold of 40 stays dim.
            if (ActivityManager.curActivityValue > ActivityManager.boxList[i].MyActivityValue)
            {
                this.mLabels["BoxValue" + i].color = new Color(255f / 255f, 231f / 255f, 209f / 255f);
            }
            else
            {
                this.mLabels["BoxValue" + i].color = new Color(167f / 255f, 146f / 255f, 128f / 255f);
            }
        }
    }

    private void InvalidateSlider()
    {
        // All five lights start off and each branch turns on one light per box threshold passed;
        // the fifth only lights once the value reaches 1.
        this.mSprites["ChestbgLight01"].enabled = false;
        this.mSprites["ChestbgLight02"].enabled = false;
        this.mSprites["ChestbgLight03"].enabled = false;
        this.mSprites["ChestbgLight04"].enabled = false;
        this.mSprites["ChestbgLight05"].enabled = false;

        float CountTotalValue = 0;

        int gapActivityValue = 0;
        // Checks thresholds from highest to lowest and reads boxList[0] through boxList[4], so at
        // least five boxes are required. Example with thresholds 20,40,60,80,100 and a value of
        // 50: the boxList[1] branch gives 0.30 + (10/20)*(0.509-0.30) = 0.4045 and lights 1 and 2.
        if (ActivityManager.curActivityValue >= ActivityManager.boxList[3].MyActivityValue)
        {
            CountTotalValue = sliderValueAry[7];

            gapActivityValue = (ActivityManager.curActivityValue - ActivityManager.boxList[3].MyActivityValue);
            // Fraction of the way from box 3 to box 4, scaled onto the last stretch from 0.780 to
            // 1; at exactly the box 4 threshold this gives 1.0, and beyond it the value exceeds 1.
            float increaseValue = (float) gapActivityValue / (ActivityManager.boxList[4].MyActivityValue - ActivityManager.boxList[3].MyActivityValue);
            increaseValue = increaseValue * (1 - sliderValueAry[7]);
            CountTotalValue += increaseValue;

            this.mSprites["ChestbgLight01"].enabled = true;
            this.mSprites["ChestbgLight02"].enabled = true;
            this.mSprites["ChestbgLight03"].enabled = true;
            this.mSprites["ChestbgLight04"].enabled = true;
        }
        else if (ActivityManager.curActivityValue >= ActivityManager.boxList[2].MyActivityValue)
        {
            CountTotalValue = sliderValueAry[5];

            gapActivityValue = (ActivityManager.curActivityValue - ActivityManager.boxList[2].MyActivityValue);
            float increaseValue = (float) gapActivityValue / (ActivityManager.boxList[3].MyActivityValue - ActivityManager.boxList[2].MyActivityValue);
            increaseValue = increaseValue * (sliderValueAry[6] - sliderValueAry[5]);
            CountTotalValue += increaseValue;

            this.mSprites["ChestbgLight01"].enabled = true;
            this.mSprites["ChestbgLight02"].enabled = true;
            this.mSprites["ChestbgLight03"].enabled = true;
        }
        else if (ActivityManager.curActivityValue >= ActivityManager.boxList[1].MyActivityValue)
        {
            CountTotalValue = sliderValueAry[3];

            gapActivityValue = (ActivityManager.curActivityValue - ActivityManager.boxList[1].MyActivityValue);
            float increaseValue = (float) gapActivityValue / (ActivityManager.boxList[2].MyActivityValue - ActivityManager.boxList[1].MyActivityValue);
            increaseValue = increaseValue * (sliderValueAry[4] - sliderValueAry[3]);
            CountTotalValue += increaseValue;

            this.mSprites["ChestbgLight01"].enabled = true;
            this.mSprites["ChestbgLight02"].enabled = true;
        }
        else if (ActivityManager.curActivityValue >= ActivityManager.boxList[0].MyActivityValue)
        {
            CountTotalValue = sliderValueAry[1];

            gapActivityValue = (ActivityManager.curActivityValue - ActivityManager.boxList[0].MyActivityValue);
            float increaseValue = (float)gapActivityValue / (ActivityManager.boxList[1].MyActivityValue - ActivityManager.boxList[0].MyActivityValue);
            increaseValue = increaseValue * (sliderValueAry[2] - sliderValueAry[1]);
            CountTotalValue += increaseValue;

            this.mSprites["ChestbgLight01"].enabled = true;
        }
        else
        {
            // Below the first threshold the bar is proportional up to the first stop, e.g. 10 of
            // 20 gives 0.5*0.026 = 0.013; float division keeps the fraction.
            float curValue = (float)ActivityManager.curActivityValue / ActivityManager.boxList[0].MyActivityValue;
            CountTotalValue = curValue * sliderValueAry[0];
        }

        // Only reached when the value is at or past the last threshold, since every other branch
        // stays below 1.
        if (CountTotalValue >= 1f)
        {
            this.mSprites["ChestbgLight01"].enabled = true;
            this.mSprites["ChestbgLight02"].enabled = true;
            this.mSprites["ChestbgLight03"].enabled = true;
            this.mSprites["ChestbgLight04"].enabled = true;
            this.mSprites["ChestbgLight05"].enabled = true;
        }

        mySlider.value = CountTotalValue;

        // Hides the fill sprite when the value is zero or less.
        if (CountTotalValue > 0)
        {
            this.mSprites["Foreground"].enabled = true;
        }
        else
        {
            this.mSprites["Foreground"].enabled = false;
        }
    }

    /// <summary>
    /// Clear grid.
    /// </summary>
    private void ClearGrid()
    {
        // DestroyImmediate detaches the child at once, so childCount drops each pass; a deferred
        // destroy would leave GetChild(0) in place and this loop would not end.
        while (this.grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.grid.GetChild(0).gameObject);
        }
    }

    private void OnClickClose(GameObject go)
    {
        this.SetVisible(false);
    }
    
    private void OnGetRewardClick(GameObject go)
    {
        // Checks bag space for the full reward count before claiming; the claim is still sent when
        // the check fails, and only the message shown afterwards changes.
        if (!PLAYER.CheckPackageVolume(ActivityManager.CurBox.RewardList.Count))
        {
            isPackFull = true;           
        }

        ActivityManager.CurBox.GetReward(GetRewardResult);
    }

    /// <summary>
    /// Callback for CurBox.GetReward: shows either the bag-full floating box or the success box,
    /// resets the flag, then hides the reward area if the claimed box is the highest-threshold box
    /// and is now Received.
    /// </summary>
    public void GetRewardResult(PKS_ZC_GET_ACTIVITY_REWARD  msg)
    {
        if (isPackFull == true)
        {            
            UI.FloatingBox(TEXT.MESSAGE("PackFullBuy"), this.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            isPackFull = false;
        }
        else
        {
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        }

        if (ActivityManager.CurBox.MyActivityValue == ActivityManager.ActivityValueMax && ActivityManager.CurBox.MyState == ActivityBoxState.Received)
        {
            SetBoxStatus(false);
        }
    }

    /// <summary>
    /// Switches between the reward slots with the claim button and the OverActive label; the two
    /// are never shown together.
    /// </summary>
    private void SetBoxStatus(bool enable)
    {
        if (!enable)
        {
            this.curBoxGrid.gameObject.SetActive(false);
            this.mLabels["CurActive"].enabled = false;
            this.mSprites["GetReward"].gameObject.SetActive(false);
            this.mLabels["OverActive"].enabled = true;
            
        }
        else
        {
            this.curBoxGrid.gameObject.SetActive(true);
            this.mLabels["CurActive"].enabled = true;
            this.mSprites["GetReward"].gameObject.SetActive(true);
            this.mLabels["OverActive"].enabled = false;
        }  
    }

    /// <summary>
    /// Coroutine form of the same messaging as GetRewardResult, waiting one second after the
    /// bag-full message.
    /// </summary>
    private IEnumerator DoMsg()
    {
        if(isPackFull == true)
        {            
            UI.FloatingBox(TEXT.MESSAGE("PackFullBuy"), this.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            isPackFull = false;
			yield return new WaitForSeconds(1.0f);            
        }
        else
        {            
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);            
        }
    }

    private void OnBoxRewardClick(GameObject go)
    {
        // Slot index comes from the last character of the object name, e.g. "CurReward2" gives 2;
        // this relies on single-digit suffixes, which the three slots satisfy.
        int rewardIndex = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        var panel = UI.GetPanel<Panel_ActivityRewardInfo>();
        panel.Init(ActivityManager.CurBox.RewardList[rewardIndex]);
        panel.SetVisible(true);
        // Places the info popup slightly down and to the left of the clicked slot, above the
        // scroll view's depth.
        panel.transform.position = go.transform.position + new Vector3(-0.10f, -0.10f);
        panel.SetDepth(this.grid.parent.GetComponent<UIPanel>().depth + 2);
    }

    /// <summary>
    /// Collects a [label, count] pair for each reward with a positive Number, choosing the label
    /// from q.ActiveType (1 to 3; any other type gives an empty label), and hands the list to
    /// GameManager's UpdateMsgDetail coroutine with a 1-second interval.
    /// </summary>
    public void GetResResult(IActivityQuest q, PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        List<string[]> strList = new List<string[]>();
        foreach (var child in msg.Rewards)
        {
            if (child.Number > 0)
            {
                string[] arrayStr = new string[2];
                string itemType = string.Empty;
                if (q.ActiveType == 1)
                {
                    itemType = "体力";
                }
                else if (q.ActiveType == 2)
                {
                    itemType = "扫荡券";
                }
                else if (q.ActiveType == 3)
                {
                    itemType = "钻石";
                }
                arrayStr[0] = itemType;
                arrayStr[1] = child.Number.ToString();
                strList.Add(arrayStr);
            }
        }
        Singleton<GameManager>.inst.StartCoroutine(Singleton<GameManager>.inst.UpdateMsgDetail(strList, 1f));
    }

    /// <summary>
    /// Shows one GetCoin message per pair, filled with the label and the count, and waits one
    /// second between them.
    /// </summary>
    private IEnumerator DoMsg(List<string[]> strList)
    {
        foreach (var child in strList)
        {
            string msg = string.Format(TEXT.MESSAGE("GetCoin"), child[0], child[1]);
            UI.FloatingBox(msg, this.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            yield return new WaitForSeconds(1.0f);
        }
    }
}
