/*
 * Shows an incoming team-help request and lets the player join, decline, switch between two reward
 * views, or buy extra entries. Init takes the server message and maps the dungeon type to the
 * entry and purchase currencies plus the VIP and cost keys. It then fills the title labels and
 * opens the first reward view through OnSwitchClick. OnSwitchClick rebuilds the reward grid from
 * either the help reward in ConstConfig or the dungeon's own rewards, and UpdateReward turns each
 * reward string into a list item. The add button prices the next purchase and leads through
 * message boxes to the buy request. UpdateRestTime, installed as PLAYER.ReflushTeamRest, rewrites
 * the count label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
using Share;
using static NET;

using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;

/// <summary>
/// Panel/组队发出界面
/// </summary>
public class Panel_TeamInvite : IPanel {

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    private Transform grid;
    private CurrenciesType cType;
    private CurrenciesType cType1;
    private int teamType;
    /// <summary>
    /// VIP data key for the purchase limit; for types 9 to 11 it equals cType1's name, so both
    /// lookups in OnAddClick read the same key.
    /// </summary>
    private string buyStr;
    /// <summary>
    /// Column of DungeonCost that holds the price for this dungeon type.
    /// </summary>
    private string costStr;
    private UIToggle checkbox;
    /// <summary>
    /// Team id from the message, sent back by OnJoinClick.
    /// </summary>
    private int teamId;
    private DungeonInfo dungeonInfo;
    /// <summary>
    /// True while the help-reward view is shown, after OnSwitchClick has flipped it.
    /// </summary>
    private bool isSwitch = false;
    private bool mIsDiamondEnough;
    /// <summary>
    /// Set from the checkbox; when true, cancelling also sends the ignore request.
    /// </summary>
    private bool isSendIgnore; 

    public Panel_TeamInvite() { 

        
    }

    public void Init(PKS_ZC_NEED_TEAM_HELP msg) {

        teamId = msg.teamId;
        dungeonInfo = PLAYER.GetTeamDungeon(msg.teamType);


        // Defaults used for dungeon types missing from the switch; buyStr, costStr and teamType
        // keep whatever values they already held.
        cType = CurrenciesType.TeamNormalDungeonCount_1;
        cType1 = CurrenciesType.TeamNormalDungeonBuyFreq_1;

        switch (dungeonInfo.DungeonType) {

            #region Remark 1
            case 9:

                cType = CurrenciesType.TeamNormalDungeonCount_1; 
                cType1 = CurrenciesType.TeamNormalDungeonBuyFreq_1;

                buyStr = "TeamNormalDungeonBuyFreq_1";
                costStr = "TeamNormal_1";

                teamType = 9;
                break;
            #endregion

            #region Remark 2
            case 10:

                cType = CurrenciesType.TeamNormalDungeonCount_2; 
                cType1 = CurrenciesType.TeamNormalDungeonBuyFreq_2;

                buyStr = "TeamNormalDungeonBuyFreq_2";
                costStr = "TeamNormal_2";

                teamType = 10;
                break;
            #endregion

            #region Remark 3
            case 11:

                cType = CurrenciesType.TeamNormalDungeonCount_3; 
                cType1 = CurrenciesType.TeamNormalDungeonBuyFreq_3;

                buyStr = "TeamNormalDungeonBuyFreq_3";
                costStr = "TeamNormal_3";

                teamType = 11;
                break;
            #endregion

            #region Remark 4
            case 23:
                // Type 23 stores the tower dungeon count in both currency fields.
                cType = CurrenciesType.TowerDungeonCount;
                cType1 = CurrenciesType.TowerDungeonCount;

                buyStr = string.Empty;
                costStr = string.Empty;

                teamType = 23;
                break;
            #endregion
        }

        mSprites["CampIcon"].spriteName = msg.camp == 1 ? "zylm" : "hjwd";

        string title = string.Format(TEXT.LABEL(5195), msg.charName,"Lv."+msg.charLevel,dungeonInfo.Name);
        string text = string.Format(TEXT.LABEL(5199), dungeonInfo.Name);
        mLabels["Title"].text = title;
        mLabels["DunTitle"].text = text;

        // OnSwitchClick flips the flag before reading it, so this stores the opposite of the view
        // wanted. With entries left the panel opens on the dungeon's own rewards and count; with
        // none it opens on the help reward.
        if (PLAYER.Currrencise[cType] > 0) {

            isSwitch = true;
        }
        else {
            
            isSwitch = false;
        }

        OnSwitchClick(null);

    }

    protected override void OnAwake() {

        UI.AddPanel<Panel_TeamInvite>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        grid = transform.Find("ScrollView/Grid");
        checkbox = transform.GetComponentInChildren<UIToggle>();
        // Allows the checkbox to be turned off with no other option chosen.
        checkbox.optionCanBeNone = true;

        UIEventListener.Get(mSprites["Cancel"].gameObject).onClick = OnCancelClick;
        UIEventListener.Get(mSprites["Join"].gameObject).onClick = OnJoinClick;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnAddClick;
        UIEventListener.Get(mSprites["Switch"].gameObject).onClick = OnSwitchClick;

        // Shares this single delegate with Panel_TeamGuardDungeon; the panel that awakes last
        // receives the refreshes.
        PLAYER.ReflushTeamRest = UpdateRestTime;
    }

    /// <summary>
    /// Only modes 9, 10 and 11 rewrite Count1; any other mode, including 23, leaves it as it was.
    /// </summary>
    private void UpdateRestTime(int mode) {

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
        if (mode == 9) {

            mLabels["Count1"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);
        }
        else if (mode == 10) {

            mLabels["Count1"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2]);
        }
        else if (mode == 11) {

            mLabels["Count1"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3]);
        }
    }

    protected override void OnOpen() {
        
        grid.GetComponent<UIGrid>().Reposition();
        
        // Moves the whole panel to the UI_Overstory layer, the same layer name that OnAddClick
        // passes to its message boxes.
        ZooUtil.ChangeLayersRecursively(transform, LayerMask.NameToLayer("UI_Overstory"));
    }

    private void OnSwitchClick(GameObject go) {

        isSwitch = !isSwitch;

       
        
        if (isSwitch) {

            mLabels["Reward"].text = TEXT.LABEL(5193);
            mSprites["RewardBg"].spriteName = "bs_green_bg";
            mLabels["Count1"].text = string.Empty;
            mSprites["countBg"].gameObject.SetActive(false);
            mSprites["Add"].gameObject.SetActive(false);

            // The help reward comes from row 1 of ConstConfig as entries separated by '|'.
            Data data = DataListManager.inst.GetData("ConstConfig", 1);
            string reward = data.GetString("TeamHelpRewardItem");
            string[] rewardList = reward.Split('|');
            List<PLAYER.RewardInfo> Awardlist = new List<PLAYER.RewardInfo>();
            foreach (string item in rewardList) {


                // Each entry must contain a ':'. For example "5:3" becomes "5:1:3:3:10000", with
                // the second field repeated.
                string rewardText = string.Concat(item.Split(':')[0], ":1:", item.Split(':')[1], ":", item.Split(':')[1], ":10000");
                
                PLAYER.RewardInfo reItem = PLAYER.ParseReward(rewardText);
                Awardlist.Add(reItem);
            }

            UpdateReward(Awardlist,true);
        }
        else {


            // The count is wrapped in an NGUI color tag: one color when entries remain and another
            // when the count is zero.
            string numText = PLAYER.Currrencise[cType] != 0 ?
                                string.Concat("[e6a451]",PLAYER.Currrencise[cType],"[-]") :
                                string.Concat("[ff0000]", PLAYER.Currrencise[cType], "[-]");
            string text = string.Format(TEXT.LABEL(5192), numText);

  
            mLabels["Reward"].text = TEXT.LABEL(5194);
            mSprites["RewardBg"].spriteName = "bs_blue_bg";
            mLabels["Count1"].text = text;
            mSprites["countBg"].gameObject.SetActive(true);
            mSprites["Add"].gameObject.SetActive(true);

            List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
            string[] reward = dungeonInfo.DungeonData.GetString("Reward").Split('|');
            foreach (string item in reward) {

                PLAYER.RewardInfo Award = PLAYER.ParseReward(item);
                rewardList.Add(Award);
            }

            UpdateReward(rewardList,false);

            // Type 18 hides the count and the add button; type 23 keeps the count and hides only
            // the add button.
            if (dungeonInfo.DungeonType == 18) {
                mLabels["Count1"].text =string.Empty;
                mSprites["countBg"].gameObject.SetActive(false);
                mSprites["Add"].gameObject.SetActive(false);
            }
            else if (dungeonInfo.DungeonType == 23) {
                mSprites["Add"].gameObject.SetActive(false);
            }
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Clears the grid, then creates one list item for each reward; showCnt decides whether counts
    /// are displayed.
    /// </summary>
    private void UpdateReward(List<PLAYER.RewardInfo> rewardList,bool showCnt) {


        ClearGrid();

        foreach (PLAYER.RewardInfo item in rewardList) {

            ListItem_ItemNew listItem = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            listItem.inPackage = false;

            // An ID containing JOB takes the current job's JobItemId padded to two digits, so 7
            // becomes "07" and 12 stays "12"; the rewritten ID must then parse as an integer.
            if (item.ID.Contains("JOB")) {
                string jobString = string.Empty;
                int jobID = PLAYER.CurrentActor.jobData.GetInt("JobItemId");

                if (jobID < 10)
                {
                    jobString = "0" + jobID;
                }
                else
                {
                    jobString = jobID.ToString();
                }

                item.ID = item.ID.Replace("JOB", jobString);
            }

            int id = int.Parse(item.ID);

            if (id < ItemConfig.ITEM_CARD_OFFSET) {// ID小于1000表示是道具

                if (showCnt) {
                    listItem.Init(id, item.Num.ToInt(), true);
                }
                else {
                    listItem.Init(id, item.Num.ToInt(), false);
                }
                
            }
            else {

                // The pet and card ranges use exclusive bounds on the CardECardOffset values.
                if (id > CardECardOffset.PET_PID && id < CardECardOffset.PASSIVE_SKILL_PID) {//PID

                    Data data = DataListManager.inst.GetData("Pet", id);
                    PetInfo info = new PetInfo(data);

                    listItem.Init(info, 0);
                    listItem.EnableDrag();
                    // An empty or "0" count on a pet becomes 1, and this also changes the reward
                    // entry itself.
                    if (item.Num == "0" || string.IsNullOrEmpty(item.Num))
                    {
                        item.Num = "1";
                    }
                    if (showCnt)
                    {
                        listItem.SetCount(item.Num.ToInt());
                    }
                }
                else if (id > CardECardOffset.PASSIVE_SKILL_PID && id < CardECardOffset.LIFE_SKILL_PID) {//SID

                    Data data = DataListManager.inst.GetData("Card", id);
                    CardInfo info = new CardInfo(data);

                    listItem.Init(info, false);
                    listItem.EnableDrag();
                    if (showCnt) { listItem.SetCount(item.Num.ToInt()); }
                }
            }

        }
    }

    /// <summary>
    /// DestroyImmediate removes each child at once, so childCount falls. Destroy would only remove
    /// it at the end of the frame, and this loop would not end.
    /// </summary>
    private void ClearGrid() {

        while (grid.childCount > 0) {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }



    private void OnJoinClick(GameObject go) {

        TeamManager.AskJoinTeam(teamId,0, true, dungeonInfo.SceneID);
        SetVisible(false, false, false);
    }

    private void OnAddClick(GameObject go) {

        int vipCount = PLAYER.CurrentActorInfo.VIPData.GetInt(buyStr);

        // Purchases left under the VIP limit. Above zero opens the price box, exactly zero opens
        // the out-of-purchases box with the pay callback, and below zero opens no box.
        int buyCnt = vipCount - PLAYER.Currrencise[cType1];

        // Next purchase number, clamped to between 1 and the VIP limit. With 1 bought and a limit
        // of 3 it is 2, which selects row 2 of DungeonCost.
        int addCnt = Mathf.Clamp(PLAYER.Currrencise[cType1] + 1, 1,PLAYER.CurrentActorInfo.VIPData.GetInt(cType1.ToString()));

        Data cost = DataListManager.inst.GetData("DungeonCost", addCnt);
        int diamond = cost.GetInt(costStr);

        string msg = string.Format(TEXT.MESSAGE("TeamNormalDungeonBuy"),diamond);
        if (buyCnt > 0) {

            UI.MessageBoxInfo1(msg, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
        }
        else if (buyCnt == 0) {
            msg = string.Format(TEXT.LABEL("WonderLandTimeNotEnough"));
            UI.MessageBoxInfo1(msg, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", UI.PayBoxCallBack);
        }

        // MessageBoxCallback reads this flag when the player answers, so it is compared with the
        // price just looked up.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= diamond) {
            mIsDiamondEnough = true;
        }
        else {
            mIsDiamondEnough = false;
        }
    }

    /// <summary>
    /// Buys for teamType when diamonds cover the price; otherwise it offers the diamond purchase
    /// flow.
    /// </summary>
    private void MessageBoxCallback(bool isYes) {
        if (isYes) {

            if (mIsDiamondEnough) {
                
                GAME_REQ.Request_BuyTeamDungeonCnt(teamType);
            }
            else {

                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
        
    }

    private void OnCancelClick(GameObject go) {

        if (isSendIgnore) {

            GAME_REQ.Request_IgnoreTeamHelp();
        }

        SetVisible(false, false, false);
    }

    /// <summary>
    /// Reads UIToggle.current, which NGUI sets only while a toggle's change callbacks are running.
    /// </summary>
    public void OnTogValueChanged() {
        isSendIgnore = UIToggle.current.value;
    }



}
