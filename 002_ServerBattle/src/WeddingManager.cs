/*
 * Holds the client's wedding and marriage state as one lazily created instance. It reads the
 * wedding config tables and uses the synchronized clock to work out the current wedding slot,
 * stage and sub-step. It builds the two wedding actors and turns server replies into panels,
 * screen effects and barrage messages, while the Request and Send methods forward to NET.GAME_REQ.
 * CalcCurState walks WeddingTimeList, which is rebuilt for today's date on every read, and the
 * cached WeddingStageList, calling GetState per stage with a rolling start time. Barrage text is
 * queued by AddToBarrageQueue and placed on channels that InitBarrageSystem must create first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Util;
using Message.Server.Game.Protocol.CZ;
using DataProperty;
using Share;

/// <summary>
/// Reached through inst; the config fields below are read when that first instance is constructed.
/// </summary>
public class WeddingManager
{
    /// <summary>
    /// Backing field for inst; stays null until the first read of inst.
    /// </summary>
    static private WeddingManager mInst;

    /// <summary>
    /// Row 1 of WeddingConfig supplies the costs, lover IDs and positions, body sets, barrage
    /// settings and fireworks entries used throughout the class.
    /// </summary>
    public DataProperty.Data weddingConfig = DataProperty.DataListManager.inst.GetData("WeddingConfig", 1);
    /// <summary>
    /// Each row gives startTime and endTime as "HH:mm" text plus waitTime in minutes, and the row
    /// ID becomes the wedding number.
    /// </summary>
    public DataProperty.DataList weddingTimeConfig = DataProperty.DataListManager.inst.GetDataList("WeddingTimeConfig");
    public DataProperty.DataList weddingStageConfig = DataProperty.DataListManager.inst.GetDataList("WeddingStageConfig");
    private WeddingManager.State mState;

    /// <summary>
    /// Set by SendChooseWeddingTime to the text it sends.
    /// </summary>
    public string weddingTime = string.Empty;
    /// <summary>
    /// Filled by SetCurrentWeddingStatus, where name1 fills the groom slot (Lover1) and name2 the
    /// bride slot (Lover2).
    /// </summary>
    public string weddingName1;
    public string weddingName2;
    public string lover1Gender;
    public string lover2Gender;
    /// <summary>
    /// Gift text chosen by the groom (name1) and the bride (name2), set by OnGetWeddingItemSelect
    /// or reset to the first option by SetDefaultItemSelect.
    /// </summary>
    public string name1GiftSelected;
    public string name2GiftSelected;
    private int rewardDiamond;

    /// <summary>
    /// Set by SetCurrentWeddingStatus from a name match; when the player is neither lover, only
    /// isHost changes and isGroom keeps its last value.
    /// </summary>
    public bool isHost = true;
    public bool isGroom = true;

    private WeddingManager.LoverInfo loverInfo;

    /// <summary>
    /// Read only by BindCharacters, which takes indices 0 to 4 and 8 for hair, hair colour, eyes,
    /// weapons and mount.
    /// </summary>
    private int[] infoId = new int[10];

    /// <summary>
    /// Indexed by the selected option in OnGetWeddingItemSelect and by the firework index in
    /// OnGetFirework, so those indices must be 0 to 2.
    /// </summary>
    public string[] weddingStartEffect = new string[] { "Eff_hunli_tx01", "Eff_hunli_tx02", "Eff_hunli_huaban" };

    /// <summary>
    /// Buffer reused by the WeddingTimeList getter, which clears and refills it on every read, so a
    /// list a caller holds changes under it.
    /// </summary>
    public List<WeddingTime> weddingTimeList = new List<WeddingTime>();
    /// <summary>
    /// Filled once, on the first read of WeddingStageList.
    /// </summary>
    public List<WeddingStage> weddingStageList = new List<WeddingStage>();
    public List<RankingInfo> rankings = new List<RankingInfo>();

    public WeddingInfo weddingInfo;

    public List<int> myNums;
    public RankingInfo myRankingInfo;

    public DateTime lastReqTimeEnterDungeon = new DateTime();

    public DataProperty.DataList weddingBarrageTextConfig = DataProperty.DataListManager.inst.GetDataList("WeddingBarrageText");
    public List<WeddingBarrageText> weddingBarrageTextList = new List<WeddingBarrageText>();

    /// <summary>
    /// Barrages waiting for a channel, in arrival order; AddToBarrageQueue is the only code here
    /// that enqueues.
    /// </summary>
    public Queue<BarrageInfo> allBarrageQueue = new Queue<BarrageInfo>();
    /// <summary>
    /// Keyed by channel number 0 to barrageMaxLineNo-1; Idle means the line can take a new barrage.
    /// </summary>
    public Dictionary<int, Barrage.ChannelState> allChannelState = new Dictionary<int, Barrage.ChannelState>();
    /// <summary>
    /// Barrages placed on each channel, appended by AddToBrrageChannel.
    /// </summary>
    public Dictionary<int, List<BarrageInfo>> allChannelBarrage = new Dictionary<int, List<BarrageInfo>>();
    /// <summary>
    /// Reused by GetAvailableBarrageChannel; maps a dense index from 0 to a free channel number.
    /// </summary>
    public Dictionary<int, int> availableChannels = new Dictionary<int, int>();
    /// <summary>
    /// These defaults hold until InitBarrageSystem overwrites them from config.
    /// </summary>
    public int barrageMaxLineNo = 11;
    public int barrageLineDistance = 40;
    public int barrageMaxWordCount = 30;
    public int maxSpeed = 200;
    public int minSpeed = 80;
    public int barrageSendInterval = 10;

    /// <summary>
    /// The wedding-start yes/no box; it is hidden while the quit-team prompt is up and shown again
    /// if that prompt is declined.
    /// </summary>
    private UnityEngine.GameObject msgBoxObj;

    /// <summary>
    /// Stash for an invitation or answer that arrives while its panel cannot be shown;
    /// SendGetMarriedMessage reads senderName from here.
    /// </summary>
    public string senderName;
    public string senderDate;

    /// <summary>
    /// Set when CheckGoToMuShi starts a map warp and cleared by CheckContinueGotoMuShi once the
    /// warp ends.
    /// </summary>
    private bool WrapToMuShi = false;

    /// <summary>
    /// Gates every screen effect in this class; it starts false and only ToggleEffect flips it.
    /// </summary>
    public bool isEffectOn;
    /// <summary>
    /// Creates the instance on the first read; later reads return the same one.
    /// </summary>
    public static WeddingManager inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new WeddingManager();
            }
            return mInst;
        }
    }

    /// <summary>
    /// Reads the "DivorceCost" entry as "diamond:zenny" or as a single zenny value, and returns the
    /// zenny part, so "50:10000" gives 10000 and "8000" gives 8000. A non-numeric part makes
    /// int.Parse throw.
    /// </summary>
    public int WeddingCost
    {
        get 
        {
            string weddingCost = weddingConfig.GetString("DivorceCost");
            string[] costStr = weddingCost.Split(':');
            int diaCost = 0;
            int zennyCost = 0;

            if (costStr.Length > 1)
            {
                diaCost = int.Parse(costStr[0]);
                zennyCost = int.Parse(costStr[1]);
            }
            else if (costStr.Length == 1)
            {
                zennyCost = int.Parse(costStr[0]);
            }
            else
            {
                diaCost = 0; zennyCost = 0;
            }
            return zennyCost;
        }
    }

    public State CurState
    {
        get 
        {
            return mState;
        }
    }

    public int RewardDiamond
    {
        get { return rewardDiamond; }
    }

    /// <summary>
    /// A loverUid of 0 clears the lover instead of storing one; both paths then refresh the lover
    /// icon on the chat panel.
    /// </summary>
    public void SetLoverInfo(int loverUid, string loverName, string jobId, bool isOnline, int level,string faceUrl)
    {
        if (loverUid != 0)
        {
            loverInfo = new WeddingManager.LoverInfo(loverUid, loverName, jobId, isOnline, level, faceUrl);
        }
        else
        {
            inst.ResetLoverInfo();
        }
        UI.GetPanel<Panel_Chat>().UpdateLoverIcon();
    }

    public WeddingManager.LoverInfo GetLoverInfo()
    {
        return loverInfo;
    }

    public void ResetLoverInfo()
    {
        loverInfo = null;
    }
        
    /// <summary>
    /// Rebuilt on every read by putting each config "HH:mm" onto the date of the synchronized time;
    /// with startTime "20:00", endTime "20:30" and waitTime 5, the slot runs from 20:00 to 20:30
    /// today with a 5-minute wait.
    /// </summary>
    public List<WeddingTime> WeddingTimeList
    {
        get 
        {
            weddingTimeList.Clear();
            // Uses RefreshTimer's synchronized time rather than the device clock, so the slots
            // land on that clock's date.
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            foreach( DataProperty.Data data in this.weddingTimeConfig.AllData.Values)
            {
                string[] start = data.GetString("startTime").Split(':');
                string[] end = data.GetString("endTime").Split(':');
                weddingTimeList.Add(
                    new WeddingTime
                    (
                        data.ID,
                        new DateTime(now.Year, now.Month, now.Day, int.Parse(start[0]), int.Parse(start[1]), 0),
                        new DateTime(now.Year, now.Month, now.Day, int.Parse(end[0]), int.Parse(end[1]), 0),
                        data.GetInt("waitTime")
                    )
                );
            }

            return weddingTimeList;
        }
    }

    /// <summary>
    /// Built once, in AllData order. That order sets the stage index used by CalcCurState, by the
    /// gift getters, by SetDefaultItemSelect (0-based) and by OnGetWeddingItemSelect (state - 1).
    /// </summary>
    public List<WeddingStage> WeddingStageList
    {
        get 
        {
            if (weddingStageList.Count == 0)
            {
                foreach (DataProperty.Data data in this.weddingStageConfig.AllData.Values)
                {
                    weddingStageList.Add(
                        new WeddingStage
                        (
                            data.GetString("Name"),
                            data.GetString("Groom"),
                            data.GetString("Bride"),
                            data.GetString("GroomGiftDesc"),
                            data.GetString("BrideGiftDesc"),
                            data.GetString("HostGiftCost"),
                            data.GetString("Audience"),
                            data.GetString("AudienceGiftDesc"),
                            data.GetString("AudienceGiftCost"),
                            data.GetString("Interval")
                        )
                    );
                }
            }
            return weddingStageList;
        }
    }

    /// <summary>
    /// Returns the state name, the sub-step and the countdown text. weddingNo counts the slots
    /// visited, so it is the 1-based position of the matching slot (not its config ID), or the
    /// total slot count if none matches. Entry 2 stays null in the Wait, LuckyDrawWait and
    /// Unavailable results.
    /// </summary>
    public string[] CalcCurState(DateTime now, out int weddingNo)
    {
        int addTotalSeconds = 0;
        int addRemainSeconds = 0;
        string stateWithSubState;
        string[] output = new string[3];

        DateTime begin;

        weddingNo = 0;
        foreach (WeddingTime weddingTime in this.WeddingTimeList)
        {
            weddingNo++;
            if (now >= weddingTime.startTime && now < weddingTime.endTime)
            {
                // The first waitTimeMinute minutes of a slot report Wait.
                if (now >= weddingTime.startTime && now < weddingTime.startTime.AddMinutes(weddingTime.waitTimeMinute))
                {
                    output[0] = "Wait";
                    output[1] = string.Empty;
                    return output;
                }
                else
                {
                    // Stages run back to back from the end of the wait, and each GetState call
                    // returns its stage length in addTotalSeconds to move begin forward. With a
                    // 20:00 slot, a 5-minute wait and a first stage of "30|60|30" at 20:06:00,
                    // begin is 20:05:00 and the time falls in step 2 with a remainder of 90, so
                    // the countdown is 30 seconds.
                    begin = weddingTime.startTime.AddMinutes(weddingTime.waitTimeMinute);
                    for (int i = 0; i < this.WeddingStageList.Count; i++)
                    {
                        stateWithSubState = GetState(now, begin, i, this.WeddingStageList[i].name, out addTotalSeconds, out addRemainSeconds);
                        if (stateWithSubState != string.Empty)
                        {
                            // Splits GetState's "name|step" result into the state name and the
                            // sub-step digit.
                            output[0] = stateWithSubState.Split('|')[0];
                            output[1] = stateWithSubState.Split('|')[1];
                            TimeSpan leftTime = begin.AddSeconds(addRemainSeconds) - now;
                            // The localized label is given the whole seconds left until the
                            // current sub-step ends.
                            output[2] = string.Format(TEXT.LABEL("WeddingRemainingTimeCounter"), (int)leftTime.TotalSeconds);
                            return output;
                        }
                        begin = begin.AddSeconds(addTotalSeconds);
                    }
                    // Time after the last stage but before the slot ends reports LuckyDrawWait.
                    if (now >= weddingTime.startTime && now < weddingTime.endTime)
                    {
                        output[0] = "LuckyDrawWait";
                        output[1] = string.Empty;
                        return output;
                    }
                }
            }
        }
        // Reached when no slot contains now.
        output[0] = "Unavailable";
        output[1] = string.Empty;
        return output;
    }

    /// <summary>
    /// The stage interval is "a|b|c", the seconds of the three sub-steps. addTotalSeconds is always
    /// a+b+c. addRemainSeconds is the offset from begin to the end of the matching sub-step, or 0
    /// with an empty return when now is outside the stage. With "10|20|30" and now 15 seconds after
    /// begin, the result is "name|2" with a remainder of 30. Fewer than three parts throws.
    /// </summary>
    public string GetState(DateTime now, DateTime bTime, int index, string state, out int addTotalSeconds, out int addRemainSeconds)
    {
        DateTime begin = bTime;
        string[] intervals = this.WeddingStageList[index].interval.Split('|');
        addTotalSeconds = int.Parse(intervals[0]) + int.Parse(intervals[1]) + int.Parse(intervals[2]);
        addRemainSeconds = 0;
        if (now >= begin && now < begin.AddSeconds(int.Parse(intervals[0])))
        {
            addRemainSeconds += int.Parse(intervals[0]);
            return state + "|1";
        }
        else if (now >= begin.AddSeconds(int.Parse(intervals[0])) && now < begin.AddSeconds(int.Parse(intervals[0]) + int.Parse(intervals[1])))
        {
            addRemainSeconds += int.Parse(intervals[0]) + int.Parse(intervals[1]);
            return state + "|2";
        }
        else if (now >= begin.AddSeconds(int.Parse(intervals[0]) + int.Parse(intervals[1])) && now < begin.AddSeconds(int.Parse(intervals[0]) + int.Parse(intervals[1]) + int.Parse(intervals[2])))
        {
            addRemainSeconds += int.Parse(intervals[0]) + int.Parse(intervals[1]) + int.Parse(intervals[2]);
            return state + "|3";
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the config row ID of the slot containing now, or 0 outside every slot; this is not
    /// the same number as CalcCurState's positional weddingNo.
    /// </summary>
    public int CalcCurWeddingNo(DateTime now)
    {
        foreach (WeddingTime weddingTime in this.WeddingTimeList)
        {
            if (now >= weddingTime.startTime && now < weddingTime.endTime)
            {
                return weddingTime.weddingNo;
            }
        }
        return 0;
    }

    /// <summary>
    /// Joins the raw start times with a leading space before each, for example " 12:00 20:00".
    /// </summary>
    public string GetStartTimeList()
    {
        string startTimeList = string.Empty;
        foreach (DataProperty.Data data in this.weddingTimeConfig.AllData.Values)
        {
            startTimeList += " " + data.GetString("startTime");
        }
        return startTimeList;
    }

    /// <summary>
    /// In these getters stage is a 0-based index into WeddingStageList, and the matching config
    /// column is split on '|'.
    /// </summary>
    public string[] GetAudienceGiftList(int stage)
    {
        return inst.WeddingStageList[stage].audienceGiftDesc.Split('|');
    }
    public string[] GetAudienceGiftCostList(int stage)
    {
        return inst.WeddingStageList[stage].audienceGiftCost.Split('|');
    }
    public string[] GetGroomGiftList(int stage)
    {
        return inst.WeddingStageList[stage].groomGiftDesc.Split('|');
    }

    public string[] GetBrideGiftList(int stage)
    {
        return inst.WeddingStageList[stage].brideGiftDesc.Split('|');
    }

    public string[] GetHostGiftCostList(int stage)
    {
        return inst.WeddingStageList[stage].hostGiftCost.Split('|');
    }

    /// <summary>
    /// Only sends the identity request; nothing here waits for the reply.
    /// </summary>
    public void GetCurrentWeddingStatus()
    {
        NET.GAME_REQ.Request_GetWeddingCurrentIdentity();
    }

    /// <summary>
    /// Lists the stage names in the same order as the stage constants in State.
    /// </summary>
    public enum Stage
    {
        Start,
        ExchangeGift,
        ExchangeRing,
        ExchangeWine,
        WeddingCake,
        Kissing,
        LuckyDraw,
    }

    /// <summary>
    /// Values 1 to 3 match the "|1" to "|3" suffix that GetState appends.
    /// </summary>
    public enum SubState
    {
        STEP_1 = 1,
        STEP_2 = 2,
        STEP_3 = 3,
    }

    /// <summary>
    /// The constants match the state names CalcCurState returns; stage names come from the config
    /// "Name" column, so they equal these constants only when the config uses the same text.
    /// </summary>
    public class State
    {
        public const string Wait = "Wait";
        public const string Start = "Start";
        public const string ExchangeGift = "ExchangeGift";
        public const string ExchangeRing = "ExchangeRing";
        public const string ExchangeWine = "ExchangeWine";
        public const string WeddingCake = "WeddingCake";
        public const string Kissing = "Kissing";
        public const string LuckyDraw = "LuckyDraw";
        public const string LuckyDrawWait = "LuckyDrawWait";
        public const string Unavailable = "Unavailable";

        public State()
        {
        }
    }

    /// <summary>
    /// The player's role comes from a display-name match: name1 is the groom, name2 the bride, and
    /// anyone else is audience. sex1 and sex2 go to BindCharacters, which uses them as Job table
    /// keys and as jobID.
    /// </summary>
    public void SetCurrentWeddingStatus(string name1, string name2, string sex1, string sex2)
    {
        if (PLAYER.CurrentActorInfo.name == name1)
        {
            isHost = true;
            isGroom = true;
        }
        else if (PLAYER.CurrentActorInfo.name == name2)
        {
            isHost = true;
            isGroom = false;
        }
        else
        {
            isHost = false;
        }

        weddingName1 = name1;
        weddingName2 = name2;
        lover1Gender = sex1;
        lover2Gender = sex2;

        // The config stores the actor IDs as text; a non-numeric value throws.
        int loverId1 = int.Parse(weddingConfig.GetString("Lover1ID"));
        int loverId2 = int.Parse(weddingConfig.GetString("Lover2ID"));

        BindCharacters(loverId1, name1, "Lover1Position", sex1);
        BindCharacters(loverId2, name2, "Lover2Position", sex2);
    }

    /// <summary>
    /// identity 1 is the groom, 2 the bride and 3 the audience. state is the 1-based stage and
    /// selectIndex the 0-based option. For example state 2 with selectIndex 1 reads option 1 of
    /// stage row 1 and barrage key "Love1Index2".
    /// </summary>
    public void OnGetWeddingItemSelect(int identity, string name, int selectIndex, int state, List<string> args, int camp)
    {
        if (identity == 1)//groom
        {
            name1GiftSelected = this.WeddingStageList[state - 1].groomGiftDesc.Split('|')[selectIndex];

            // A choice in stage 1 also plays the screen effect with the same index while effects
            // are on.
            if (state == 1 && isEffectOn )
            {
                EFF.ScreenEffect(weddingStartEffect[selectIndex]);
            }

            string receiveText = CreateSelectItemBarrageText("Love1", state, selectIndex);
            // The barrage text is a format string whose placeholder takes the gift name;
            // selectIndex is passed on as the barrage frame.
            AddToBarrageQueue(name, string.Format(receiveText, name1GiftSelected), camp, selectIndex);
        }
        else if (identity == 2)//bride
        {
            name2GiftSelected = this.WeddingStageList[state - 1].brideGiftDesc.Split('|')[selectIndex];
           
            if (state == 1 && isEffectOn)
            {
                EFF.ScreenEffect(weddingStartEffect[selectIndex]);
            }

            string receiveText = CreateSelectItemBarrageText("Love2", state, selectIndex);
            AddToBarrageQueue(name, string.Format(receiveText, name2GiftSelected), camp, selectIndex);

        }
        else if (identity == 3)
        {
            string audienceGift = this.WeddingStageList[state - 1].audienceGiftDesc.Split('|')[selectIndex];
            string receiveText = CreateSelectItemBarrageText("Audience", state, selectIndex);
            AddToBarrageQueue(name, string.Format(receiveText, audienceGift), camp, selectIndex);
        }
    }

    /// <summary>
    /// Each list must hold at least three entries; card 3 shows entry 2, card 1 entry 1 and card 2
    /// entry 0.
    /// </summary>
    public void OnGetWeddingResult(List<string> numbers, List<int> counts)
    {
        Panel_WeddingReward panel_r = UI.GetPanel<Panel_WeddingReward>();
        panel_r.SetVisible(true ,false ,false);
        panel_r.ShowCard3(numbers[2], counts[2]);
        panel_r.ShowCard1(numbers[1], counts[1]);
        panel_r.ShowCard2(numbers[0], counts[0]);
    }

    /// <summary>
    /// Here state is a 0-based stage index, unlike the 1-based state in OnGetWeddingItemSelect, and
    /// the first option of each lover's list is picked.
    /// </summary>
    public void SetDefaultItemSelect(int state)
    {
        name1GiftSelected = this.WeddingStageList[state].groomGiftDesc.Split('|')[0];
        name2GiftSelected = this.WeddingStageList[state].brideGiftDesc.Split('|')[0];
    }

    public void SetRewardDiamond(int cost)
    {
        rewardDiamond = cost;
    }

    public void SendSelectWeddingItem(int index)
    {
        NET.GAME_REQ.Request_SelectWeddingItem(index);
    }

    /// <summary>
    /// Keeps the box object so Request_EnterMarriageDungeon(bool) and JoinWeddingCallback can hide
    /// and restore it.
    /// </summary>
    public void ShowWeddingStartNotify()
    {
        msgBoxObj = UI.MessageBox_YesNo(TEXT.MESSAGE("WeddingStart"), new MessageCallback_YesNo(this.Request_EnterMarriageDungeon), "UI");
    }

    /// <summary>
    /// The position entry is split on '|'; index 0 is the look angle, indices 1 and 3 form the
    /// position, and index 2 is not read.
    /// </summary>
    public void BindCharacters(int id, string name, string position, string gender)
    {
        string[] lover1Position =  weddingConfig.GetString(position).Split('|');
        // gender is a Job table key, and that row's Gender of "m" or "f" selects MaleSet or
        // FemaleSet.
        DataProperty.Data jobData = DataProperty.DataListManager.inst.GetData("Job", gender);
        string g = jobData.GetString("Gender");
        // Slot ID minus one picks the body set, so a call outside any slot gives -1 and the array
        // index throws; a Gender other than "m" or "f" leaves bodySets empty and throws below.
        // With MaleSet "101:201|102:202" in slot 2, the entry is "102:202", so rootId is 102 and
        // headTopId is 202.
        int weddingIndex = CalcCurWeddingNo(Singleton<RefreshTimer>.inst.GetSyncTime()) - 1;
        string[] maleSet = weddingConfig.GetString("MaleSet").Split('|');
        string[] femaleSet = weddingConfig.GetString("FemaleSet").Split('|');
        string[] bodySets = new string[] { };
        if (g == "m")
            bodySets = maleSet[weddingIndex].Split(':');
        else if (g == "f")
            bodySets = femaleSet[weddingIndex].Split(':');

        Actor_Info info = new Actor_Info();
        info.id = id;
        info.type = ActorType.WEDDINGCHAR;
        info.hairId = infoId[0];
        info.hairColorId = infoId[1];
        info.eyeId = infoId[2];
        info.weaponBL = infoId[3];
        info.weaponBR = infoId[4];
        info.headTopId = int.Parse(bodySets[1]);
        info.headMiddleId = 0;
        info.headBottomId = 0;
        info.mountId = infoId[8];
        info.rootId = int.Parse(bodySets[0]);
        info.jobID = gender;
        info.name = name;
        info.isWeddingModel = true;

        // Current and maximum HP are both set to 100 in the nature table.
        info.hp = 100;
        info.nature[NatureType.CAL_HP] = info.hp;
        info.nature[NatureType.PRO_MAX_HP] = info.hp;

        info.hudIcon = jobData.GetString("face_Icon");

        // Despite its name, lover1Position holds whichever position key was passed, so it serves
        // both lovers.
        info.lookAngle = int.Parse(lover1Position[0]);
        info.cPos = new Util.Vec2(float.Parse(lover1Position[1]), float.Parse(lover1Position[3]));

        Singleton<CharacterManager>.inst.AddActor(info);
    }

    /// <summary>
    /// A non-null weddingInfo means a marriage record exists, so a floating message replaces the
    /// registry panel.
    /// </summary>
    public void ShowWeddingRegistryPanel()
    {
        if (weddingInfo == null)
        {
            Panel_WeddingGoRegistry panel = UI.GetPanel<Panel_WeddingGoRegistry>();
            panel.Init();
            panel.SetVisible(true, false, false);
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingOneMarried"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public void SendWeddingGoRegistryRequest(int state)
    {
        NET.GAME_REQ.Request_WeddingGoRegistry(state);
    }

    public void GetMarriedRequest(int uid, string time)
    {
        NET.GAME_REQ.Request_GetMarriedRequest(uid, time);
    }
    
    public void GetWeddingTime()
    {
        NET.GAME_REQ.Request_GetWeddingTimes();
    }

    public void ShowWeddingPriestCheckPanel()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null, 1f);
        Panel_WeddingPriestCheck panel = UI.GetPanel<Panel_WeddingPriestCheck>();
        panel.SetVisible(true, false, false);
    }

    public void ShowChooseWeddingDatePanel(string weddingTimes)
    {
        Panel_ChooseWeddingDate panel = UI.GetPanel<Panel_ChooseWeddingDate>();
        panel.Init(weddingTimes);
        panel.SetVisible(true, false, false);
    }

    /// <summary>
    /// Keeps the chosen time locally before sending it.
    /// </summary>
    public void SendChooseWeddingTime(string message)
    {
        weddingTime = message;
        NET.GAME_REQ.Request_ChooseWeddingTimes(message);
    }

    /// <summary>
    /// Compares the partner's job Gender with the player's lower-cased sex, and treats "w" as equal
    /// to "f". A player "W" with partner "f" gives true, "M" with "m" gives true, and "m" with "f"
    /// gives false.
    /// </summary>
    public bool CheckSameGender(TeamMember partner)
    {
        Actor_Info selfInfo = PLAYER.CurrentActorInfo;
        DataProperty.Data partnerData = DataProperty.DataListManager.inst.GetData("Job", partner.job);
        if (selfInfo.sex.ToLower() == "w" && partnerData.GetString("Gender") == "f")
            return true;
        else if (selfInfo.sex.ToLower().Equals(partnerData.GetString("Gender")))
            return true;
        else
            return false;
    }

    /// <summary>
    /// While loading, in PVP or in a dungeon, the panel is deferred: the flag is set and the name
    /// and time are stashed instead.
    /// </summary>
    public void ShowWeddingInvitePanel(string name, string weddingTime)
    {
        if (UI.IsPanelVisible<Panel_Loading>() || Singleton<MapManager>.inst.PVPType != 0 || PLAYER.IsInDungeonMode())
        {
            PLAYER.isWeddingInvitationReceived = true;
            this.SetPanelDelayShowNameAndDate(name, weddingTime);
        }
        else
        {
            Panel_WeddingInvite panel = UI.GetPanel<Panel_WeddingInvite>();
            panel.Init(name, weddingTime);
            panel.SetVisible(true, false, false);
        }
    }

    /// <summary>
    /// On agree, the confirm panel shows senderName stashed earlier together with the given date.
    /// </summary>
    public void SendGetMarriedMessage(bool answer, string date, string sender)
    {
        if (answer == true)
        {
            NET.GAME_REQ.Request_GetMarriedAnswer(PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER.AGREE, date);
            Panel_ConfirmWeddingInvite panel = UI.GetPanel<Panel_ConfirmWeddingInvite>();
            panel.Init(this.senderName, date);
            panel.SetVisible(true, false, false);
        }
        else
        {
            NET.GAME_REQ.Request_GetMarriedAnswer(PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER.REFUSE, date);
        }
    }

    /// <summary>
    /// A deferred refusal stashes an empty name, because the refuse panel takes only the time.
    /// </summary>
    public void ShowWeddingInviteResultPanel(string name, string weddingTime, bool agree)
    {
        if (UI.IsPanelVisible<Panel_Loading>() || Singleton<MapManager>.inst.PVPType != 0 || PLAYER.IsInDungeonMode())
        {
            if (agree)
            {
                PLAYER.isWeddingConfirmReceived = true;
                this.SetPanelDelayShowNameAndDate(name, weddingTime);
            }
            else
            {
                PLAYER.isWeddingRefuseReceived = true;
                this.SetPanelDelayShowNameAndDate(string.Empty, weddingTime);
            }
        }
        else
        {
            if (agree)
            {
                Panel_ConfirmWeddingInvite panel = UI.GetPanel<Panel_ConfirmWeddingInvite>();
                panel.Init(name, weddingTime);
                panel.SetVisible(true, false, false);
            }
            else
            {
                Panel_RefuseWeddingInvite panel = UI.GetPanel<Panel_RefuseWeddingInvite>();
                panel.Init(weddingTime);
                panel.SetVisible(true, false, false);
            }
        }
    }

    public void Request_EnterMarriageDungeon()
    {
        NET.GAME_REQ.Request_EnterMarriageDungeon();
    }

    /// <summary>
    /// Yes/no callback of the start box; No does nothing. A player in a team is asked to quit it
    /// first, with the start box hidden meanwhile.
    /// </summary>
    public void Request_EnterMarriageDungeon(bool isYes)
    {
        if (isYes)
        {
            if (TeamManager.InTeam)
            {
                // A destroyed Unity object converts to false here, so it is not touched.
                if (this.msgBoxObj)
                    msgBoxObj.SetActive(false);

                string joinWeddingDungeonMsg = string.Format( TEXT.MESSAGE("QuitTeamJoinWedding"));
                UI.MessageBox_YesNo(joinWeddingDungeonMsg , "MESSAGE_YES", "MESSAGE_NO", new MessageCallback_YesNo(this.JoinWeddingCallback), null);
            }
            else
            {
                NET.GAME_REQ.Request_EnterMarriageDungeon();
            }
        }
    }
   
    /// <summary>
    /// The flag is set before QuitTeam so team handling can tell the quit is for the wedding; on No
    /// the start box comes back for another choice.
    /// </summary>
    private void JoinWeddingCallback(bool isYes)
    {
        if (isYes)
        {
            TeamManager.joinWeddingFlag = true;
            TeamManager.QuitTeam();
        }
        else
        {
            if (this.msgBoxObj)
                msgBoxObj.SetActive(true);
        }
    }

    public void GetWeddingInfo()
    {
        NET.GAME_REQ.Request_GetWeddingInfo();
    }

    /// <summary>
    /// A null or empty loverCardId means there is no marriage, and weddingInfo is cleared.
    /// </summary>
    public void OnGetWeddingInfo(string time, string loverCardId, string job, int happiness,
                                    bool isGiftAlreadyOpen, string name, bool canInvite, string faceUrl)
    {
        Panel_Camp panel = UI.GetPanel<Panel_Camp>();

        if (string.IsNullOrEmpty(loverCardId))
        {
            weddingInfo = null;
        }
        else
        {
            weddingInfo = new WeddingInfo(time, loverCardId, job, happiness, isGiftAlreadyOpen, name, canInvite,faceUrl);
        }
    }

    /// <summary>
    /// The lover's face icon comes from the Job table row for the stored job ID.
    /// </summary>
    public void ShowMarriageCertificate()
    {
        if (weddingInfo != null)
        {
            Panel_MarriageCertificate panel = UI.GetPanel<Panel_MarriageCertificate>();

            DataProperty.Data jobData = DataProperty.DataListManager.inst.GetData("Job", weddingInfo.jobID);
            string thumbUrl = jobData.GetString("face_Icon");

            panel.Init(weddingInfo.weddingTime, weddingInfo.loverCardID, thumbUrl,
                weddingInfo.happinessValue, weddingInfo.isGiftBagAlreadyOpen, weddingInfo.loverName,weddingInfo.faceUrl);
            panel.SetVisible(true, false, false);
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("NoMarriedCertificate"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public void GetMarriageGift()
    {
        NET.GAME_REQ.Request_GetMarriageGift();
    }

    public void ShowDivorceConfirmPanel()
    {
        Panel_Divorce panel = UI.GetPanel<Panel_Divorce>();
        panel.SetVisible(true, false, false);
    }

    /// <summary>
    /// weddingInfo is cleared as soon as the request is sent, without waiting for a reply.
    /// </summary>
    public void SendDivorceRequest()
    {
        NET.GAME_REQ.Request_GetDivorce();
        UI.GetPanel<Panel_MarriageCertificate>().SetVisible(false, false ,false);
        this.weddingInfo = null;
    }

    /// <summary>
    /// Requires a marriage record whose wedding slot has not yet ended.
    /// </summary>
    public void ShowWeddingTrumpetPanel()
    {
        if (this.weddingInfo == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoWeddingRegistry"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (this.CheckWeddingFinished(weddingInfo.weddingTime))
        {
            UI.FloatingBox(TEXT.MESSAGE("TrumpetWeddingFinished"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            Panel_WeddingTrumpet panel = UI.GetPanel<Panel_WeddingTrumpet>();
            panel.Init(weddingInfo.weddingTime, weddingConfig.GetString("WeddingSpeakerCost"));
            panel.SetVisible(true, false, false);
        }
    }

    public void SendWeddingTrumpet()
    {
        NET.GAME_REQ.Request_SendWeddingTrumpet();
    }

    /// <summary>
    /// Adds a canInvite check to the trumpet rules; false shows the already-sent message.
    /// </summary>
    public void ShowWeddingInvitationPanel()
    {
        if (this.weddingInfo == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoWeddingRegistry"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (this.CheckWeddingFinished(weddingInfo.weddingTime))
        {
            UI.FloatingBox(TEXT.MESSAGE("TrumpetWeddingFinished"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (!this.weddingInfo.canInvite)
        {
            UI.FloatingBox(TEXT.MESSAGE("InvitationAlreadySent"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            Panel_WeddingInvitation panel = UI.GetPanel<Panel_WeddingInvitation>();
            panel.Init(weddingInfo.weddingTime, weddingConfig.GetString("WeddingInvitationCost"), PLAYER.CurrentActorInfo.name, weddingInfo.loverName);
            panel.SetVisible(true, false, false);
        }
    }

    public void SendWeddingInvitation()
    {
        NET.GAME_REQ.Request_SendWeddingInvitation();
    }

    /// <summary>
    /// Expects "year.month.day:slotId". slotId keys weddingTimeConfig for that slot's endTime,
    /// which is put on the given date; the wedding counts as finished only once the synchronized
    /// time is past that moment.
    /// </summary>
    public bool CheckWeddingFinished(string dateAndTime)
    {
        string[] date_Time = dateAndTime.Split(':');
        string[] date = date_Time[0].Split('.');
       
        string[] endTime = weddingTimeConfig.AllData[uint.Parse(date_Time[1])].GetString("endTime").Split(':');
        DateTime weddingEndTime = new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(endTime[0]), int.Parse(endTime[1]), 0);

        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        if (now > weddingEndTime)
            return true;
        else
            return false;
    }

    /// <summary>
    /// The ranking is requested only when the verification check on the current actor passes;
    /// otherwise a not-open message shows.
    /// </summary>
    public void Request_GetLoverRanking()
    {
        Conditions source = (Conditions)PLAYER.CurrentActor;
        if (Verification.Verify(155, source, null))
        {
            NET.GAME_REQ.Request_GetLoverRanking();
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("LoverRankingNotOpen"), 100, default(UnityEngine.Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public void OpenLoverRanking()
    {
        Panel_LoverRanking panel = UI.GetPanel<Panel_LoverRanking>();
        panel.SetVisible(true, false, false);
    }

    public void SetPanelDelayShowNameAndDate(string name, string date)
    {
        this.senderDate = date;
        this.senderName = name;
    }

    public void ClearPanelDelayShowNameAndDate()
    {
        this.senderDate = string.Empty;
        this.senderName = string.Empty;
    }

    /// <summary>
    /// Hides three panels first. If the PriestIn trigger is loaded, it fires at once. Otherwise the
    /// player warps to PriestIn's zone with auto-pathing and quest state cleared, and WrapToMuShi
    /// is set so CheckContinueGotoMuShi can finish after arrival.
    /// </summary>
    public void CheckGoToMuShi()
    {
        if (UI.IsPanelVisible<Panel_Camp>())
            UI.SetVisiblePanel<Panel_Camp>(false, false);

        if (UI.IsPanelVisible<Panel_WeddingGoRegistry>())
            UI.SetVisiblePanel<Panel_WeddingGoRegistry>(false, false);

        if (UI.IsPanelVisible<Panel_Resources>())
            UI.SetVisiblePanel<Panel_Resources>(false, false);

        if (this.IsNearMuShi())
        {
            this.GotoMuShi();
        }
        else
        {
            PLAYER.WrapToWorldMapIndex = this.GetMuShiMapId();
            PLAYER.isAutoPathfinding = 0;
            PLAYER.autoPFTarget = string.Empty;
            PLAYER.autoPFType = -1;
            QuestManager.FindTreasureState = false;

            PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
            PLAYER.CurrentActor.ChangeState(CharacterState.WRAP, true);
            PLAYER.curQuestInfo = null;

            this.WrapToMuShi = true;
        }
    }

    /// <summary>
    /// The flag is cleared whether or not the trigger is found, so each warp gets one attempt.
    /// </summary>
    public void CheckContinueGotoMuShi()
    {
        if (this.WrapToMuShi)
        {
            if (this.IsNearMuShi())
            {
                this.GotoMuShi();
            }

            this.WrapToMuShi = false;
        }
    }

    /// <summary>
    /// True when CharacterManager has trigger info under "PriestIn", that is, when it is in the
    /// loaded scene.
    /// </summary>
    public bool IsNearMuShi()
    {
        Actor_Info info = Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("PriestIn");
        if (info != null)
        {
            return true;
        }
        return false;
    }

    public void GotoMuShi()
    {
        Actor_Info info = Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("PriestIn");
        if (info != null)
        {
            NET.GAME_REQ.Request_Trigger(info.id);
        }
    }

    /// <summary>
    /// Goes from the ZoneNPC row "PriestIn" to its zoneName, then to that Zone row's ID.
    /// </summary>
    private int GetMuShiMapId()
    { 
        DataProperty.Data npcData = DataProperty.DataListManager.inst.GetData("ZoneNPC", "PriestIn");
        string zoneName = npcData.GetString("zoneName");
        DataProperty.Data zone = DataProperty.DataListManager.inst.GetData("Zone", zoneName);
        return zone.ID;
    }

    //-------------------------------Wedding Barrage-------------------
    public List<WeddingBarrageText> WeddingBarrageTextList
    {
        // Built once. Row order matches stage order, and the config columns "Lover1IndexN" are
        // stored under the keys "Love1IndexN" that CreateSelectItemBarrageText builds.
        get
        {
            if ( weddingBarrageTextList.Count == 0)
            {
                foreach (DataProperty.Data data in this.weddingBarrageTextConfig.AllData.Values)
                {
                    weddingBarrageTextList.Add(
                        new WeddingBarrageText
                        (
                            data.GetString("Name"),
                            data.GetString("Lover1Index1"),
                            data.GetString("Lover1Index2"),
                            data.GetString("Lover1Index3"),

                            data.GetString("Lover2Index1"),
                            data.GetString("Lover2Index2"),
                            data.GetString("Lover2Index3"),

                            data.GetString("AudienceIndex1"),
                            data.GetString("AudienceIndex2"),
                            data.GetString("AudienceIndex3")
                        )
                    );
                }
            }
            return weddingBarrageTextList;
        }
    }

    /// <summary>
    /// Start and end fall on the date WeddingTimeList used; waitTimeMinute is counted from
    /// startTime.
    /// </summary>
    public class WeddingTime
    {
        public int weddingNo;
        public DateTime startTime;
        public DateTime endTime;
        public int waitTimeMinute;

        public WeddingTime(int no, DateTime start, DateTime end, int wait)
        {
            this.weddingNo = no;
            this.startTime = start;
            this.endTime = end;
            this.waitTimeMinute = wait;
        }

    }
    /// <summary>
    /// Keeps the raw '|'-separated config text; the getters split it on demand.
    /// </summary>
    public class WeddingStage
    {
        public string name;
        public string groom;
        public string bride;
        public string groomGiftDesc;
        public string brideGiftDesc;
        public string hostGiftCost;
        public string audience;
        public string audienceGiftDesc;
        public string audienceGiftCost;
        /// <summary>
        /// "a|b|c" seconds for the three sub-steps, parsed by GetState.
        /// </summary>
        public string interval;
        public WeddingStage(string name, string gr, string bri, string groGift, string briGift, string hostCost, string aud, string audGift, string audGiftCost, string interval)
        {
            this.name = name;
            this.groom = gr;
            this.bride = bri;
            this.groomGiftDesc = groGift;
            this.brideGiftDesc = briGift;
            this.hostGiftCost = hostCost;
            this.audience = aud;
            this.audienceGiftDesc = audGift;
            this.audienceGiftCost = audGiftCost;
            this.interval = interval;
        }
    }
    public class LoverInfo
    {
        public int loverUid;
        public string loverName;
        public string jobId;
        public bool isOnline;
        public int level;
        public string faceUrl;

        public LoverInfo(int loverUid, string loverName, string jobId, bool isOnline, int level,string faceUrl)
        {
            this.loverUid = loverUid;
            this.loverName = loverName;
            this.jobId = jobId;
            this.isOnline = isOnline;
            this.level = level;
            this.faceUrl = faceUrl;
        }
    }

    /// <summary>
    /// weddingTime uses the "year.month.day:slotId" form that CheckWeddingFinished parses.
    /// </summary>
    public class WeddingInfo
    {
        public string weddingTime;
        public string loverCardID;
        public string jobID;
        public int happinessValue;
        public bool isGiftBagAlreadyOpen;
        public string loverName;
        public bool canInvite;
        public string faceUrl;
        public WeddingInfo(string time, string cardID, string jobID, int happyValue, bool isGiftBagOpen, string name,bool sent,string faceUrl)
        {
            this.weddingTime = time;
            this.loverCardID = cardID;
            this.jobID = jobID;
            this.happinessValue = happyValue;
            this.isGiftBagAlreadyOpen = isGiftBagOpen;
            this.loverName = name;
            this.canInvite = sent;
            this.faceUrl = faceUrl;
        }
    }

    public class RankingInfo
    {
        public string name1;
        public string name2;
        public string job1;
        public string job2;
        public string faceUrl1;
        public string faceUrl2;
        public int rank;
        public int happyValue;
        public RankingInfo(string name1, string name2, string job1, string job2, string faceUrl1, string faceUrl2, int rank, int value)
        {
            this.name1 = name1;
            this.name2 = name2;
            this.job1 = job1;
            this.job2 = job2;
            this.faceUrl1 = faceUrl1;
            this.faceUrl2 = faceUrl2;
            this.rank = rank;
            this.happyValue = value;
        }

        /// <summary>
        /// From the server's rank entry, whose jobs are numbers; 0 (no partner) becomes an empty
        /// job, which the rank row shows without a face.
        /// </summary>
        public RankingInfo(string name1, string name2, int job1, int job2, string faceUrl1, string faceUrl2, int rank, int value)
            : this(name1, name2, job1 > 0 ? job1.ToString() : string.Empty, job2 > 0 ? job2.ToString() : string.Empty,
                faceUrl1, faceUrl2, rank, value)
        {
        }
    }

    /// <summary>
    /// Each value holds ':'-separated alternatives, and one of them is picked at random per
    /// barrage.
    /// </summary>
    public class WeddingBarrageText
    {
        public string name;
        public Dictionary<string, string> textList;

        public WeddingBarrageText(string name, string lo1in1, string lo1in2, string lo1in3,
            string lo2in1, string lo2in2, string lo2in3, string audin1, string audin2, string audin3)
        {
            this.textList = new Dictionary<string, string>();
            this.name = name;
            this.textList["Love1Index1"] = lo1in1;
            this.textList["Love1Index2"] = lo1in2;
            this.textList["Love1Index3"] = lo1in3;
            this.textList["Love2Index1"] = lo2in1;
            this.textList["Love2Index2"] = lo2in2;
            this.textList["Love2Index3"] = lo2in3;
            this.textList["AudienceIndex1"] = audin1;
            this.textList["AudienceIndex2"] = audin2;
            this.textList["AudienceIndex3"] = audin3;
        }

    }

    /// <summary>
    /// AddToBrrageChannel moves a channel from Idle to Initializing.
    /// </summary>
    public class Barrage
    {
        public enum ChannelState
        {
            Idle,
            Initializing,
        }


        public enum State
        {
            Start,
            Initializing,
            Process,
            Done
        }
    }


    /// <summary>
    /// frame defaults to -1 when not given; channel is set when AddToBrrageChannel places the
    /// barrage.
    /// </summary>
    public class BarrageInfo
    {
        public string name;
        public int camp;
        public string msg;
        public Barrage.State state;
        public Widget_Barrage panel;
        public int channel;
        public int speed;
        public int frame;

        public BarrageInfo(string name, string msg, int camp, int speed, int frame, Barrage.State state)
        {
            this.name = name;
            this.camp = camp;
            this.msg = msg;
            this.state = state;
            this.speed = speed;
            this.frame = frame;
        }
    }

    /// <summary>
    /// Clears the queue and channel maps, re-reads the settings, and creates channels 0 to
    /// barrageMaxLineNo-1 as Idle. It must run before AddToBrrageChannel, which throws on a missing
    /// key.
    /// </summary>
    public void InitBarrageSystem()
    {
        allChannelState.Clear();
        allChannelBarrage.Clear();
        allBarrageQueue.Clear();

        barrageMaxLineNo = weddingConfig.GetInt("BarrageLineNo");
        barrageLineDistance = weddingConfig.GetInt("BarrageLineDistance");
        barrageMaxWordCount = weddingConfig.GetInt("BarrageMaxWordCount");
        maxSpeed = weddingConfig.GetInt("MaxSpeed");
        minSpeed = weddingConfig.GetInt("MinSpeed");
        barrageSendInterval = weddingConfig.GetInt("BulletScreenInterval");

        for (int i = 0; i < barrageMaxLineNo; i++)
        {
            allChannelState.Add(i, Barrage.ChannelState.Idle);
            allChannelBarrage.Add(i, new List<BarrageInfo>());
        }
    }

    public void AddToBarrageQueue(string name, string message, int camp, int frame = -1)
    {
        int speed = GetBarrageSpeed(message);
        allBarrageQueue.Enqueue(new BarrageInfo(name, message, camp, speed, frame, Barrage.State.Start));
    }

    /// <summary>
    /// Claims the channel only while it is Idle, marks it Initializing and returns true; a busy
    /// channel returns false and the caller keeps the barrage.
    /// </summary>
    public bool AddToBrrageChannel(WeddingManager.BarrageInfo info, int randChannel)
    {
        if (this.allChannelState[randChannel] == Barrage.ChannelState.Idle)
        {
            info.channel = randChannel;
            allChannelBarrage[randChannel].Add(info);
            allChannelState[randChannel] = Barrage.ChannelState.Initializing;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects the Idle channels under dense keys, so channel states [Idle, Initializing, Idle]
    /// give {0:0, 1:2}. The dictionary is shared and refilled on the next call. It relies on the
    /// channel keys running 0 to Count-1 as InitBarrageSystem creates them.
    /// </summary>
    public Dictionary<int, int> GetAvailableBarrageChannel()
    {
        availableChannels.Clear();
        var index = 0;
        for (int i = 0; i < allChannelState.Count; i++)
        {
            if (allChannelState[i] == Barrage.ChannelState.Idle)
            {
                availableChannels.Add(index, i);
                index++;
            }
        }
        return availableChannels;
    }

    /// <summary>
    /// Channels stack downward by barrageLineDistance, so channel 3 at 40 sits at y = -120.
    /// </summary>
    public UnityEngine.Vector3 GetChannelTransform(int channel)
    {
        return new UnityEngine.Vector3(0, -channel * barrageLineDistance, 0);
    }

    /// <summary>
    /// Short messages scroll faster, using integer maths. With max 200, min 80 and 30 words, one
    /// character gives 120*30/30 = 120, so 200; thirty characters give 120*1/30 = 4, so 84.
    /// </summary>
    public int GetBarrageSpeed(string msg)
    {
        int deltaSpeed = (maxSpeed - minSpeed) * (barrageMaxWordCount + 1 - msg.Length) / barrageMaxWordCount;

        return minSpeed + deltaSpeed;
    }

    /// <summary>
    /// person "Love1" at stage 2 and index 0 builds the key "Love1Index1" in barrage row 1, then
    /// picks one ':'-separated alternative at random.
    /// </summary>
    public string CreateSelectItemBarrageText(string person, int stage, int index)
    {
        StringBuilder sb = new StringBuilder(person).Append("Index").Append(index + 1);
        string[] textGroup = WeddingBarrageTextList[stage - 1].textList[sb.ToString()].Split(':');
        int randText = GetRandomInt(0, textGroup.Length);
        return textGroup[randText];
    }

    public void Request_SendBarrage(string msg)
    {
        NET.GAME_REQ.Request_SendBarrage(msg);
    }

    /// <summary>
    /// max is exclusive, so the result lies from min to max-1.
    /// </summary>
    public int GetRandomInt(int min, int max)
    {
        Random r = new Random();
        return r.Next(min, max);
    }

    /// <summary>
    /// Each '|' entry starts with an ID before ':', and only that ID is kept.
    /// </summary>
    public List<int> GetFireworkIDs()
    { 
        string[] fireworksTypes = weddingConfig.GetString("FireworksReward").Split('|');
        List<int> ids = new List<int>();
        for (int i = 0; i < fireworksTypes.Length; i++)
        {
            ids.Add(int.Parse(fireworksTypes[i].Split(':')[0]));
        }
        return ids;
    }

    public string[] GetFireworkCosts()
    { 
        string[] fireworksCost = weddingConfig.GetString("FireworksCost").Split('|');
        return fireworksCost;
    }

    public string[] GetFireworkNames()
    {
        string[] firworksNames = weddingConfig.GetString("FireworksName").Split('|');
        return firworksNames;
    }

    public string[] GetFireworkTextOptions()
    {  
        string[] fireworksOptions = weddingConfig.GetString("FireworksOption").Split('|');
        return fireworksOptions;
    }

    public void Request_SendFirework(int index)
    {
        NET.GAME_REQ.Request_SendFirework(index);
    }

    /// <summary>
    /// index picks both the screen effect (0 to 2) and the firework name. The FireworksBarrage
    /// format gets a random text option as {0} and the name as {1}.
    /// </summary>
    public void OnGetFirework(string name, int index, int camp)
    {
        if (isEffectOn)
        {
            EFF.ScreenEffect(weddingStartEffect[index]);
        }
        string[] fireworkTypes = this.GetFireworkNames();
        string[] fireworkTextOp = this.GetFireworkTextOptions();
        int rand = GetRandomInt(0, fireworkTextOp.Length);
        AddToBarrageQueue(name, string.Format(weddingConfig.GetString("FireworksBarrage"), fireworkTextOp[rand], fireworkTypes[index]), camp,index);
    }

    public void ToggleEffect()
    {
        this.isEffectOn = !this.isEffectOn;
    }
}
