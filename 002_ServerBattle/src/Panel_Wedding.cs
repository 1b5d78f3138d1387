/*
 * Runs the live wedding-ceremony screen. Each frame, OnUpdate asks WeddingManager for the current
 * stage, sub-stage and remaining time at the synced server clock. It rebuilds the top labels and
 * the bottom-right choice box only when the stage or sub-stage changes, and updates countdowns and
 * the host or guest choice area every frame. Host and guest clicks set flags that ShowHostPanel
 * and ShowGuestPanel read, and those flags reset on each stage change. Barrage messages move from
 * the manager's shared queue into per-line channel lists, where they are spawned as widgets and
 * scrolled left until they are removed. OnAwake and then OnOpen must run before the first update,
 * because they set the element and manager references.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Panel_Wedding : IPanel
{
    /// <summary>
    /// Labels and sprites under this panel, found by UI.GetUIElement and indexed by short keys such
    /// as "TopLeft" or "GuestSelect1". Indexing a key that is not present throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// False only while CalcCurState reports "Unavailable"; PreparePanel then replaces the top text
    /// with the schedule.
    /// </summary>
    private bool isWeddingInProgress;
    /// <summary>
    /// Schedule text from GetStartTimeList, read on each OnOpen and shown in the
    /// "WeddingUnavailable" label.
    /// </summary>
    private string timeList;
    private Transform HostPanel;
    private Transform GuestPanel;
    /// <summary>
    /// Set by the guest and host clicks and cleared on every stage or sub-stage change in OnUpdate,
    /// so a choice is offered once per sub-stage.
    /// </summary>
    private bool isGuestButtonPressed;
    private bool isHostButtonPressed;
    /// <summary>
    /// Keeps the host item panel from being initialised more than once within the same sub-stage.
    /// </summary>
    private bool isItemInitFinished;
    /// <summary>
    /// DateTime.MinValue means not computed yet. It is reset only in OnAwake, so after
    /// SetPanelContent fills it the start and end times stay fixed for this panel object.
    /// </summary>
    private DateTime weddingStartTime;
    private DateTime weddingEndTime;
    WeddingManager weddingManager;
    Transform effControl;
    /// <summary>
    /// Costs of the current guest choices, in the same order as GuestSelect1 to GuestSelect3.
    /// ShowGuestPanel fills it and OnClickGuest reads it.
    /// </summary>
    string[] audienceGiftCost;
    Transform barrageChannel;
    /// <summary>
    /// The last barrage text and the time it was sent, used to refuse repeated texts and sends that
    /// come too soon.
    /// </summary>
    string previousSentContent;
    private System.DateTime previousSentTime;
    /// <summary>
    /// These start as empty and -1 so the first OnUpdate normally sees a change and builds the
    /// panel.
    /// </summary>
    private string previousState = string.Empty;
    private int previousSubState = -1;

    /// <summary>
    /// Registers the panel, caches its elements and wires the click handlers. It also places the
    /// Top and Bottom groups relative to the screen edges that UIAdapterUtil reports.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Wedding>(this);
        //Init Attribute
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        HostPanel = transform.Find("Bottom/Sprite_BottomRight/Host");
        GuestPanel = transform.Find("Bottom/Sprite_BottomRight/Guest");
        UIEventListener.Get(mSprites["GuestSelect1"].gameObject).onClick = OnClickGuest;
        UIEventListener.Get(mSprites["GuestSelect2"].gameObject).onClick = OnClickGuest;
        UIEventListener.Get(mSprites["GuestSelect3"].gameObject).onClick = OnClickGuest;
        UIEventListener.Get(mSprites["HostSelect"].gameObject).onClick = OnClickHost;

        Vector3 topPos = transform.Find("Top").transform.position;
        // Top is placed 360 units below the reported screen top, whatever its position in the
        // prefab.
        topPos.y = UIAdapterUtil.GetTop() - 360;
        transform.Find("Top").transform.position = topPos;

        Vector3 buttomPos = transform.Find("Bottom").transform.position;
        // Bottom keeps its prefab y as an offset. With GetBottom() at -640 and a prefab y of -300,
        // the new y is -640 + (-300 + 360) = -580.
        buttomPos.y = UIAdapterUtil.GetBottom() + (buttomPos.y + 360);
        transform.Find("Bottom").transform.position = buttomPos;

        weddingStartTime = DateTime.MinValue;

        barrageChannel = transform.Find("Middle/Channel");
        UIEventListener.Get(mSprites["SendBtn"].gameObject).onClick = OnClickSendBarrage;

        UIEventListener.Get(mSprites["Firework"].gameObject).onClick = OnClickSendFirework;
        effControl = mSprites["BottomMiddle"].transform.Find("Toggle_EffMask");
        UIEventListener.Get(effControl.gameObject).onClick = OnToggle_EffMask;
    }

    /// <summary>
    /// Refreshes the manager reference and the schedule text. It hides the reward and choice areas
    /// until a stage shows them, and resets the barrage system, the send history and the effect
    /// toggle.
    /// </summary>
    protected override void OnOpen()
    {
        weddingManager = WeddingManager.inst;
        timeList = weddingManager.GetStartTimeList();
        SetSpriteState("RewardDiamond",false);
        SetSpriteState("BottomRight",false);
        weddingManager.InitBarrageSystem();
        InitInputField();
        InitEffectControl();
    }

    void InitEffectControl()
    {
        // Effects are switched on at every open. The "Off" sprite is shown while effects are on,
        // the same pairing that OnToggle_EffMask uses.
        weddingManager.isEffectOn = true;
        mSprites["Off"].enabled = weddingManager.isEffectOn;
        mSprites["On"].enabled = !weddingManager.isEffectOn;
    }

    protected override void OnUpdate()
    {
        DateTime currentTime = RefreshTimer.inst.GetSyncTime();
        int remainTime;
        // CalcCurState returns the state, the sub-state and the formatted remaining time as
        // strings, plus an int through its out value. That int is what SetPanelContent receives as
        // its weddingNo argument.
        string[] curData = weddingManager.CalcCurState(currentTime, out remainTime);
        string state = curData[0];
        int subState =ZALVEROUtil.ToInt(curData[1]);
        string remainTime_string = curData[2];
        // Runs once per stage step. It clears the click flags and closes an open host item panel
        // so the new step starts with no choice made, then sets the labels that do not change
        // within the step.
        if(previousState != state || previousSubState != subState)
        {
            isGuestButtonPressed = false;
            isHostButtonPressed = false;
            isItemInitFinished = false;

            if(UI.IsPanelVisible<Panel_WeddingSelectHostItem>())
            {
                UI.GetPanel<Panel_WeddingSelectHostItem>().Close();
            }
            SetPanelContent(state, subState, remainTime);

        }

        // These are recorded after the comparison, so the next frame compares against this frame.
        previousState = state;
        previousSubState = subState;
        isWeddingInProgress = true;
        if (state == "Unavailable")
        {
            isWeddingInProgress = false;
        }

        // Runs every frame after the flag is set, so the "Unavailable" text overrides whatever
        // SetPanelContent wrote.
        PreparePanel();

        if (state == "Wait")
        {
            int waitNum;
            // Counts down to weddingStartTime and clamps at 0. For example, 90.6 seconds left
            // truncates to 90, and once the start has passed the label shows 0 until the state
            // changes.
            TimeSpan span = weddingStartTime - currentTime;
            waitNum = (int)span.TotalSeconds;
            waitNum = (waitNum >= 0) ? waitNum : 0;
            mLabels["TopLeft"].text = string.Format(TEXT.LABEL("WeddingWait"), waitNum);
        }
        else if (state == "Start")
        {
            ShowPanel(WeddingManager.Stage.Start, subState, remainTime_string);
        }
        else if (state == "ExchangeGift")
        {
            ShowPanel(WeddingManager.Stage.ExchangeGift, subState, remainTime_string);
        }
        else if (state== "ExchangeRing")
        {
            ShowPanel(WeddingManager.Stage.ExchangeRing, subState, remainTime_string);
        }
        else if (state == "ExchangeWine")
        {
            ShowPanel(WeddingManager.Stage.ExchangeWine, subState, remainTime_string);
        }
        else if (state == "WeddingCake")
        {
            ShowPanel(WeddingManager.Stage.WeddingCake, subState, remainTime_string);
        }
        else if (state == "Kissing")
        {
            ShowPanel(WeddingManager.Stage.Kissing, subState, remainTime_string);
        }
        else if(state == "LuckyDraw")
        {
            if(subState == 3)
            {
                // Sub-state 3 of LuckyDraw shows the same countdown to weddingEndTime as
                // LuckyDrawWait, instead of a choice box.
                UpdateMiddleTime(TEXT.LABEL("WeddingLuckyDrawWait"), (weddingEndTime - currentTime).TotalSeconds);
            }
            else
            {
                ShowPanel(WeddingManager.Stage.LuckyDraw, subState, remainTime_string);
            }
        }
        else if(state == "LuckyDrawWait")
        {
            UpdateMiddleTime(TEXT.LABEL("WeddingLuckyDrawWait"), (weddingEndTime - currentTime).TotalSeconds);
        }

        // Barrage handling runs on every frame, whatever the state, including while no wedding is
        // running.
        UpdateBarrage();
     }

    /// <summary>
    /// Sets the labels and visible areas for a new stage step; only OnUpdate calls it, and only
    /// when it sees a change. Sub-state 1 announces a step and resets the selected item, 2 shows
    /// the chosen gifts, and 3 announces the next step and hides the choice box.
    /// </summary>
    public void SetPanelContent(string state, int subState, int weddingNo)
    {
        // Computed once. Each config time is an "HH:mm" string placed on today's synced date. For
        // startTime "20:00" and waitTime 5, the wait countdown targets 20:05 today. A time without
        // ':' or with non-numeric parts throws while parsing.
        if(weddingStartTime == DateTime.MinValue)
        {
            System.DateTime currentTime = RefreshTimer.inst.GetSyncTime();
            DataProperty.Data weddingConfig = weddingManager.weddingTimeConfig.Get(weddingNo);
            string[] startTime = weddingConfig.GetString("startTime").Split(':');
            string[] endTime = weddingConfig.GetString("endTime").Split(':');
            weddingStartTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, int.Parse(startTime[0]), int.Parse(startTime[1]), 0);
            weddingStartTime = weddingStartTime.AddMinutes(weddingConfig.GetInt("waitTime"));
            weddingEndTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, int.Parse(endTime[0]), int.Parse(endTime[1]), 0);
        }

        if (state == "Wait")
        {
            SetSpriteState("TopLeft", true);
            SetSpriteState("TopMiddle", false);
            SetSpriteState("BottomRight", false);
        }
        else if (state == "Start")
        {
            // Start uses its own text keys and passes item stage 0, so it does not go through
            // ShowPanelByState.
            SetSpriteState("TopLeft", true);
            SetSpriteState("TopMiddle", true);
            string name1 = weddingManager.weddingName1;
            string name2 = weddingManager.weddingName2;
            if (subState == 1)
            {
                mLabels["TopLeft"].text = string.Format(TEXT.LABEL("WeddingStartTitle"), weddingNo);
                mLabels["TopMiddle"].text = string.Format(TEXT.LABEL("WeddingStartSpecial"), name1, name2);
                //when all player are going to start, set the select to default item.
                weddingManager.SetDefaultItemSelect(0);
            }
            else if (subState == 2)
            {
                string giftname1 = weddingManager.name1GiftSelected;
                string giftname2 = weddingManager.name2GiftSelected;
                mLabels["TopLeft"].text = string.Format(TEXT.LABEL("WeddingStartTitle"), weddingNo);
                // The gift and name arguments are in a different order here than in
                // ShowPanelByState, so this format text must match this order.
                mLabels["TopMiddle"].text = string.Format(TEXT.LABEL("WeddingStartSpecial1"), giftname1, name1, name2, name2, giftname2);
            }
            else if (subState == 3)
            {
                mLabels["TopLeft"].text = string.Format(TEXT.LABEL("WeddingExchangeGiftTitlePre"), weddingNo);
                mLabels["TopMiddle"].text = string.Empty;
                SetSpriteState("TopMiddle", false);
                SetSpriteState("BottomRight", false);
            }
            UpdateRewardDiamond();
        }
        else if (state == "ExchangeGift")
        {
            // Stage numbers 1 to 6 here go to SetDefaultItemSelect. Each call also names the
            // following step's key prefix, which is used for the sub-state 3 announcement.
            ShowPanelByState(1,"WeddingExchangeGift","WeddingExchangeRing", subState, weddingNo);
        }
        else if (state == "ExchangeRing")
        {
            ShowPanelByState(2, "WeddingExchangeRing", "WeddingExchangeWine", subState, weddingNo);
        }
        else if (state == "ExchangeWine")
        {
            ShowPanelByState(3, "WeddingExchangeWine", "WeddingExchangeCake", subState, weddingNo);
        }
        else if (state == "WeddingCake")
        {
            ShowPanelByState(4, "WeddingExchangeCake", "WeddingKissing", subState, weddingNo);
        }
        else if (state == "Kissing")
        {
            ShowPanelByState(5, "WeddingKissing", "WeddingLuckyDraw", subState, weddingNo);
        }
        else if (state == "LuckyDraw")
        {
            if (subState == 3)
            {
                // Opens the reward panel, closes any firework chooser and hides the firework and
                // effect controls. Unlike LuckyDrawWait, this branch leaves the active state of
                // TopLeft and TopMiddle as it was.
                SetLuckyDrawPanelVisible(true);
                mLabels["TopLeft"].text = TEXT.LABEL("WeddingLuckyDrawSpecial");
                SetSpriteState("BottomRight", false);
                SetSpriteState("Firework", false);
                SetEffMaskVisible(false);
            }
            else
            {
                ShowPanelByState(6, "WeddingLuckyDraw", "WeddingEnd", subState, weddingNo);
            }
        }
        else if (state == "LuckyDrawWait")
        {
            SetSpriteState("TopLeft", true);
            SetSpriteState("TopMiddle", true);
            SetSpriteState("BottomRight", false);
            SetSpriteState("Firework", false);
            SetEffMaskVisible(false);
            mLabels["TopLeft"].text = TEXT.LABEL("WeddingLuckyDrawSpecial");
            SetLuckyDrawPanelVisible(true);
        }
    }

    /// <summary>
    /// Builds label keys from the stage prefix. With stage "WeddingExchangeRing", sub-state 1 reads
    /// "WeddingExchangeRingTitle" and "WeddingExchangeRingSpecial", and sub-state 3 reads nextStage
    /// plus "TitlePre". Any other sub-state only shows the top areas and refreshes the reward.
    /// </summary>
    public void ShowPanelByState(int stageNo, string stage, string nextStage, int subState, int weddingNo)
    {
        SetSpriteState("TopLeft",true);
        SetSpriteState("TopMiddle",true);
        if(subState == 1)
        {
            mLabels["TopLeft"].text = string.Format(TEXT.LABEL(stage + "Title"), weddingNo);
            mLabels["TopMiddle"].text = TEXT.LABEL(stage + "Special");
            weddingManager.SetDefaultItemSelect(stageNo);
        }
        else if(subState == 2)
        {
            string name1 = weddingManager.weddingName1;
            string name2 = weddingManager.weddingName2;
            string giftname1 = weddingManager.name1GiftSelected;
            string giftname2 = weddingManager.name2GiftSelected;
            mLabels["TopLeft"].text = string.Format(TEXT.LABEL(stage + "Title"), weddingNo);
            // The format receives the names and gifts in this fixed order, so placeholders {0} to
            // {5} in each stage's Special1 text must follow it.
            mLabels["TopMiddle"].text = string.Format(TEXT.LABEL(stage+"Special1"), name1, name2, giftname1, name2, name1, giftname2);
        }
        else if(subState == 3)
        {
            mLabels["TopLeft"].text = string.Format(TEXT.LABEL(nextStage + "TitlePre"), weddingNo);
            mLabels["TopMiddle"].text = string.Empty;
            SetSpriteState("TopMiddle",false);
            SetSpriteState("BottomRight",false);
        }
        UpdateRewardDiamond();
    }

    /// <summary>
    /// Overrides the top labels with the schedule text while no wedding is running; otherwise it
    /// does nothing.
    /// </summary>
    public void PreparePanel()
    {
        if (!isWeddingInProgress)
        {
            SetSpriteState("TopLeft", true);
            SetSpriteState("TopMiddle", false);
            mLabels["TopLeft"].text = string.Format(TEXT.LABEL("WeddingUnavailable"), timeList);
            SetSpriteState("BottomRight", false);
        }
    }

    /// <summary>
    /// Calls SetActive on the named sprite's GameObject only when its active state differs from the
    /// requested one.
    /// </summary>
    public void SetSpriteState(string sprite, bool state)
    {
        if(mSprites[sprite].gameObject.activeSelf != state)
        {
            mSprites[sprite].gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Shows or hides the reward panel and, in both cases, closes a firework chooser if one exists.
    /// </summary>
    public void SetLuckyDrawPanelVisible(bool visible)
    {
        UI.GetPanel<Panel_WeddingReward>().SetVisible(visible);
        var panel = UI.GetPanelExist<Panel_ChooseFirework>();
        if( panel != null)
        {
            panel.Close();
        }
    }

    /// <summary>
    /// Sub-state 1 is the couple's turn and 2 is the guests' turn; other sub-states do nothing
    /// here. The Stage value is cast to int to index WeddingStageList and the gift lists.
    /// </summary>
    public void ShowPanel(WeddingManager.Stage stage, int subState, string remainTime)
    {
        if (subState == 1)
        {
            ShowHostPanel((int)stage, remainTime);
        }
        else if (subState == 2)
        {
            ShowGuestPanel((int)stage, remainTime);
        }
    }

    /// <summary>
    /// For the couple this runs every frame. Before the host button is pressed, it shows the prompt
    /// with the groom's or bride's text. After the press, it initialises and opens the item panel
    /// once, then updates that panel's timer while it is visible. If the panel is closed within the
    /// same sub-stage, only the hidden box remains. Players who are not hosts never see the box.
    /// </summary>
    public void ShowHostPanel(int stage, string remainTime)
    {
        if (weddingManager.isHost)
        {
            if (isHostButtonPressed && !UI.IsPanelVisible<Panel_WeddingSelectHostItem>() && !isItemInitFinished)
            {
                SetSpriteState("BottomRight", false);
                Panel_WeddingSelectHostItem panelItem = UI.GetPanel<Panel_WeddingSelectHostItem>();
                panelItem.Init(weddingManager.isGroom,stage);
                panelItem.SetVisible(true);
                isItemInitFinished = true;
            }
            else if (UI.IsPanelVisible<Panel_WeddingSelectHostItem>())
            {
                UI.GetPanel<Panel_WeddingSelectHostItem>().UpdateRemainTime(remainTime);
            }
            else if (isHostButtonPressed)
            {
                SetSpriteState("BottomRight", false);
            }
            else
            {
                SetSpriteState("BottomRight", true);
                HostPanel.gameObject.SetActive(true);
                GuestPanel.gameObject.SetActive(false);
                mLabels["Timer"].text = remainTime;
                if(weddingManager.isGroom)
                {
                    mLabels["BottomRightTitle"].text = weddingManager.WeddingStageList[stage].groom;
                }
                else
                {
                    mLabels["BottomRightTitle"].text = weddingManager.WeddingStageList[stage].bride;
                }
            }
        }
        else
        {
            SetSpriteState("BottomRight", false);
        }
    }

    public void ShowGuestPanel(int stage, string remainTime)
    {
        // Hosts never see the guest box, and a guest's box hides on the frame after they pick a
        // gift.
        if (weddingManager.isHost || isGuestButtonPressed)
        {
            SetSpriteState("BottomRight", false);
        }
        else
        {
            SetSpriteState("BottomRight", true);
            HostPanel.gameObject.SetActive(false);
            GuestPanel.gameObject.SetActive(true);
            mLabels["Timer"].text = remainTime;
            mLabels["BottomRightTitle"].text = weddingManager.WeddingStageList[stage].audience;
            string[] audienceGiftList = weddingManager.GetAudienceGiftList(stage);
            audienceGiftCost = weddingManager.GetAudienceGiftCostList(stage);
            // Label keys are built from the 1-based index: entry 0 fills "GuestSelect1" and
            // "GuestSelect1Cost".
            for (int i = 0; i < audienceGiftList.Length; i++)
            {
                mLabels["GuestSelect" + (i + 1).ToString()].text = audienceGiftList[i];
                if (PLAYER.Currrencise[CurrenciesType.Diamond] >= ZALVEROUtil.ToInt(audienceGiftCost[i]))
                {
                    mLabels["GuestSelect" + (i + 1).ToString() + "Cost"].text = audienceGiftCost[i];
                }
                else
                {
                    mLabels["GuestSelect" + (i + 1).ToString() + "Cost"].text = audienceGiftCost[i];
                }
            }
        }
    }

    /// <summary>
    /// Negative time shows as 0 and fractions are dropped, so 12.9 seconds shows as 12.
    /// </summary>
    public void UpdateMiddleTime(string text, double seconds)
    {
        seconds = (seconds >= 0) ? seconds : 0;
        mLabels["TopMiddle"].text = string.Format(text, (int)seconds);
    }

    /// <summary>
    /// Shows the reward line only when the amount is positive. Nothing here hides it again; OnOpen
    /// hides it.
    /// </summary>
    public void UpdateRewardDiamond()
    {
        if(weddingManager.RewardDiamond > 0)
        {
            SetSpriteState("RewardDiamond", true);
            mLabels["RewardDiamond"].text = string.Format(TEXT.LABEL("WeddingRewardDiamond"), weddingManager.RewardDiamond);
        }
    }

    /// <summary>
    /// The gift number is the last character of the clicked object's name, so "Sprite_GuestSelect2"
    /// gives 2 and cost index 1. With too few diamonds, the method stops before any request and
    /// leaves the box open. Otherwise it sends request 0, 1 or 2, chosen by the exact name, and the
    /// flag hides the box on the next update.
    /// </summary>
    public void OnClickGuest(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        int giftNo = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        if (PLAYER.Currrencise[CurrenciesType.Diamond] < ZALVEROUtil.ToInt(audienceGiftCost[giftNo - 1]))
        {
            UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"));
            return;
        }
        if (go.name == "Sprite_GuestSelect1")
        {
            NET.GAME_REQ.Request_SelectWeddingItem(0);
        }
        else if (go.name == "Sprite_GuestSelect2")
        {
            NET.GAME_REQ.Request_SelectWeddingItem(1);
        }
        else if (go.name == "Sprite_GuestSelect3")
        {
            NET.GAME_REQ.Request_SelectWeddingItem(2);
        }
        isGuestButtonPressed = true;
    }

    /// <summary>
    /// Only sets the flag; ShowHostPanel opens the item panel on the next update.
    /// </summary>
    public void OnClickHost(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        isHostButtonPressed = true;
    }


    /// <summary>
    /// Moves at most one queued barrage into a channel per frame, then scrolls every non-empty
    /// channel.
    /// </summary>
    public void UpdateBarrage()
    {
        UpdateBarrageQueue();
        UpdateAllBarrageChannel();
    }

    public void UpdateBarrageQueue()
    {
        Dictionary<int, int> availableChannelDic = weddingManager.GetAvailableBarrageChannel();//gain the mapping for current available channel
        // Nothing is dequeued while no channel is free, so messages wait in the shared queue.
        if (weddingManager.allBarrageQueue.Count > 0 && availableChannelDic.Count > 0)
        {
            WeddingManager.BarrageInfo curBarrage = weddingManager.allBarrageQueue.Dequeue();
            int randomIdx = weddingManager.GetRandomInt(0, availableChannelDic.Count); //randomly distribute the barrage into channel queue.
            int curChannel = availableChannelDic[randomIdx]; 
            weddingManager.AddToBrrageChannel(curBarrage, curChannel);
        }
    }

    public void UpdateAllBarrageChannel()
    {
        for(int i = 0; i< weddingManager.barrageMaxLineNo; i++)
        {
             if(weddingManager.allChannelBarrage[i].Count > 0)
            {
                UpdateEachChanel(i);
            }
        }
    }

    public void UpdateEachChanel(int channel)//Update each channel which has definite line. 
    {       
        List<WeddingManager.BarrageInfo> curChannel = weddingManager.allChannelBarrage[channel];        
        // A barrage goes from Start to Initializing, when its widget is created at its channel's
        // position. It then goes to Process and finally to Done, when the widget is destroyed and
        // the entry removed. MoveToLeft makes the move to Process and to Done.
        for (int i = 0; i< curChannel.Count; i++)
        {
            if (curChannel[i].state == WeddingManager.Barrage.State.Start)
            {
                if(curChannel[i].panel == null)
                {
                    Widget_Barrage barragePrefab = UI.CreateObjectItem<Widget_Barrage>(barrageChannel);
                    barragePrefab.transform.localPosition = weddingManager.GetChannelTransform(curChannel[i].channel);
                    barragePrefab.Init(curChannel[i]);
                    curChannel[i].panel = barragePrefab;
                    curChannel[i].state = WeddingManager.Barrage.State.Initializing;
                }
            }
            else if(curChannel[i].state == WeddingManager.Barrage.State.Done)// destory when finished
            {
                GameObject.Destroy(curChannel[i].panel.gameObject);
                curChannel.RemoveAt(i);
            }
            else if(curChannel[i].state == WeddingManager.Barrage.State.Initializing)
            {
                MoveToLeft(true, curChannel[i]);
            }
            else if (curChannel[i].state == WeddingManager.Barrage.State.Process)
            {
                MoveToLeft(false, curChannel[i]);
            }
        }
    }

    /// <summary>
    /// Moves the widget left by speed times the frame time. While it is Initializing, an |x| beyond
    /// the label width plus 60 turns it to Process and frees its channel. In Process, an |x| beyond
    /// the label width plus the BarrageBg width plus 120 marks it Done. For example, a 200-wide
    /// label frees its channel once |x| &gt; 260.
    /// </summary>
    private void MoveToLeft(bool isShowing,WeddingManager.BarrageInfo info)//Move the barrage to left
    {
        Widget_Barrage curBarage = info.panel;
        curBarage.transform.localPosition -= new Vector3(info.speed*Time.deltaTime,0,0);
        int labelLen = curBarage.label.GetComponent<UILabel>().width;
        float containerLen = Mathf.Abs(curBarage.transform.localPosition.x);
        //if Sprite_BarrageBg is gone , then change the statu of barrage and give room for next barrage.Otherwise, Barrage will be cover by next barrage.
        if (isShowing)
        {
            if (containerLen > labelLen + 60)
            {
                info.state = WeddingManager.Barrage.State.Process;
                weddingManager.allChannelState[info.channel] = WeddingManager.Barrage.ChannelState.Idle;
            }
        }
        else
        {
            if (containerLen > labelLen + mSprites["BarrageBg"].width + 120)
            {
                info.state = WeddingManager.Barrage.State.Done;
            }
        }
    }

    public void InitInputField()
    {
        // A default DateTime is year 1, far in the past, so the interval check does not block the
        // first send.
        previousSentContent = string.Empty;
        previousSentTime = new DateTime();
    }

    /// <summary>
    /// Checks run in this order: empty, longer than barrageMaxWordCount characters, same as the
    /// last text, sooner than barrageSendInterval seconds after the last send, then
    /// ZooUtil.CheckWord. A failing message check shows its note and clears the input. When
    /// CheckWord returns true, the method returns early and keeps the text. Only a sent request
    /// updates the repeat and interval history.
    /// </summary>
    public void OnClickSendBarrage(GameObject go)
    {
        
        UIInput input = mLabels["Input"].GetComponent<UIInput>();
        string curInput = input.value;
        if (curInput == string.Empty)
        {
            UI.FloatingBox( TEXT.MESSAGE( "BarrageEmpty"));
        }
        else if (curInput.Length > weddingManager.barrageMaxWordCount)
        {
            UI.FloatingBox(TEXT.MESSAGE("BarrageLong"));
        }
        else if (curInput == previousSentContent)
        {
            UI.FloatingBox(TEXT.MESSAGE("BarrageRepeat"));
        }
        else if ((RefreshTimer.inst.GetSyncTime() - previousSentTime).TotalSeconds < weddingManager.barrageSendInterval)
        {
            UI.FloatingBox(TEXT.MESSAGE("BarrageInterval"));
        }
        else if (ZooUtil.CheckWord(curInput))
        {
            return;
        }
        else
        {
            weddingManager.Request_SendBarrage(curInput);
            previousSentContent = curInput;
            previousSentTime = RefreshTimer.inst.GetSyncTime();
        }
        input.value = string.Empty;
    }

    public void OnClickSendFirework(GameObject go)
    {
        // Opens the firework chooser; SetLuckyDrawPanelVisible closes it during the lucky draw.
        Panel_ChooseFirework panel = UI.GetPanel<Panel_ChooseFirework>();
        panel.SetVisible(true);
    }

    public void SetEffMaskVisible(bool isEnable)
    {
        effControl.gameObject.SetActive(isEnable);
    }

    public void OnToggle_EffMask(GameObject go)
    {
        // The On and Off sprites are set to opposite states here, as in InitEffectControl.
        weddingManager.ToggleEffect();
        mSprites["On"].enabled = !weddingManager.isEffectOn;
        mSprites["Off"].enabled = weddingManager.isEffectOn;
    }
}
