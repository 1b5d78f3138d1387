/*
 * Drives a lucky-draw wheel panel with a normal and an advanced mode, each with its own reward
 * list, cost text and remaining draw count read from the shared LuckDraw manager. A spin runs as a
 * small state machine stepped each frame in OnUpdate. Start spins fast and, through a delayed
 * coroutine, asks the manager for a result. StopRouting then receives the winning area and sets
 * MoveToOpposite, which becomes SlowDown on the next frame; SlowDown eases the wheel onto the
 * target and returns to Stop. In auto mode a new spin begins once AutoDetal seconds have passed
 * since the last stop, until the mode's draw count runs out; Init must run before OnUpdate does
 * anything, and closing clears that flag again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;


public class Panel_LuckyDraw : IPanel
{
    /// <summary>
    /// The numeric values 1 and 2 are sent as the draw type in SendRequestDelay.
    /// </summary>
    public enum State
    {
        Normal = 1,
        Advanced = 2,
    }

    public enum ArrowState
    {
        Stop = 0,
        Start = 1,
        MoveToOpposite = 2,
        SlowDown = 3,
    }

    State mState = State.Normal;

    Dictionary<int, ListItem_LuckyDrawReward> mRechargeMsg = new Dictionary<int, ListItem_LuckyDrawReward>();

    ArrowState mArrowState;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    LuckDraw mManager;

    UITable mTable;
    Transform mRewardsParent;

    Transform mArrow;
    UISprite mArrowMask;

    bool mAuto;
    /// <summary>
    /// mStartTime times the fast phase; mStopTime is the reference point for the auto-spin wait.
    /// </summary>
    DateTime mStartTime;
    DateTime mStopTime;

    float mSlowDownPassAngle;
    DateTime mSlowDownPassTime;
    /// <summary>
    /// Negated wheel z angle captured when SlowDown begins; both the slow phase and the final stop
    /// are measured from it.
    /// </summary>
    float mLastAngle;
    float mSlowDownSpeed;

    /// <summary>
    /// Gate for OnUpdate, set at the end of Init and cleared by OnCloseClick.
    /// </summary>
    bool mInit;
    int mStopTarget;
    float mStopAngle;
    float[] mStopRange = new float[2];
    float[] mOppositeRange = new float[2];

    bool mBeginSlow;

    private SpinWheel mWheel;

    public State StateInfo { get { return mState; } }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_LuckyDraw>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Recharge"].gameObject).onClick = OnRechargeNow;
        UIEventListener.Get(mSprites["Start"].gameObject).onClick = OnStartClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Switch"].gameObject).onClick = OnSwitchClick;

        mRewardsParent = transform.Find("Sprite/Rewards");
        mArrow = transform.Find("Sprite/Arrow");
        mTable = transform.Find("Reward/ScrollView/Grid").GetComponent<UITable>();

        mManager = LuckDraw.Inst;
        mWheel = mArrow.GetComponent<SpinWheel>();
    }

    protected override void OnUpdate()
    {
        if (mInit == false)
        {
            return;
        }

        float angle = GetCurAngle();

        if (mAuto && mArrowState == ArrowState.Stop)
        {
            // Auto mode continues only while the current mode still has draws left; otherwise it
            // switches itself off and relabels the start button.
            if ((mState == State.Normal && mManager.NormalRestTime > 0) || (mState == State.Advanced && mManager.AdvancedRestTime > 0))
            {
                TimeSpan ts = Singleton<RefreshTimer>.inst.GetSyncTime() - mStopTime;

                // Example: with AutoDetal 3, the next spin starts on the first frame at least 3
                // seconds after the last stop, or after UpdateInfo last reset mStopTime.
                if (ts.TotalSeconds >= mManager.AutoDetal)
                {
                    mStartTime = Singleton<RefreshTimer>.inst.GetSyncTime();
                    ChangeArrowState(ArrowState.Start);
                    mStopTime = Singleton<RefreshTimer>.inst.GetSyncTime();
                }
            }
            else
            {
                mAuto = false;
                UpdateBtn();
            }
        }

        if (mArrowState == ArrowState.Start)
        {
            TimeSpan ts = Singleton<RefreshTimer>.inst.GetSyncTime() - mStartTime;

            // RunFast gets elapsed seconds plus the configured duration and total angle, so the
            // wheel position follows time since start rather than per-frame deltas.
            mWheel.RunFast((float)ts.TotalSeconds, mManager.StartDuring, mManager.StartTotalAngle);
        }
        else if (mArrowState == ArrowState.MoveToOpposite)
        {
            // MoveToOpposite animates nothing here; it lasts one frame and then switches to
            // SlowDown, which captures the current angle.
            ChangeArrowState(ArrowState.SlowDown);
        }
        else if (mArrowState == ArrowState.SlowDown)
        {
            int currentAngle = (int)mLastAngle % 360;
            float targetAngle = GetTargetAngle(mStopTarget);

            float diff = targetAngle - currentAngle;

            if (diff < 0)
                diff = 360 - diff;

            // Total slow-phase travel is a fixed extra sweep plus the gap to the target sector's
            // centre, e.g. StopDuringAngle 720, current 100 and target 292.5 give 912.5 degrees.
            float passAngle = mManager.StopDuringAngle + diff;

            TimeSpan ts = Singleton<RefreshTimer>.inst.GetSyncTime() - mSlowDownPassTime;

            mWheel.RunSlowDown((float)ts.TotalSeconds, mManager.StopDuring, mLastAngle, passAngle);

            // After StopDuring seconds the wheel is set to its exact final angle, the winning item
            // is marked, and entering Stop records mStopTime for auto mode.
            if (ts.TotalSeconds >= mManager.StopDuring)
            {

                mWheel.Stop(mLastAngle + passAngle);
                SelectTarget(mStopTarget);
                ChangeArrowState(ArrowState.Stop);
            }
        }
    }

    float GetPassAngle(float before, float after)
    {
        if (after < before)
        {
            return after - before;
        }
        else  if (after > before)
        {
            float a = 360 - after;
            float b = before;

            return a + b;
        }

        return 0;
    }






    /// <summary>
    /// Calls EnableMask(true) on the item whose Area equals target and EnableMask(false) on all
    /// others; in Advanced mode the effect flag is passed to every item and the cheer sound plays
    /// on a match. Passing -1 clears the selection unless an item's Area is -1.
    /// </summary>
    void SelectTarget(int target)
    {
        for (int i = 0; i < mRewardsParent.childCount; i++)
        {
            ListItem_DrawRewardItem item = mRewardsParent.GetChild(i).GetComponent<ListItem_DrawRewardItem>();

            bool hasEffect = false;

            if (mState == State.Advanced)
                hasEffect = true;

            if (item.Area == target)
            {
                if (hasEffect)
                {
                    SOUND.PlaySound("Sound/system/jjc_huanhu");
                }
                item.EnableMask(true, hasEffect);
            }
            else
            {
                item.EnableMask(false, hasEffect);
            }
        }
    }

    /// <summary>
    /// 如果我停完了等10几秒，幸运抽奖还没有结束，那么物品获得信息会直接出来，体验不好。所以，需要延迟获得物品通知。
    /// </summary>
    public IEnumerator ShowRewardDelay(string str)
    {
        // Checks once per frame and stops waiting when the wheel stops or after 10 seconds,
        // whichever comes first, then shows the obtained-item message.
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

        while (this.mArrowState != ArrowState.Stop && (Singleton<RefreshTimer>.inst.GetSyncTime() - now).TotalSeconds < 10)
        {
            yield return null;
        }
        UI.FloatingBox(string.Format(TEXT.MESSAGE("LuckyObtain"), str), 100, default(Color), 400, "UI", "Sound/system/reward_get");


    }

    /// <summary>
    /// Refreshes the button, the cost and gap texts, the mode-specific arrow and switch sprites,
    /// and the reward slots for the current mode.
    /// </summary>
    public void UpdateInfo()
    {
        UpdateBtn();

        if (mState == State.Normal)
        {
            mLabels["Dec"].text = string.Format(TEXT.LABEL("DrawDec"), mManager.NormalAddCost);
            mLabels["Diff"].text = string.Format(TEXT.LABEL("DrawDiffToNext"), mManager.NormalDiffToNext);

            mSprites["Arrow"].spriteName = "draw_arrow";
            mSprites["SwitchBtn"].spriteName = "circle_center";

            UpdateRewards(mManager.NormalList);
        }
        else if (mState == State.Advanced)
        {
            mLabels["Dec"].text = string.Format(TEXT.LABEL("DrawDec"), mManager.AdvancedAddCost);
            mLabels["Diff"].text = string.Format(TEXT.LABEL("DrawDiffToNext"), mManager.AdvancedDiffToNext);

            mSprites["Arrow"].spriteName = "draw_arrow1";
            mSprites["SwitchBtn"].spriteName = "circle_center1";

            UpdateRewards(mManager.AdvancedList);
        }

        if (mArrowState == ArrowState.Stop && mAuto)   //刷新了物品 也要重置下时间
        {
            mStopTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        }
    }

    /// <summary>
    /// Resets to a stopped, non-auto state with the arrow at zero rotation for the given mode, then
    /// enables per-frame updates; OnSwitchClick also uses it to change modes.
    /// </summary>
    public void Init(State state = State.Normal)
    {
        mState = state;
        mAuto = false;
        mArrowState = ArrowState.Stop;
        mArrow.localEulerAngles = Vector3.zero;

        UpdateInfo();
        UpdateTime();

        mInit = true;

        SelectTarget(-1);
    }

    void UpdateTime()
    {
        string strStart = mManager.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
        string strEnd = mManager.EndTime.ToString("yyyy-MM-dd HH:mm:ss");

        mLabels["Time"].text = string.Format(TEXT.LABEL("DrawActivityTime"), strStart, strEnd);
    }

    void UpdateBtn()
    {
        // Stays -1 only if mState is neither defined mode.
        int restTime = -1;
        if (mState == State.Normal)
        {
            restTime = mManager.NormalRestTime;
        }
        else if (mState == State.Advanced)
        {
            restTime = mManager.AdvancedRestTime;
        }

        if (mAuto)
        {
            // The localized prefix is followed by the remaining count and a fixed closing suffix.
            mLabels["Start"].text = TEXT.LABEL("DrawStopAuto") + restTime + "次)";
        }
        else
        {
            mLabels["Start"].text = TEXT.LABEL("DrawStartAuto") + restTime + "次)";
        }
    }

    void UpdateRewards(List<LuckyDrawRewardInfo> list)
    {
        // Fills each child slot from list at the same index, so list must hold at least as many
        // entries as mRewardsParent has children.
        for (int i = 0; i < mRewardsParent.childCount; i++)
        {
            ListItem_DrawRewardItem item = mRewardsParent.GetChild(i).GetComponent<ListItem_DrawRewardItem>();

            item.UpdateInfo(list[i]);
        }
    }

    void OnSwitchClick(GameObject go)
    {
        // Mode switching and closing are both refused while a spin is in progress.
        if (mArrowState != ArrowState.Stop)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (mState == Panel_LuckyDraw.State.Advanced)
        {
            Init(Panel_LuckyDraw.State.Normal);
        }
        else if (mState == Panel_LuckyDraw.State.Normal)
        {
            Init(Panel_LuckyDraw.State.Advanced);
        }
    }

    void OnStartClick(GameObject go)
    {
        // The button toggles auto mode; turning it off mid-spin lets the current spin finish but
        // prevents the next one.
        mAuto = !mAuto;

        UpdateBtn();

        // A spin can only start from Stop. With no draws left, a notice is shown and mAuto stays
        // true until OnUpdate turns it off on the next frame.
        if (mArrowState == ArrowState.Stop && mAuto)
        {
            bool success = true;
            
            if (mState == State.Normal && mManager.NormalRestTime <= 0)
            {
                success = false;
            }
            else if(mState == State.Advanced && mManager.AdvancedRestTime <= 0)
            {
                success = false;
            }

            if (success == false)
            {
                UI.FloatingBox(TEXT.MESSAGE("LuckyRewardNotEnough"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else
            {
                ChangeArrowState(ArrowState.Start);
            }
        }
    }

    void ArrowRouting(float speed)
    {
        mArrow.Rotate(new Vector3(0, 0, -1) * speed * Time.deltaTime);
    }
    
    void OnCloseClick(GameObject go)
    {
        if (mArrowState != ArrowState.Stop)
        {
            UI.FloatingBox(TEXT.MESSAGE("LuckyProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // Clearing mInit stops OnUpdate until Init runs again.
        mInit = false;
        SetVisible(false, false, false);
    }

    void OnRechargeNow(GameObject go )
    {
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true, false, false);
    }

    /// <summary>
    /// Entry point for the draw result: it stores the winning area, computes its sector and the
    /// opposite sector, and hands off to the slow-down sequence.
    /// </summary>
    public void StopRouting(int target)
    {
        mStopTarget = target;

        GetTargetAngle(mStopTarget, out mStopRange[0], out mStopRange[1]);
        GetOppositePos(target);
        ChangeArrowState(ArrowState.MoveToOpposite);
    }

    void GetOppositePos(int target)
    {
        // Areas act as eight 45-degree sectors, so the opposite one is four areas away, e.g. 2
        // maps to 6 and 5 maps to 1.
        int opposite = -1;
        
        if (target < 4)
        {
            opposite = target + 4;
        }
        else
        {
            opposite = target - 4;
        }

        GetTargetAngle(opposite, out mOppositeRange[0], out mOppositeRange[1]);
    }

    float GetCurAngle()
    {
        // Converts Unity's 0 to 360 Euler angle into -180 to 180, e.g. 270 becomes -90.
        float angle = mArrow.localEulerAngles.z;

        if (angle > 180)
        {
            angle -= 360;
        }

        return angle;
    }

    void GetTargetAngle(int area, out float begin, out float end, float delta = 10)
    {
        float minus = 180;

        // Sector edges start at 180 degrees and step back 45 degrees per area, then each edge is
        // pulled inward by delta, e.g. area 1 gives 135 and 90, narrowed to 125 and 100.
        begin = minus - area * 45;
        end = minus - (area + 1) * 45;

        if (end > begin)
        {
            begin = begin + delta;
            end = end - delta;
        }
        else
        {
            begin = begin - delta;
            end = end + delta;
        }

        
    }

    /// <summary>
    /// Returns the sector centre shifted by half a turn, e.g. area 5 gives 67.5 and area 2 gives
    /// 292.5.
    /// </summary>
    float GetTargetAngle(int area)
    {
        float target = 0;

        if (area >= 4)
        {
            target = (area - 4) * 45 + 22.5f;
        }
        else
        {
            target = (area + 4) * 45 + 22.5f;
        }

        return target;
    }

    IEnumerator SendRequestDelay( float delay )
    {
        // Sends the server request one second before the configured fast-spin duration ends, using
        // the mode value as the draw type.
        yield return new WaitForSeconds(delay);

        mManager.RequestStartReward((int)mState);
    }

    IEnumerator SlowDownDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        ChangeArrowState(ArrowState.SlowDown);
    }

    void ChangeArrowState(ArrowState state)
    {
        mArrowState = state;

        if (mArrowState == ArrowState.Start)
        {
            // Start clears the previous highlight and restarts the fast-phase clock.
            SelectTarget(-1);

            mStartTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            mSlowDownPassAngle = 0;

            StartCoroutine(SendRequestDelay(mManager.StartDuring - 1));
        }
        else if (mArrowState == ArrowState.MoveToOpposite )
        {
        }
        else if (mArrowState == ArrowState.SlowDown)
        {
            mSlowDownPassAngle = 0;
            mSlowDownPassTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            // The negated world z angle becomes the base to which RunSlowDown and Stop add the
            // pass angle.
            mLastAngle = -mArrow.transform.eulerAngles.z;

            mSlowDownSpeed = mManager.StartSpeed;
        }
        else if (mArrowState == ArrowState.Stop)
        {
            mStopTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        }
    }

    public IEnumerator DelayUpdateRewardList( int type )
    {
        // Uses the same wait as ShowRewardDelay, so the manager's reward list update is held back
        // until the wheel stops or 10 seconds pass.
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

        while (this.mArrowState != ArrowState.Stop && (Singleton<RefreshTimer>.inst.GetSyncTime() - now).TotalSeconds < 10)
        {
            yield return null;
        }
        mManager.OnUpdateRewardList(type);


    }

    public void SetSwitchEvent(bool enable)
    {
        // Shows or hides the marker sprite on the switch button's child named event.
        mSprites["Switch"].transform.FindChild("event").GetComponent<UISprite>().enabled = enable;
    }

    public void OnRefreshMsg( Dictionary<int, LuckDrawMsg> src )
    {
        int index = 0;
        int total = mTable.transform.childCount;

        List<LuckDrawMsg> list = new List<LuckDrawMsg>();

        foreach (LuckDrawMsg msg in src.Values)
        {
            list.Add(msg);
        }

        // Messages are walked from last to first in the dictionary's enumeration order and hidden
        // ones are skipped. Each shown message fills the next row, reusing existing rows, creating
        // extra ones, and deactivating any left over; e.g. 3 rows and 5 shown messages reuse 3 and
        // create 2, while 1 shown message hides 2.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            LuckDrawMsg msg = list[i];

            if (msg.Show == false)
            {
                continue;
            }
            
            ListItem_LuckyDrawReward reward = null;

            if (index < total)
            {
                reward = mTable.transform.GetChild(index).GetComponent<ListItem_LuckyDrawReward>();
            }
            else
            {
                reward = UI.CreateListItem<ListItem_LuckyDrawReward>(mTable.transform);
            }

            reward.gameObject.SetActive(true);
            reward.UpdateInfo(msg);
            
            index++;
        }

        for (; index < total; index++ )
        {
            mTable.transform.GetChild(index).gameObject.SetActive(false);
        }

        mTable.Reposition();
    }
}
