/*
 * Runs a diamond-paid prize wheel with a normal and an advanced mode. A single or ten draw checks
 * the diamond balance and puts the arrow into Start, where SpinWheel spins it every frame and a
 * delayed request asks LuckDraw for a result. StopRouting then receives the winning area, and
 * OnUpdate eases the arrow onto that area's sector, highlights it and returns to Stop. A ten draw
 * keeps a counter of remaining spins and restarts the cycle after a pause. While the arrow moves
 * or ten-draw spins remain, every button refuses input, and two coroutines hold back reward popups
 * and list refreshes until the arrow stops.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;
public class Panel_DiamondLuckyDraw : IPanel
{

    /// <summary>
    /// Arrow cycle: Stop, then Start (fast spin, result requested), then MoveToOpposite (set by
    /// StopRouting), then SlowDown (eased stop on the target), then back to Stop.
    /// </summary>
    public enum ArrowState
    {
        Stop,
        Start,
        MoveToOpposite,
        SlowDown,
    };

    /// <summary>
    /// The numeric values go to the manager: RequestStartReward receives (int)mState, and the
    /// switch button requests list 3 or 4.
    /// </summary>
    public enum State
    {
        Normal = 3,
        Advanced = 4,
    }

    private State mState = State.Normal;
    public State StateInfo { get { return mState; } }

    /// <summary>
    /// The sprite keys looked up here ("Ten", "Single", "Close", "Switch") and the child paths must
    /// exist under this panel, or the lookups throw.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DiamondLuckyDraw>(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        UIEventListener.Get(mSprites["Ten"].gameObject).onClick = OnStartTenClick;
        UIEventListener.Get(mSprites["Single"].gameObject).onClick = OnStartClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Switch"].gameObject).onClick = OnSwitchClick;
        mRewardsParent = this.transform.Find("Sprite/Rewards");
        mArrow = this.transform.Find("Sprite/Arrow");
        mTable = this.transform.Find("Reward/ScrollView/Grid").GetComponent<UITable>();
        mManager = LuckDraw.Inst;
        mWheel = mArrow.GetComponent<SpinWheel>();
    }

    protected override void OnOpen()
    {
        UI.GetPanel<Panel_Resources>().SetVisible(true,false,false);
    }

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private ArrowState mArrowState;

    LuckDraw mManager;

    UITable mTable;
    Transform mRewardsParent;
    Transform mArrow;
    UISprite mArrowMask;

    private DateTime mStartTime;
    private DateTime mStopTime;
    float mSlowDownPassAngle;
    DateTime mSlowDownPassTime;
    float mLastAngle;

    float mSlowDownSpeed;
    /// <summary>
    /// Gates OnUpdate: it is set at the end of Init and cleared on close, so nothing animates
    /// before Init has run.
    /// </summary>
    bool mInit = false;

    int mStopTarget;
    float mStopAngle;

    bool mBeginSlow = false;

    private SpinWheel mWheel;

    /// <summary>
    /// Spins left in a ten draw: set to 10 on the ten click and decremented in StopRouting as each
    /// result arrives; while it is above zero the panel counts as busy.
    /// </summary>
    private int mRestTenTime;



    protected override void OnUpdate()
    {
        if (mInit == false)
            return;
        if (mArrowState == ArrowState.Stop)
        {
            // Between ten-draw spins, the next spin starts AutoTenDetal seconds after the last
            // stop and is flagged as part of the ten draw; until then the buttons are refreshed
            // every frame.
            if (mRestTenTime > 0)
            {
                TimeSpan t = Singleton<RefreshTimer>.inst.GetSyncTime() - mStopTime;
                if (t.TotalSeconds >= mManager.AutoTenDetal)
                {
                    mStartTime = Singleton<RefreshTimer>.inst.GetSyncTime();
                    ChangeArrowState(ArrowState.Start, true);
                    mStopTime = Singleton<RefreshTimer>.inst.GetSyncTime();
                }
                else
                {
                    UpdateBtn();
                }
            }
        }

        if (mArrowState == ArrowState.Start)
        {
            TimeSpan t = Singleton<RefreshTimer>.inst.GetSyncTime() - mStartTime;
            // RunFast receives elapsed seconds with the duration and total angle, so the spin
            // follows elapsed time rather than the frame count.
            mWheel.RunFast((float)t.TotalSeconds, mManager.StartDuring, mManager.StartTotalAngle);
        }
        else if (mArrowState == ArrowState.MoveToOpposite)
        {
            // MoveToOpposite lasts one frame; entering SlowDown takes a snapshot of the arrow
            // angle and the time.
            ChangeArrowState(ArrowState.SlowDown);
        }
        else if (mArrowState == ArrowState.SlowDown)
        {
            // Example: mLastAngle 370.6 truncates to 370, and 370 % 360 gives 10; target area 5
            // gives 67.5, so detal is 57.5.
            int i = ((int)mLastAngle) % 360;

            float target = GetTargetAngle(mStopTarget);
            float detal = (target - i);

            if(detal < 0f)
                detal = 360f - detal;

            // Total turn for the slow-down is the configured StopDuringAngle plus the offset
            // needed to end on the target sector.
            float draw = mManager.StopDuringAngle + detal;
            TimeSpan t = Singleton<RefreshTimer>.inst.GetSyncTime() - mSlowDownPassTime;
            
            
            mWheel.RunSlowDown((float)t.TotalSeconds, mManager.StopDuring, mLastAngle, draw);

            // After StopDuring seconds the arrow snaps to its final angle and the winning area is
            // highlighted. Entering Stop refreshes the buttons and records mStopTime, which sets
            // the ten-draw pause.
            if (t.TotalSeconds >= mManager.StopDuring)
            {
                mWheel.Stop(mLastAngle + draw);
                
                SelectTarget(mStopTarget);
                ChangeArrowState(ArrowState.Stop);
            }
        }
    }

    /// <summary>
    /// Masks every reward item, marking only the one whose Area equals target. Passing -1 turns
    /// every mask off unless an item has Area -1. In advanced mode a hit also plays a cheer sound.
    /// </summary>
    void SelectTarget(int target)
    {
        for (int i = 0; i < mRewardsParent.childCount; i++)
        {
            ListItem_DrawRewardItem li = mRewardsParent.GetChild(i).GetComponent<ListItem_DrawRewardItem>();
            bool advanced = false;
            if (mState == State.Advanced)
                advanced = true;
            if (li.Area == target)
            {
                if (advanced)
                {
                    SOUND.PlaySound("Sound/system/jjc_huanhu");
                }
                li.EnableMask(true, advanced);
            }
            else
            {
                li.EnableMask(false, advanced);
            }
        }
    }

    /// <summary>
    /// Swaps arrow and switch art to match the mode and reloads the eight-sector rewards from the
    /// mode's list.
    /// </summary>
    public void UpdateInfo()
    {
        UpdateBtn();
        if (mState == State.Normal)
        {
            mSprites["Arrow"].spriteName = "draw_arrow";
            mSprites["SwitchBtn"].spriteName = "circle_center";
            mSprites["SwitchBtnBg"].spriteName = "greBg";

            UpdateRewards(mManager.DiamondNormalList);
        }
        else if (mState == State.Advanced)
        {
            mSprites["Arrow"].spriteName = "draw_arrow1";
            mSprites["SwitchBtn"].spriteName = "circle_center1";
            mSprites["SwitchBtnBg"].spriteName = "redBg";
            UpdateRewards(mManager.DiamondAdvancedList);
        }
    }

    /// <summary>
    /// Resets the panel for a fresh visit: clears the ten-draw counter, stops and zeroes the arrow,
    /// refreshes text and rewards, then enables OnUpdate.
    /// </summary>
    public void Init(State state = State.Normal)
    {
        mState = state;
        mRestTenTime = 0;
        mArrowState = ArrowState.Stop;
        mArrow.localEulerAngles = Vector3.zero;
        UpdateInfo();
        UpdateTime();
        mInit = true;
        SelectTarget(-1);
    }

    void UpdateTime()
    {
        // Dates print as year-month-day, seven spaces, then 24-hour time.
        string st = mManager.DiamondStartTime.ToString("yyyy-MM-dd"+ "       " + "HH:mm:ss");
        string et = mManager.DiamondEndTime.ToString("yyyy-MM-dd" + "       " + "HH:mm:ss");

        mLabels["Time"].text = string.Format(TEXT.LABEL("DrawActivityTime"), st, et);
    }

    /// <summary>
    /// In normal mode, a DiamondNorSingleTime of 1 shows the green free look; otherwise the price
    /// comes from the per-count table.
    /// </summary>
    void UpdateSingelBtn()
    {
        GameObject freeText = mSprites["Single"].transform.FindChild("Free").gameObject;
        GameObject payText = mSprites["Single"].transform.FindChild("Pay").gameObject;
        if (mManager.DiamondNorSingleTime == 1)
        {
            mSprites["Single"].spriteName = "tip_btn_green";
            
            freeText.SetActive(true);
            payText.SetActive(false);
        }
        else
        {
            mSprites["Single"].spriteName = "btn_new_red";
            freeText.SetActive(false);
            payText.SetActive(true);
            // The price is looked up by the current single-draw count, falling back to
            // DiamondNormalCost when that count has no entry.
            if (mManager.DiamondNormalSingle.ContainsKey(mManager.DiamondNorSingleTime))
                mLabels["Single"].text = mManager.DiamondNormalSingle[mManager.DiamondNorSingleTime].ToString();
            else
                mLabels["Single"].text = mManager.DiamondNormalCost.ToString();
        }
        mLabels["Ten"].text = mManager.DiamondTenNormalCost.ToString();
    }

    /// <summary>
    /// Advanced mode has no free state: it always shows the paid look and a price from the advanced
    /// per-count table or its fallback.
    /// </summary>
    void UpdateAdvancedSingleBtn()
    {
        GameObject freeText = mSprites["Single"].transform.FindChild("Free").gameObject;
        GameObject payText = mSprites["Single"].transform.FindChild("Pay").gameObject;
        mSprites["Single"].spriteName = "btn_new_red";
        freeText.SetActive(false);
        payText.SetActive(true);
        if (mManager.DiamondAdvancedSingle.ContainsKey(mManager.DiamondAdvSingleTime))
            mLabels["Single"].text = mManager.DiamondAdvancedSingle[mManager.DiamondAdvSingleTime].ToString();
        else
            mLabels["Single"].text = mManager.DiamondAdvancedCost.ToString();
        mLabels["Ten"].text = mManager.DiamondTenAdvancedCost.ToString();
    }

    /// <summary>
    /// Sets the description and the switch-button marker for the current mode, then refreshes the
    /// single and ten prices.
    /// </summary>
    void UpdateBtn()
    {
        if (mState == State.Normal)
        {
            mLabels["Dec"].text = TEXT.LABEL("DiamondNormalLucky");
            // The marker shows in normal mode only when diamonds strictly exceed the advanced
            // single cost; in advanced mode it shows when DiamondNorSingleTime is 1.
            if (PLAYER.Currrencise[CurrenciesType.Diamond] > mManager.DiamondAdvancedCost)
            {
                SetSwitchEvent(true);
            }
            else
            {
                SetSwitchEvent(false);
            }
            UpdateSingelBtn();
        }
        else if (mState == State.Advanced)
        {
            mLabels["Dec"].text = TEXT.LABEL("DiamondAdvLucky");
            if (mManager.DiamondNorSingleTime == 1)
            {
                SetSwitchEvent(true);
            }
            else
            {
                SetSwitchEvent(false);
            }
            UpdateAdvancedSingleBtn();
        }
    }

    /// <summary>
    /// Assigns list[i] to the i-th child, so the list needs at least as many entries as there are
    /// children.
    /// </summary>
    void UpdateRewards(List<LuckyDrawRewardInfo> list)
    {
        for (int i = 0; i < mRewardsParent.childCount; i++)
        {
            ListItem_DrawRewardItem li = mRewardsParent.GetChild(i).GetComponent<ListItem_DrawRewardItem>();
            li.UpdateInfo(list[i]);
        }
    }

   

    /// <summary>
    /// Asks for the opposite mode's list: 3 (Normal) from advanced, 4 (Advanced) from normal.
    /// </summary>
    void OnSwitchClick(GameObject go)
    {
        if (CheckOperation() == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else {
            if (mState == State.Advanced)
            {
                mManager.RequestRewardsList(3);
            }
            else if (mState == State.Normal)
            {
                mManager.RequestRewardsList(4);
            }
        }
    }

    /// <summary>
    /// The balance check uses &lt;, so a balance equal to the cost is enough.
    /// </summary>
    void OnStartTenClick(GameObject go)
    {
        if (CheckOperation() == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            int cost = 0;
            if (mState == State.Normal)
            {
                cost = mManager.DiamondTenNormalCost;
            }
            else if (mState == State.Advanced)
            {
                cost = mManager.DiamondTenAdvancedCost;
            }

            if (PLAYER.Currrencise[CurrenciesType.Diamond] < cost)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"),"MESSAGE_PAY","MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
                return;
            }
            // The counter is set before starting, so CheckOperation reports busy for the whole
            // ten-draw sequence.
            mRestTenTime = 10;
            ChangeArrowState(ArrowState.Start, true);

        }
    }

    /// <summary>
    /// The cost is picked the same way the single button's label is, so the check matches the price
    /// shown.
    /// </summary>
    void OnStartClick(GameObject go)
    {
        if (CheckOperation() == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            int cost = 0;
            if (mState == State.Normal)
            {
                if (mManager.DiamondNormalSingle.ContainsKey(mManager.DiamondNorSingleTime))
                    cost = mManager.DiamondNormalSingle[mManager.DiamondNorSingleTime];
                else
                    cost = mManager.DiamondNormalCost;
            }
            else if (mState == State.Advanced)
            {
                if (mManager.DiamondAdvancedSingle.ContainsKey(mManager.DiamondAdvSingleTime))
                    cost = mManager.DiamondAdvancedSingle[mManager.DiamondAdvSingleTime];
                else
                    cost = mManager.DiamondAdvancedCost;
            }

            if (PLAYER.Currrencise[CurrenciesType.Diamond] < cost)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY","MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
                return;
            }

            ChangeArrowState(ArrowState.Start);

        }
    }

    /// <summary>
    /// Rotates the arrow about -z by speed degrees per second, scaled by the frame time.
    /// </summary>
    void ArrowRouting(float speed)
    {
        mArrow.Rotate(new Vector3(0, 0, -1) * speed * Time.deltaTime);
    }

    void OnCloseClick(GameObject go)
    {
        if (CheckOperation() == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            mInit = false;
            this.SetVisible(false, false);
            UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
        }
    }

    /// <summary>
    /// Busy while the arrow is moving or ten-draw spins remain; the click handlers then show the
    /// processing message instead.
    /// </summary>
    bool CheckOperation()
    {
        return mArrowState != ArrowState.Stop || mRestTenTime > 0;
    }
    void OnRechargeNow(GameObject go)
    {
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true, false);
    }

    /// <summary>
    /// Called with the winning area; it stores the area, counts down a ten-draw spin and begins the
    /// stop sequence.
    /// </summary>
    public void StopRouting(int target)
    {
        mStopTarget = target;
        if (mRestTenTime > 0)
            mRestTenTime--;

        ChangeArrowState(ArrowState.MoveToOpposite);
    }

    /// <summary>
    /// Maps the 0–360 z angle into -180..180, for example 270 becomes -90.
    /// </summary>
    float GetCurAngle()
    {
        float angle = mArrow.localEulerAngles.z;
        if (angle > 180)
            angle = angle - 360;
        return angle;
    }

    /// <summary>
    /// Maps areas to sector centres 45 degrees apart, shifted half a turn: area 5 gives 67.5, area
    /// 0 gives 202.5, area 3 gives 337.5.
    /// </summary>
    float GetTargetAngle(int area)
    {
        float angle = 0;
        if (area >= 4)
        {
            angle = (area - 4) * 45 + 22.5f;
        }
        else
        {
            angle = (area + 4) * 45 + 22.5f;
        }
        return angle;
    }

    /// <summary>
    /// Started with StartDuring - 1, so the result is requested one second before the fast-spin
    /// phase ends.
    /// </summary>
    IEnumerator SendRequestDelay(float delay,bool isTen)
    {
        yield return new WaitForSeconds(delay);
        mManager.RequestStartReward((int)mState,isTen);
    }

    IEnumerator SlowDownDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ChangeArrowState(ArrowState.SlowDown);
    }

    /// <summary>
    /// Applies the entry actions of each state; isTen is used only by Start, to tag the reward
    /// request.
    /// </summary>
    void ChangeArrowState(ArrowState state,bool isTen =false)
    {
        mArrowState = state;
        if (mArrowState == ArrowState.Start)
        {
            SelectTarget(-1);
            mStartTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            mSlowDownPassAngle = 0;
            StartCoroutine(SendRequestDelay(mManager.StartDuring-1, isTen));
        }
        else if (mArrowState == ArrowState.Stop)
        {
            UpdateBtn();
            mStopTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        }
        else if (mArrowState == ArrowState.SlowDown)
        {
            mSlowDownPassAngle = 0;
            mSlowDownPassTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            mLastAngle = -mArrow.transform.eulerAngles.z;
            mSlowDownSpeed = mManager.StartSpeed;
        }

    }

    /// <summary>
    /// Defers a reward-list update until the arrow stops or 10 seconds of sync time pass. If the
    /// arrow is already stopped, it runs at once.
    /// </summary>
    public IEnumerator DelayUpdateRewardList(int type)
    {
        DateTime startTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        while(mArrowState != ArrowState.Stop)
        {
            yield return null;
            TimeSpan t = Singleton<RefreshTimer>.inst.GetSyncTime() - startTime;
            if (t.TotalSeconds >= 10)
                break;
        }
        mManager.OnUpdateRewardList(type);
    }

    /// <summary>
    /// Holds the obtained-reward popup until the spin ends, with the same 10-second limit.
    /// </summary>
    public IEnumerator ShowRewardDelay(string str)
    {
        DateTime startTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        while (mArrowState != ArrowState.Stop)
        {
            yield return null;
            TimeSpan t = Singleton<RefreshTimer>.inst.GetSyncTime() - startTime;
            if (t.TotalSeconds >= 10)
                break;
        }
        UI.FloatingBox(string.Format(TEXT.MESSAGE("LuckyObtain"), str), 100, default(Color), 400, "UI", "Sound/system/reward_get");
    }


    public void SetSwitchEvent(bool enable)
    {
        mSprites["Switch"].transform.FindChild("event").GetComponent<UISprite>().enabled = enable;
    }

    /// <summary>
    /// Shows messages from the last value the dictionary yields to the first, reusing existing rows
    /// before creating new ones. Example: with 3 rows and 5 messages, 3 rows are reused and 2 are
    /// created; with 2 messages, the third row is hidden.
    /// </summary>
    public void OnRefreshMsg(Dictionary<int,LuckDrawMsg> src)
    {
        int index = 0;
        int count = mTable.transform.childCount;

        List<LuckDrawMsg> msgs = new List<LuckDrawMsg>();
        foreach(LuckDrawMsg msg in src.Values)
        {
            msgs.Add(msg);
        }
    
        for(int i = msgs.Count-1 ; i>= 0;i--)
        {
            LuckDrawMsg data = msgs[i];
            ListItem_LuckyDrawReward li = null;
            if (index < count)
            {
                li = mTable.transform.GetChild(index).GetComponent<ListItem_LuckyDrawReward>();
            }
            else
            {
                li = UI.CreateListItem<ListItem_LuckyDrawReward>(mTable.transform);
            }
            li.gameObject.SetActive(true);
            li.UpdateInfo(data);
            index++;
        }
        // count was taken before any rows were created, so only pre-existing rows beyond the
        // message count are hidden.
        for (; index < count; index++)
        {
            mTable.transform.GetChild(index).gameObject.SetActive(false);
        }
        mTable.Reposition();
    }

    private Dictionary<int, ListItem_LuckyDrawReward> mRechargeMsg = new Dictionary<int, ListItem_LuckyDrawReward>();
}
