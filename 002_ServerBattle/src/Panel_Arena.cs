/*
 * Drives the arena screen: a podium of the top three players, a bottom row of up to three
 * opponents, an opponent detail view with a fight button, and record, ranking and rule sub-panels.
 * OnAwake caches transforms and the label and sprite dictionaries, and loads the Jjc data row that
 * Init, the cost formulas and the rank cap read later. Data comes in through the public Update…
 * methods, which build 3D preview models under ModelRoot and track them in actorList and
 * challengerList. A click on a model opens OpenActorInfoPanel, and the FightBtnState it picks
 * decides which request the fight button sends. The static challenge_CD is counted down each
 * second by Update, and while the detail view is open the StartTimer coroutine shows the same
 * countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Share;
using DataProperty;
using System;
using Message.Server.Game.Protocol.ZC;

public class Panel_Arena : IPanel {
// { 变量定义

    public static int challenge_CD = 0; // 下次挑战的CD
    public static int myId = 0;
    public static int yesterdayRank = 0; //昨日的名次
    /// <summary>
    /// Best rank ever reached. OnRuleDetailBtnClick matches it against the JJCReward ranges and
    /// shows a medal sprite in place of the number for ranks 1 to 3.
    /// </summary>
    public static int highestRank = 0;
    public static int saveZoneID = 0;
    public static int savePlayerHP = 0;
    public static bool deadInJJC = false;
    /// <summary>
    /// Price of the next purchase of challenge attempts. The Buy case of SetFightBtnState reads it
    /// from a FreqFee column, and OnBuy sends it.
    /// </summary>
    private int mBuyCostPerTime = 0;
    /// <summary>
    /// Row 0 of the Jjc table, loaded at the end of OnAwake. Init, UpdateImmediateCost,
    /// UpdateRankPanel and the Buy cost all read from it, so they hit a null reference if they run
    /// before OnAwake.
    /// </summary>
    private DataProperty.Data mJjcData = null;
    /// <summary>
    /// Cost of skipping the cooldown. UpdateImmediateCost recomputes it on each timer tick, and
    /// OnImmedChallenge sends the last value.
    /// </summary>
    private int mImmediateCost = 0;
    private UITexture mArenaShop = null;

    /// <summary>
    /// Depth the skill panel had before OnSkillStrategyBtnClick raised it to 35.
    /// </summary>
    private int mSavedSkillOPDepth = 8;

    /// <summary>
    /// Modes of the fight button in the opponent detail view. OpenActorInfoPanel picks one, and
    /// SetFightBtnState turns it into a look and a click handler.
    /// </summary>
    public enum FightBtnState
    {
        Fight,
        FightImmed,
        Buy,
        Disable
    }

    /// <summary>
    /// Number of opponents UpdateChallengeActorList put in the bottom row. When it is 1,
    /// OnChallenge sends index 0, even though that single model sits in slot 1.
    /// </summary>
    private int mShowModelCnt = 3;

    #region ---- ui ----
    /// <summary>
    /// Replaced in OnAwake by the result of UI.GetUIElement, keyed by the element names used
    /// throughout. Each indexer lookup throws if its name is missing.
    /// </summary>
    private Dictionary<string, UILabel> labelDic = new Dictionary<string, UILabel>();
    private Dictionary<string, UISprite> spriteDic = new Dictionary<string, UISprite>();
    private Transform actorInfoPanel;
    private FightBtnState fightBtnState;

    //  new
    private Transform skillInfoPanel;
    private Transform recordPanel;
    private Transform fightRecListPanel;
    private Transform rankListPanel;
    private Transform rulePanel;
    private Transform topModelParent;
    private Transform bottomModelParent;
    private Transform allWidgets;
    private Transform recordGrid;
    private Transform rankGrid;

    /// <summary>
    /// Raised each time UpdateFightRecPanel rebuilds the record list, before the old rows are
    /// destroyed.
    /// </summary>
    public static event Action OnShowFightRec;
    private Transform petPreview;
    private UITexture rankListTexture;

    #endregion

    #region ---- data ----
    #region 3D角色&宠物预览坐标
    /// <summary>
    /// Six model positions: the first three are for the top row and the last three for the bottom
    /// row.
    /// </summary>
    private Vector3[] modelViewPosAry = new Vector3[6]{
        // top 3
        new Vector3(182.9f,169.5f,-298.9f),
        new Vector3(-0.3f,140f,-314.7f),
        new Vector3(355f,95.5f,-314.7f),
        // bottom 3
        new Vector3(-156.21f,-180.3f,-424.25f),
        new Vector3(195.6f,-180.3f,-424.25f),
        new Vector3(534.6f,-180.3f,-424.25f)
    };
    private Vector3[] infoViewPosAry = new Vector3[6]{
        // top 3
        new Vector3(168.3f, 172.7f, -100),
        new Vector3(-0.5f, 132.6f, -100),
        new Vector3(352f, 89, -100),
        // bottom 3
        new Vector3(-146.7f, -195f,-100),
        new Vector3(205.22f, -195, -100),
        new Vector3(543.8f, -195f, -100)
    };
    private Vector3[] msgViewPosAry = new Vector3[3]{
        new Vector3(-150, -150, -100),
        new Vector3(208f, -150, -100),
        new Vector3(525.6f, -150, -100)
    };
    private float[] infoViewSclAry = new float[3]{
        0.38f, 0.38f, 0.38f
    };
    #endregion
    /// <summary>
    /// Podium or opponent entry that was clicked last, set by ShowSelectedActorDetail. The detail,
    /// challenge and skill handlers read it, so they assume a click has already happened.
    /// </summary>
    private ListItem_ChallengeActor selectedActor;
    public Share.Actor_Info firstActorInfo;
    private Camera uiCamera;
    /// <summary>
    /// Every character model this panel creates. OnClose destroys all of them.
    /// </summary>
    private List<GameObject> actorList = new List<GameObject>();
    /// <summary>
    /// Bottom-row opponents and their pets, plus the detail-view character and pet.
    /// UpdateChallengeActorList destroys and clears them before it builds a new row.
    /// </summary>
    private List<GameObject> challengerList = new List<GameObject>();
    /// <summary>
    /// Tab sprite paired with the sub-list it opens. OnAwake fills it, and ShowRecordSubList walks
    /// it.
    /// </summary>
    private Dictionary<UISprite, Transform> recordPanelChildren = new Dictionary<UISprite, Transform>();
    /// <summary>
    /// Colours for the rank change: the win colour when the rank number dropped, the fail colour
    /// otherwise.
    /// </summary>
    private Color winTextColor = new Color(0.40f, 0.64f, 0.37f);
    private Color failTextColor = new Color(0.79f, 0.61f, 0.56f);
    /// <summary>
    /// Models of the current detail view. OnInfoBackBtnClick destroys them when the view closes.
    /// </summary>
    private GameObject mActorModel;
    private GameObject mActorPetModel;
    #endregion

    /// <summary>
    /// Position of the rank-list face texture when the player has a face URL. defaultIconPos is
    /// used when the URL is null or empty.
    /// </summary>
    Vector3 customIconPos = new Vector3(-135, 55, 0);
    Vector3 defaultIconPos = new Vector3(-139, 54.5f, 0);

    /// <summary>
    /// Pet slots of the selected opponent. OpenActorInfoPanel writes each slot whose pet id is
    /// above 0, and ShowPetPreview and OnClickSkillIcon read them.
    /// </summary>
    PetInfoNew[] petInfoAry = new PetInfoNew[3];
    GameObject petObj = null;
    Transform petRoot = null;
    /// <summary>
    /// Slot last shown by ShowPetPreview. OnClickSkillIcon uses it to pick the pet whose skill is
    /// described.
    /// </summary>
    private int PetIdx;
// }
    public ListItem_ChallengeActor SelectedActor {
        get { return this.selectedActor; }
    }

    public void SaveChallengeTime() { }
    protected override void OnOpen()
    {
        PLAYER.DisableJoystick(false);
        Panel_PlayerInfoSimple playerInfo = UI.GetPanel<Panel_PlayerInfoSimple>();
        playerInfo.transform.GetChild(0).transform.localPosition = new Vector3(-500f, playerInfo.transform.GetChild(0).transform.localPosition.y, 0f);
    }
    
    /// <summary>
    /// Stacks the sub-panels above this panel. The rule panel gets base+2 and its scroll view +3.
    /// The record panel gets +4, and its two list scroll views get +5 and +6, so each list draws
    /// over its frame. Example: a base depth of 33 gives depths 35 to 39.
    /// </summary>
    protected override void OnSetDepth() {
        int d = GetUIPanel().depth + 2;
        this.rulePanel.GetComponent<UIPanel>().depth = d;
        this.rulePanel.Find("RuleList/ScrollView").GetComponent<UIPanel>().depth = d + 1;
        this.recordPanel.GetComponent<UIPanel>().depth = d + 2;
        this.recordPanel.Find("FightRecList/ScrollView").GetComponent<UIPanel>().depth = d + 3;
        this.recordPanel.Find("RankList/ScrollView").GetComponent<UIPanel>().depth = d + 4;
    }


    #region ---- final res ----
    /// <summary>
    /// Fills the player's own rank line and lights the event dot on the record button from
    /// PLAYER.isRankGoDown. A rank at or above MaxNumRank shows the JJCRankBeyond text instead of a
    /// number. It also stores the current UI camera, which OnChallenge and BackToArenaPanel
    /// reconfigure later.
    /// </summary>
    public void Init () {
        GetUIPanel().depth = 33;
        this.uiCamera = UICamera.currentCamera.camera;
        this.labelDic["RootMyRank"].text = TEXT.LABEL("ArenaMyRank");
        if (PLAYER.rank >= mJjcData.GetInt("MaxNumRank")) {
            this.labelDic["RootMyRankValue"].text = TEXT.LABEL("JJCRankBeyond");
        } else {
            this.labelDic["RootMyRankValue"].text = PLAYER.rank.ToString();
        }
        this.spriteDic["FightRec"].transform.Find("Sprite_Event").GetComponent<UISprite>().enabled = PLAYER.isRankGoDown;
    }
    /// <summary>
    /// Each case sets the button's collider, sprite, overlays, cost label and timer labels. Most
    /// cases also assign the click handler for their mode, which replaces the earlier one on the
    /// same button.
    /// </summary>
    public void SetFightBtnState(FightBtnState fightBtnState) {
        this.fightBtnState = fightBtnState;
        switch (this.fightBtnState) {
            case FightBtnState.Fight:
                this.spriteDic["Fight"].collider.enabled = true;
                this.spriteDic["Fight"].color = Color.white;
                this.spriteDic["Fight"].spriteName = "jjc_img_green";
                // Fight mode shows attempts left out of the maximum and hides the cost and the
                // timer.
                this.labelDic["InfoFightCntValue"].text = PLAYER.challengeCnt + "/" + PLAYER.challengeCntMax;
                this.labelDic["Count"].gameObject.SetActive(false);
                this.spriteDic["Content"].enabled = true;
                this.spriteDic["ContentHide"].enabled = false;
                this.spriteDic["Gray"].enabled = false;
                this.labelDic["InfoTimer"].gameObject.SetActive(false);
                this.labelDic["InfoTimerValue"].gameObject.SetActive(false);
                UIEventListener.Get(this.spriteDic["Fight"].gameObject).onClick = OnChallenge; ;
                break;
            case FightBtnState.FightImmed:
                this.spriteDic["Fight"].collider.enabled = true;
                this.spriteDic["Fight"].color = Color.white;
                this.spriteDic["Fight"].spriteName = "jjc_img_green";
                // FightImmed shows the current immediate cost. UpdateTimer keeps rewriting that
                // cost as the countdown runs.
                this.labelDic["Count"].gameObject.SetActive(true);
                this.spriteDic["Content"].enabled = false;
                this.spriteDic["ContentHide"].enabled = true;
                this.labelDic["Count"].text = mImmediateCost.ToString();
                this.labelDic["InfoTimer"].gameObject.SetActive(true);
                this.labelDic["InfoTimerValue"].gameObject.SetActive(true);
                this.spriteDic["Gray"].enabled = false;
                UIEventListener.Get(this.spriteDic["Fight"].gameObject).onClick = OnImmedChallenge;
                break;
            case FightBtnState.Buy:
                this.spriteDic["Fight"].collider.enabled = true;
                this.spriteDic["Fight"].color = Color.white;
                this.spriteDic["Fight"].spriteName = "jjc_img_green";
                this.labelDic["Count"].gameObject.SetActive(true);
                this.spriteDic["Content"].enabled = false;
                this.spriteDic["ContentHide"].enabled = true;
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_JJCBUY);
                Data vip = DataProperty.DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
                // The FreqFee column is picked by the number of purchases already made plus one.
                // The part after the first ':' in its value is parsed as the price. Example: after
                // 2 purchases it reads FreqFee3.
                int useCount = PLAYER.Currrencise[CurrenciesType.JJCBuyFreq];
                int freeCount = useCount + 1;
                mBuyCostPerTime = int.Parse(DataProperty.DataListManager.inst.GetData("Jjc", 0).GetString("FreqFee" + freeCount).Split(':')[1]);
                this.labelDic["Count"].text = mBuyCostPerTime.ToString();
				this.labelDic["InfoTimer"].gameObject.SetActive(false);
				this.labelDic["InfoTimerValue"].gameObject.SetActive(false);   
                this.spriteDic["Gray"].enabled = false;
                // Past 30 purchases, the Gray overlay is shown and no handler is assigned here. At
                // 30 or fewer, the columns read are FreqFee1 to FreqFee30.
                if (freeCount > 30)   // int limit value
                {
                    this.spriteDic["Gray"].enabled = true;
                }
                else
                {
                    UIEventListener.Get(this.spriteDic["Fight"].gameObject).onClick = OnBuy; 
                }
                break;
            case FightBtnState.Disable:
                // Disable turns the collider off, so no click reaches the button whatever handler
                // it still holds. The Gray overlay marks it as unavailable.
                this.spriteDic["Fight"].collider.enabled = false;
                this.spriteDic["Fight"].spriteName = "jjc_img_green";
                this.labelDic["Count"].gameObject.SetActive(false);

                this.spriteDic["Gray"].enabled = true;
                this.spriteDic["Content"].enabled = true;
                this.spriteDic["ContentHide"].enabled = false;
                this.labelDic["InfoTimer"].gameObject.SetActive(false);
                this.labelDic["InfoTimerValue"].gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The minute that has started counts as a whole minute: cost = (minutes + 1) ×
    /// ImmediateCostPerMin. Example: 2 minutes left at 10 per minute costs 30, and under a minute
    /// still costs 10.
    /// </summary>
    private void UpdateImmediateCost(int min) {
        mImmediateCost = (min + 1) * mJjcData.GetInt("ImmediateCostPerMin");
        this.labelDic["Count"].text = mImmediateCost.ToString();
    }

    /// <summary>
    /// Shows the record panel with only the requested sub-list. The matching tab's collider is
    /// turned off so the open tab can't be clicked again, and the other tabs' colliders are turned
    /// back on.
    /// </summary>
    private void ShowRecordSubList(Transform subList) {
        this.recordPanel.gameObject.SetActive(true);
        foreach (KeyValuePair<UISprite, Transform> kv in this.recordPanelChildren) {
            if (subList == kv.Value) {
                kv.Value.gameObject.SetActive(true);
                kv.Key.GetComponent<BoxCollider>().enabled = false;
            }
            else {
                kv.Value.gameObject.SetActive(false);
                kv.Key.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
    /// <summary>
    /// DestroyImmediate removes the child at once, so childCount drops on each pass. A deferred
    /// Destroy would leave child 0 in place and the loop would never end.
    /// </summary>
    private void DestroyAllChildren(Transform target) {
        while (target.childCount > 0) {
            GameObject.DestroyImmediate(target.GetChild(0).gameObject);
        }
    }


    // pcUid:玩家的数据库ID, nameList:玩家名字, levelList:玩家等级, timeList:挑战时间, rankList:挑战名次, resultList:挑战结果, rootIdList:根骨群ID, jobList:玩家职业
    public void UpdateFightRecPanel (List<int> pcUid, List<string> nameList, List<int> levelList, List<string> timeList, List<int> rankList, List<int> resultList, List<int> rootIdList, List<string> jobList, List<int> indexList, List<string> faceUrlList) {
        // ModelRoot is moved far up so the preview models don't show through the record list. The
        // list is then rebuilt from the parallel lists. nameList.Count sets the number of rows, so
        // every other list must be at least that long.
        this.transform.Find("ModelRoot").transform.localPosition = new Vector3(0, 10000, 0);
        UI.ReleaseWait();
        this.spriteDic["FightRec"].transform.Find("Sprite_Event").GetComponent<UISprite>().enabled = PLAYER.isRankGoDown;
        if (OnShowFightRec != null) {
            OnShowFightRec();
        }
        DestroyAllChildren(this.recordGrid);
        ShowRecordSubList(this.fightRecListPanel);
        // Forces the record panel to full opacity in case SetRecAlpha had lowered it.
        SetRecAlpha(1);
        for (int i = 0; i < nameList.Count; i++) {
            ListItem_ArenaRec record = UI.CreateListItem<ListItem_ArenaRec>(this.recordGrid, Vector3.zero);
            record.InitRecord(pcUid[i], nameList[i], levelList[i], timeList[i], rankList[i], resultList[i], rootIdList[i], jobList[i], indexList[i], faceUrlList[i]);
        }
        // Lays out the new rows. They are all created at zero until the grid repositions them.
        this.recordGrid.GetComponent<UIGrid>().Reposition();
        
        return;
    }
    /// <summary>
    /// Fills the player's own row at the top of the ranking, then rebuilds the list. Unlike
    /// UpdateFightRecPanel, it leaves ModelRoot where it is.
    /// </summary>
    public void UpdateRankPanel (List<int> pcUid, List<string> nameList, List<int> levelList, List<int> rankList, List<int> rootIdList, List<string> jobList, List<string> faceUrlList) {
        UI.ReleaseWait();
        ShowRecordSubList(this.rankListPanel);
        DestroyAllChildren(this.rankGrid);
        int myRank = PLAYER.rank;
        this.labelDic["Rank"].text = myRank.ToString();
        // Ranks 1 to 3 show a medal sprite and hide the number. Other ranks show the number and
        // set an empty sprite name. Example: rank 2 gives jjc_img_no2.
        this.labelDic["Rank"].alpha = myRank <= 3 ? 0 : 1;
        this.spriteDic["Rank"].alpha = myRank <= 3 ? 1 : 0;
        this.spriteDic["Rank"].spriteName = myRank == 1 ? "jjc_img_no1" : myRank == 2 ? "jjc_img_no2" : myRank == 3 ? "jjc_img_no3" : string.Empty;
	// Without a face URL the icon sits at defaultIconPos at 128×128. With one it uses
	// customIconPos at 115×115.
	if(PLAYER.faceUrl == null || PLAYER.faceUrl == "") {
            rankListTexture.transform.localPosition = defaultIconPos;
            rankListTexture.SetDimensions(128, 128);
        } else {
            rankListTexture.transform.localPosition = customIconPos;
            rankListTexture.SetDimensions(115, 115);
        }
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(rankListTexture, PLAYER.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        this.labelDic["MyName"].text = PLAYER.CurrentActorInfo.name;
        this.labelDic["rankDiff"].text = TEXT.LABEL("ArenaRankDiff");
        // A zero or positive difference means the rank number grew or stayed the same, shown in
        // the fail colour with a down arrow. A negative difference uses the win colour and an up
        // arrow. Example: rank 15 against 10 yesterday shows 5 with arrow_down.
        int rankDiff = PLAYER.rank - PLAYER.yesterdayRank;
        this.labelDic["rankDiffValue"].text = Mathf.Abs(rankDiff).ToString();
        this.labelDic["rankDiffValue"].color = rankDiff >= 0 ? this.failTextColor : this.winTextColor;
        this.spriteDic["Arrow"].spriteName = rankDiff >= 0 ? "arrow_down" : "arrow_up";
        for (int i = 0; i < nameList.Count; i++) {
            ListItem_RankRec rankRec = UI.CreateListItem<ListItem_RankRec>(this.rankGrid, Vector3.zero);
            // Entries beyond MaxNumRank are overwritten with 10001 in the caller's list before
            // their row is built.
            if (rankList[i] > mJjcData.GetInt("MaxNumRank")) {
                rankList[i] = 10001;
            }
            rankRec.Init(pcUid[i], nameList[i], levelList[i], rankList[i], rootIdList[i], jobList[i], faceUrlList[i]);
        }
        this.rankGrid.GetComponent<UIGrid>().Reposition();
        return;
    }

    private void OnMyRankBtnClick(GameObject go) {
        // The scroll position is rank / 49 + 0.07. Example: rank 7 gives about 0.213.
        UIScrollBar sbar = this.rankListPanel.Find("ScrollBar").GetComponent<UIScrollBar>();
        sbar.value = PLAYER.rank / 49f + 0.07f;
    }

    #endregion

    #region ---- step one ----
    private void ShowSelectedActorDetail(GameObject go) {
        // This is the click handler on every podium and bottom-row slot. The clicked object's
        // ListItem_ChallengeActor becomes the selection. The detail view is built first, then the
        // main widgets are hidden.
        this.selectedActor = go.GetComponent<ListItem_ChallengeActor>();
        OpenActorInfoPanel();
        ShowAll(false);

    }
    public void ContinueTimer()
    {
        // Refreshes the attempt count and restarts the countdown from the shared challenge_CD.
        // StartTimer stops by itself once the detail panel is inactive.
        this.labelDic["InfoFightCntValue"].text = PLAYER.challengeCnt + "/" + PLAYER.challengeCntMax;
        StartCoroutine(StartTimer(challenge_CD));
    }

    #region 操作UI
    void OpenActorInfoPanel() {
		SOUND.PlaySound(SOUND_PATH.BtnClick3, false, null);
        // hide all
        this.transform.Find("ModelRoot").transform.localPosition = new Vector3(0, 10000, 0);

        // The detail preview goes under the Model child of the detail panel, which is shown before
        // the model is built.
        Transform charRoot = this.actorInfoPanel.Find("Model");
        this.actorInfoPanel.gameObject.SetActive(true);
        int[] ids = GetActorInfoAry(selectedActor.myActorInfo);
        GameObject character = ZooUtil.MakePreviewCharacter(selectedActor.myActorInfo.jobID, ids, charRoot,true,true);
        this.mActorModel = character;
        // When the opponent has a pet, the character shifts 50 to the left and the pet sits at x
        // 50. Both are scaled 250 and turned 180° to face the camera.
        float petOffset = 0;
        if (selectedActor.myActorInfo.petId != 0) {
            petOffset = -50;
            Data petData = DataProperty.DataListManager.inst.GetData("Pet", selectedActor.myActorInfo.petId);
            GameObject petObj = ZooUtil.MakePreviewPet(petData.Name, charRoot,true,true);
            this.mActorPetModel = petObj;
            petObj.transform.localPosition = new Vector3(50f, -154.7f, 0f);
            petObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
            petObj.transform.localScale = Vector3.one * 250f;
            challengerList.Add(petObj);
        }
        character.transform.localPosition = new Vector3(petOffset, -154.7f, 1f);
        character.transform.localRotation = Quaternion.Euler(0, 180, 0);
        character.transform.localScale = Vector3.one * 250f;
        // Removing the model's own BoxCollider keeps it from catching clicks on the detail panel.
        GameObject.DestroyImmediate(character.GetComponent<BoxCollider>());
        Actor actorScript = character.GetComponent<Actor>();
        // The character goes into both lists. actorList is cleared by OnClose, challengerList by
        // the next opponent refresh, and mActorModel by OnInfoBackBtnClick.
        this.actorList.Add(character);
        this.challengerList.Add(character);

        this.transform.Find("BackGroundMask").gameObject.SetActive(true);

        // The mode is chosen in this order. An object named 0, 1 or 2 gets Disable. Otherwise, no
        // attempts left gives Buy, a running cooldown gives FightImmed and starts the countdown,
        // and anything else gives Fight. Example: a slot named 4 with 3 attempts and 90 s of
        // cooldown gives FightImmed. int.Parse throws on a non-numeric name.
        FightBtnState showState = FightBtnState.Fight;
        int selectedIndex = int.Parse(this.selectedActor.gameObject.name);
        if (selectedIndex < 3) {
            showState = FightBtnState.Disable;
        }
        else if (PLAYER.challengeCnt <= 0) {
            showState = FightBtnState.Buy;
        }
        else if(challenge_CD > 0){
            showState = FightBtnState.FightImmed;
            StartCoroutine(StartTimer(challenge_CD));
        }
        this.labelDic["InfoRank"].text = TEXT.LABEL("ArenaInfoRank2");
        this.labelDic["InfoRankValue"].text = selectedActor.myActorInfo.rank.ToString();
        this.labelDic["InfoNameValue"].text = selectedActor.myActorInfo.name;
        this.labelDic["InfoZhanLi"].text = TEXT.LABEL("ArenaInfoPower");
        this.labelDic["InfoZhanLiValue"].text = selectedActor.myActorInfo.power.ToString();
        this.labelDic["InfoLevel"].text = TEXT.LABEL("NeedLevel");
        this.labelDic["InfoLevelValue"].text = "Lv" + selectedActor.myActorInfo.level.ToString();
        this.labelDic["InfoFightCnt"].text = TEXT.LABEL("ArenaInfoFightCnt");
        this.labelDic["InfoFightCntValue"].text = PLAYER.challengeCnt + "/" + PLAYER.challengeCntMax;
        this.labelDic["InfoTimer"].text = TEXT.LABEL("ArenaInfoTimer");

	//Pet 1
        if (selectedActor.petIDAry[0] > 0) {
            this.spriteDic["PIcon1"].enabled = true;
            this.spriteDic["PIcon1"].collider.enabled = true;
            this.spriteDic["PBorder1"].enabled = true;
            PetInfoNew this_pet = new PetInfoNew(selectedActor.petIDAry[0], selectedActor.petLevelAry[0], selectedActor.petStarAry[0]);
            UI.UpdateItemIconSprite(this.spriteDic["PIcon1"], this_pet.AtlasName, this_pet.IconName);
            this.spriteDic["PBorder1"].spriteName = this_pet.QualityBorder;
            petInfoAry[0] = this_pet;
        }
        else {
            this.spriteDic["PIcon1"].enabled = false;
            this.spriteDic["PIcon1"].collider.enabled = false;
            this.spriteDic["PBorder1"].enabled = false;
        }
	// Pet 2
        if (selectedActor.petIDAry[1] > 0) {
            this.spriteDic["PIcon2"].enabled = true;
            this.spriteDic["PIcon2"].collider.enabled = true;
            this.spriteDic["PBorder2"].enabled = true;
            PetInfoNew this_pet = new PetInfoNew(selectedActor.petIDAry[1], selectedActor.petLevelAry[1], selectedActor.petStarAry[1]);
            UI.UpdateItemIconSprite(this.spriteDic["PIcon2"], this_pet.AtlasName, this_pet.IconName);
            this.spriteDic["PBorder2"].spriteName = this_pet.QualityBorder;
            petInfoAry[1] = this_pet;
        }
        else {
            this.spriteDic["PIcon2"].enabled = false;
            this.spriteDic["PIcon2"].collider.enabled = false;
            this.spriteDic["PBorder2"].enabled = false;
        }
	// Pet 3
        if (selectedActor.petIDAry[2] > 0) {
            this.spriteDic["PIcon3"].enabled = true;
            this.spriteDic["PIcon3"].collider.enabled = true;
            this.spriteDic["PBorder3"].enabled = true;
            PetInfoNew this_pet = new PetInfoNew(selectedActor.petIDAry[2], selectedActor.petLevelAry[2], selectedActor.petStarAry[2]);
            UI.UpdateItemIconSprite(this.spriteDic["PIcon3"], this_pet.AtlasName, this_pet.IconName);
            this.spriteDic["PBorder3"].spriteName = this_pet.QualityBorder;
            petInfoAry[2] = this_pet;
        }
        else {
            this.spriteDic["PIcon3"].enabled = false;
            this.spriteDic["PIcon3"].collider.enabled = false;
            this.spriteDic["PBorder3"].enabled = false;
        }

        // The button state is applied after all the labels. The Fight and FightImmed cases toggle
        // the timer labels filled above.
        SetFightBtnState (showState);
    }

    /// <summary>
    /// Splits the seconds into hours, minutes and seconds. Hours are (s / 3600) % 24, and the
    /// seconds are reduced mod 3600 only when hours is at least 1. Example: 3725 gives 1 h 2 m 5 s,
    /// and 125 gives 0 h 2 m 5 s. The loop then counts down one step per elapsed second of
    /// Time.time while the detail panel stays active.
    /// </summary>
    IEnumerator StartTimer(int seconds) {
        float _lastTime = Time.time;
        int _hours = (seconds / 3600) % 24;
        seconds = _hours < 1 ? seconds : (seconds % 3600);
        int _minutes = seconds / 60;
        int _seconds = seconds % 60;
        UpdateTimer(_hours, _minutes, _seconds);
        bool _isTimeUp = false;
        // Closing the detail panel ends the loop without the time-up step, so the button mode is
        // left as it was.
        while (this.actorInfoPanel.gameObject.activeSelf) {
            if (Time.time - _lastTime >= 1) {
                // When a tick finds 0:00:00, the loop stops and the button switches to Fight.
                if (_hours == 0 && _minutes == 0 && _seconds == 0) {
                    _isTimeUp = true;
                    break;
                }

                // Borrow down the chain. Example: 1:00:00 becomes 0:59:59 in one step.
                _seconds--;
                if (_seconds < 0) {
                    _seconds = 59;
                    _minutes--;
                }
                if (_minutes < 0) {
                    _minutes = 59;
                    _hours--;
                }
                // Hours are clamped at 0, so a countdown that starts below one hour can't go
                // negative.
                if (_hours < 0) {
                    _hours = 0;
                }
                UpdateTimer(_hours, _minutes, _seconds);
                _lastTime = Time.time;
            }
            // Checks once per frame. A step happens only after at least one second since the last
            // one.
            yield return new WaitForEndOfFrame();
        }
        if (_isTimeUp) {
            SetFightBtnState(FightBtnState.Fight);
        }
    }
    private void UpdateTimer(int hours, int minutes, int seconds) {
        // The DateTime only serves formatting. It carries today's date with the given time and is
        // printed as minutes and seconds, so hours never appear. Each tick also reprices the
        // immediate challenge from the minutes.
        DateTime currTime = DateTime.Now;
        DateTime targetTime = new DateTime(currTime.Year, DateTime.Now.Month, DateTime.Now.Day, hours, minutes, seconds);
        this.labelDic["InfoTimerValue"].text = string.Format("{0:mm : ss}", targetTime);

        UpdateImmediateCost(minutes);
    }
   
    /// <summary>
    /// Shows or hides the main widgets. Widgets under ModelRoot get alpha 1/255 when hidden rather
    /// than 0, and full alpha when shown.
    /// </summary>
    void ShowAll(bool isVisible) {
        this.allWidgets.gameObject.SetActive(isVisible);
        GameObject modelRoot = this.transform.Find("ModelRoot").gameObject;
        UIWidget[] widgets = modelRoot.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets) {
            widget.alpha = !isVisible ? 1.0f / 255.0f : 1;
        }
    }

    /// <summary>
    /// Sets _outlinesize on every renderer under both model rows whose material uses one of three
    /// character shaders, matched by exact name. Renderers with any other shader are left alone.
    /// </summary>
    void ChangeActorOutline(float value) {
        Renderer[] rendersTop = this.topModelParent.GetComponentsInChildren<Renderer>();
        Renderer[] rendersBottom = this.bottomModelParent.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in rendersTop) {
            if (render.material.shader.name == "M3CharacterShader" || "M3HeadTopShader" == render.material.shader.name || render.material.shader.name == "M3CharacterShader_alpha") {
                render.material.SetFloat("_outlinesize", value);
            }
        }
        foreach (Renderer render in rendersBottom) {
            if (render.material.shader.name == "M3CharacterShader" || "M3HeadTopShader" == render.material.shader.name || render.material.shader.name == "M3CharacterShader_alpha") {
                render.material.SetFloat("_outlinesize", value);
            }
        }
    }
    #endregion
    #endregion

    #region ---- step two ----
    protected override void OnAwake() {
        // Registers the panel and caches the sub-panel transforms. The label and sprite
        // dictionaries are built while the sub-panels and the panel itself are switched on.
        // Afterwards everything is switched off, so the panel starts hidden. Click handlers are
        // wired only once the dictionaries exist.
        UI.AddPanel<Panel_Arena>(this);

        this.actorInfoPanel = this.transform.Find("ActorInfoPanel");
        //new 
        this.skillInfoPanel = this.actorInfoPanel.Find("SkillDetailInfo");
        this.recordPanel = this.transform.Find("RecordPanel");
        this.fightRecListPanel = this.transform.Find("RecordPanel/FightRecList");
        this.rankListPanel = this.transform.Find("RecordPanel/RankList");
        this.rulePanel = this.transform.Find("RulePanel");
        this.allWidgets = this.transform.Find("AllWidgets");
        this.petPreview = this.transform.Find("PetPreview");

        this.actorInfoPanel.gameObject.SetActive(true);
        //new
        this.skillInfoPanel.gameObject.SetActive(true);
        this.recordPanel.gameObject.SetActive(true);
        this.rankListPanel.gameObject.SetActive(true);
        this.rulePanel.gameObject.SetActive(true);

        this.gameObject.SetActive(true);

        //TITLE
        this.recordGrid = this.transform.Find("RecordPanel/FightRecList/ScrollView/Grid");
        this.rankGrid = this.transform.Find("RecordPanel/RankList/ScrollView/Grid");
        this.rankListTexture = this.transform.Find("RecordPanel/RankList/Top/Texture").GetComponent<UITexture>();

        //SHOP
        this.mArenaShop = this.transform.Find("AllWidgets/Texture_Shop").GetComponent<UITexture>();
        //ALL UI
        this.labelDic = UI.GetUIElement<UILabel>(this.transform);
        this.spriteDic = UI.GetUIElement<UISprite>(this.transform);
        //PET
        this.petRoot = petPreview.Find("MainModel");

        this.actorInfoPanel.gameObject.SetActive(false);
        //new
        this.skillInfoPanel.gameObject.SetActive(false);
        this.recordPanel.gameObject.SetActive(false);
        this.rankListPanel.gameObject.SetActive(false);
        this.rulePanel.gameObject.SetActive(false);
        this.petPreview.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
        //new 
        this.recordPanelChildren.Add(this.spriteDic["ShowFightRec"], this.fightRecListPanel);
        this.recordPanelChildren.Add(this.spriteDic["ShowRank"], this.rankListPanel);
        // close
        UIEventListener.Get(this.spriteDic["Close"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(this.spriteDic["InfoBack"].gameObject).onClick = OnInfoBackBtnClick;
        //new
        UIEventListener.Get(this.spriteDic["RecBack"].gameObject).onClick = OnRecBackBtnClick;
        // The FightRec button and the ShowFightRec tab share one handler, so both open the record
        // list.
        UIEventListener.Get(this.spriteDic["FightRec"].gameObject).onClick = OnFightRecBtnClick;

        //new 对战记录、排行榜整体界面内的active开关
        UIEventListener.Get(this.spriteDic["RuleMask"].gameObject).onClick = OnRuleBackBtnClick;
        UIEventListener.Get(this.spriteDic["PetMask"].gameObject).onClick = OnPetBackBtnClick;
        UIEventListener.Get(this.spriteDic["ShowRank"].gameObject).onClick = OnRankListBtnClick;
        UIEventListener.Get(this.spriteDic["ShowFightRec"].gameObject).onClick = OnFightRecBtnClick;
        UIEventListener.Get(this.spriteDic["RuleDetail"].gameObject).onClick = OnRuleDetailBtnClick;
        UIEventListener.Get(this.spriteDic["ChangeList"].gameObject).onClick = OnChangeListBtnClick;
        UIEventListener.Get(this.spriteDic["Detail"].gameObject).onClick = OnDetailBtnClick;
        UIEventListener.Get(this.spriteDic["PIcon1"].gameObject).onClick = OnPetBtnClick;
        UIEventListener.Get(this.spriteDic["PIcon2"].gameObject).onClick = OnPetBtnClick;
        UIEventListener.Get(this.spriteDic["PIcon3"].gameObject).onClick = OnPetBtnClick;
        // The pet skill icon reacts to press and release. Its details show only while it is held.
        UIEventListener.Get(this.spriteDic["PetSkillIcon"].gameObject).onPress = OnClickSkillIcon;

        UIEventListener.Get(this.mArenaShop.gameObject).onClick = OnShopClick;

        //MODEL ROOT
        this.topModelParent = this.transform.Find("ModelRoot/top");
        this.bottomModelParent = this.transform.Find("ModelRoot/bottom");
        //DATA
        this.mJjcData = DataProperty.DataListManager.inst.GetData("Jjc", 0);
    }

    /// <summary>
    /// The slot number is the last character of the clicked object's name. Example: PIcon2 gives 2
    /// and previews slot index 1.
    /// </summary>
    void OnPetBtnClick(GameObject go) {
        SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null);
        int i = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        ShowPetPreview(i - 1);
    }

    /// <summary>
    /// Closes the arena first, then opens the shop with argument 9. Closing the shop calls
    /// PLAYER.CheckEnableJJC.
    /// </summary>
    void OnShopClick(GameObject go) {
        OnCloseBtnClick(null);
        
        Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
        panel.Init(9);
        panel.SetVisible(true,false,false);
        panel.OnCloseEvent = PLAYER.CheckEnableJJC;
    }


    /// <summary>
    /// Empty slots are ignored. The previous preview pet is destroyed before a new one is made from
    /// the slot's pet id. The new pet is turned, scaled 250 and moved, with all its children, to
    /// the UI_Overstory layer. The type icon, score, name in quality colour and first skill icon
    /// are then filled in.
    /// </summary>
    void ShowPetPreview(int idx) {
        if (petInfoAry[idx] == null) {
            return;
        }
        PetIdx = idx;
        this.petPreview.gameObject.SetActive(true);
        GameObject.DestroyImmediate(this.petObj);
        petRoot.localRotation = Quaternion.Euler(Vector3.up * 180f);
        petObj = ZooUtil.MakePreviewPet(petInfoAry[idx].Id.ToString(), petRoot, true, true);
        petObj.transform.localPosition = Vector3.up * -118.62f;
        petObj.transform.localScale = Vector3.one * 250f;
        petObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
        ZooUtil.ChangeLayersRecursively(petObj.transform, LayerMask.NameToLayer("UI_Overstory"));
        this.spriteDic["PetType"].spriteName = petInfoAry[idx].TypeIcon;
        this.labelDic["PetScore"].text = TEXT.LABEL("BattlePower") + petInfoAry[idx].Score.ToString();
        this.labelDic["PetName"].text = petInfoAry[idx].Name_CN;
        this.labelDic["PetName"].color = petInfoAry[idx].QualityColor;

        DataProperty.Data skillData1 = DataProperty.DataListManager.inst.GetData("Skill", petInfoAry[idx].skillId1);
        this.spriteDic["PetSkillIcon"].spriteName = skillData1.GetString("icon");
    }

    /// <summary>
    /// Pressing shows the skill details of the pet at PetIdx at x -300, and releasing hides them.
    /// </summary>
    void OnClickSkillIcon(GameObject go, bool press) {
        Panel_PetSkillDetailInfo panel = UI.GetPanel<Panel_PetSkillDetailInfo>();
        if (press) {
            panel.Init(petInfoAry[PetIdx]);
            panel.SetPosition(new Vector2(-300f, 0f));
            panel.SetVisible(true, false, false);
        } else {
            panel.SetVisible(false, false, false);
        }
    }

    /// <summary>
    /// Stops the player's own actor, then resets the UI camera to orthographic at the origin with
    /// near clip -10. After that it requests the fight.
    /// </summary>
    void OnChallenge(GameObject go) {
        if (PLAYER.CurrentActor != null) {
            PLAYER.CurrentActor.ChangeToIdle();
        }
        this.uiCamera.orthographic = true;
        this.uiCamera.nearClipPlane = -10;
        this.uiCamera.transform.localPosition = Vector3.zero;

        // A single opponent always sends index 0. Otherwise the slot object's name minus 3 is
        // sent. Example: a slot named 4 sends 1.
        if (mShowModelCnt == 1) {
            NET.GAME_REQ.Request_StartChallenge(0, selectedActor.myActorInfo.uid);
        }
        else {
            NET.GAME_REQ.Request_StartChallenge(int.Parse(selectedActor.transform.name) - 3, selectedActor.myActorInfo.uid);
        }
    }
    void OnImmedChallenge(GameObject go) {
        // Sends the cost UpdateImmediateCost computed last.
        NET.GAME_REQ.Request_ChallengeImmed(mImmediateCost);
    }
    void OnBuy(GameObject go) {
        NET.GAME_REQ.Request_BuyChallengeCnt(mBuyCostPerTime);
    }

    //查看对手详情
    void OnDetailBtnClick(GameObject go)
    {
        // Asks for the opponent's full details by uid. DetailResult handles the reply.
        Friends.GetDetail(selectedActor.myActorInfo.uid, DetailResult);
        SetVisible(true, false, false);
    }

    /// <summary>
    /// Reuses the cached friend for this uid and refreshes its equipment, or builds a new Friend
    /// from the message when none is cached. It then opens the player detail panel with that
    /// friend.
    /// </summary>
    private void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        UI.ReleaseWait();
		SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null);
        IFriend friend = Friends.GetFriend(msg.uid);
        if (friend == null) friend = new Friend(msg);
        else friend.SetEquipProp(msg);

        Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
        panel.friend = friend;
        panel.SetVisible(true, false, false);
        panel.SetPostionZ();
    }

    //查看对手技能详情
    void OnInfoSkillBtnClick(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null);
        // The last character of the clicked object's name picks the petIDAry slot, whose value is
        // used as a Skill id. Example: a name ending in 2 reads petIDAry[2]. The value 1000 closes
        // the skill panel instead of filling it.
        int actorIndex = int.Parse(selectedActor.gameObject.name);
        int skillIndex = int.Parse(go.name.Substring(go.name.Length - 1, 1));
        DataProperty.Data skillData = DataProperty.DataListManager.inst.GetData("Skill", selectedActor.petIDAry[skillIndex]);
        if (selectedActor.petIDAry[skillIndex] == 1000) {
            this.skillInfoPanel.gameObject.SetActive(false);
            return;
        }

        Transform bases = this.skillInfoPanel.Find("Basic");
        Transform skills = this.skillInfoPanel.Find("Combo");
        this.skillInfoPanel.gameObject.SetActive(true);
        // A basic skill fills the Basic layout. A combo skill fills the Combo layout, which also
        // shows its two basic skills.
        if (!Share.SkillInfo.IsComboSkill(selectedActor.petIDAry[skillIndex])) {
            MonoBehaviour.print(1);
            bases.gameObject.SetActive(true);
            skills.gameObject.SetActive(false);


            GetLabel("Name", bases).text = skillData.GetString("SkillName");
            GetLabel("Lv", bases).text = "Lv" + selectedActor.petLevelAry[skillIndex];
            SkillInfo info = new SkillInfo(skillData.ID, selectedActor.petLevelAry[skillIndex], 1, -1);
            GetLabel("Des", bases).text = SkillDescriptionParser.GetDescription(info);
            GetLabel("CD", bases).text = TEXT.LABEL("SkillCoolTime") + skillData.GetString("CoolTime") + "s";
            UI.UpdateItemIconSprite(GetSprite("Final", bases), skillData.GetString("AtlasName"), skillData.GetString("icon"));
        }
        else {
            bases.gameObject.SetActive(false);
            skills.gameObject.SetActive(true);
            GetLabel("Name", skills).text = skillData.GetString("SkillName");
            SkillInfo info = new SkillInfo(skillData.ID, selectedActor.petLevelAry[skillIndex], 1, -1);
            GetLabel("Des", skills).text = SkillDescriptionParser.GetDescription(info);
            GetLabel("CD", skills).text = TEXT.LABEL("SkillCoolTime") + skillData.GetString("CoolTime") + "s";
            UI.UpdateItemIconSprite(GetSprite("Final", skills), skillData.GetString("AtlasName"), skillData.GetString("icon"));
            int skillbase1;
            int skillbase2;
            // The combo id is split into its two basic skill ids, and their icons are looked up in
            // the Skill table.
            Share.SkillInfo.GetBasicIDsFromComboSkillID(skillData.ID, out skillbase1, out skillbase2);
            DataProperty.Data tempData = DataProperty.DataListManager.inst.GetData("Skill", skillbase1);
            UI.UpdateItemIconSprite(GetSprite("Skill1", skills), tempData.GetString("AtlasName"), tempData.GetString("icon"));
            tempData = DataProperty.DataListManager.inst.GetData("Skill", skillbase2);
            UI.UpdateItemIconSprite(GetSprite("Skill2", skills), tempData.GetString("AtlasName"), tempData.GetString("icon"));
            GetLabel("Lv", skills).text = "Lv" + selectedActor.petLevelAry[skillIndex];
        }
    }
    /// <summary>
    /// Finds the child named Label_ plus the key. A missing child makes the following GetComponent
    /// call throw.
    /// </summary>
    UILabel GetLabel(string s, Transform bases) {
        return bases.Find("Label_" + s).GetComponent<UILabel>();
    }
    UISprite GetSprite(string s, Transform bases) {
        return bases.Find("Sprite_" + s).GetComponent<UISprite>();
    }

    //点击屏幕其他区域关闭技能详情界面
    void OnSkillMaskBtnClick(GameObject go) {
        this.skillInfoPanel.gameObject.SetActive(false);
    }
    #endregion
    #region ---- step three ----
    /// <summary>
    /// Builds the podium. For each entry, a model is made in the matching child of the top row
    /// without slots 3, 4 and 8. It gets the PVP animator through an override controller and is
    /// placed with the t* tables for a male job or the b* tables otherwise. actorInfoList[0] is
    /// stored first, so the list must not be empty. Each index must exist in the top row and in the
    /// three pet dictionaries.
    /// </summary>
    public void UpdateTop3ActorList (List<Share.Actor_Info> actorInfoList, Dictionary<int, int[]> petIDAry, Dictionary<int, int[]> petLevelAry, Dictionary<int, int[]> petStarAry) {
        this.firstActorInfo = actorInfoList[0];
        float[] tPosY = {
                            -89.5f,
                            -25.6f,
                            -89.5f,
                        };
        float[] bPosY = {
                            -97.2f,
                            -86.3f,
                            -14.4f
                        };
        Vector3[] tPos = {
                            new Vector3(-92f, -143f, 0f),
                            new Vector3(-270f, -267f, 0f),
                            new Vector3(90f, -240f, 0f)
                         };
        Vector3[] bPos = {
                            new Vector3(-90f, -141.71f, 0f),
                            new Vector3(-292.9f, -206.4f, 0f),
                            new Vector3(143.7f, -317.9f, 0f)
                         };
        Vector3[] tBoxPos = {
                            new Vector3(13f, -23.5f, 0f),
                            new Vector3(0, -0f, 0f), 
                            new Vector3(-32.3f, 17.6f, 0f)
                         };
        Vector3[] bBoxPos = {
                            new Vector3(0f, -23.2f, 0f),
                            new Vector3(0, -0f, 0f), 
                            new Vector3(-26.4f, 29.9f, 0f)
                         };
        Vector3[] tBoxSize = {
                            new Vector3(121.5f, 141.37f, 1f),
                            new Vector3(100f, 197.1f, 1f), 
                            new Vector3(120.5f, 178.75f, 0)
                         };
        Vector3[] bBoxSize = {
                            new Vector3(125.4f, 145.9f, 1f),
                            new Vector3(77.2f, 188.9f, 1f), 
                            new Vector3(144.64f, 129.06f, 1f)
                         };
        Vector3[] tPetPos = {
                                new Vector3(-10f, 120f, 0f),
                                new Vector3(10f, 142f, 0f),
                                new Vector3(-55, 80, 0)
                            };
        Vector3[] bPetPos = {
                                new Vector3(0f, 88.5f, 0f),
                                new Vector3(15.3f, 87.3f, 0f),
                                new Vector3(-16.7f, 123.9f, 0f)
                            };
        // The animation state is the place name plus a sex suffix. Example: the second entry with
        // a non-male job plays Second_W.
        string[] action = { "First", "Second", "Third" };
        // Both tables hold the same numbers, so distanceUp does not depend on sex.
        float[] meshPosFixValue = { -0.71f, -0.80f, -1.60f };
        float[] meshPosTopPanelFixValue = { -0.71f, -0.80f, -1.60f };
        for (int i = 0; i < actorInfoList.Count; i++) {
            Transform modelParentTransform = this.topModelParent.GetChild(i);
            int[] ids = GetActorInfoAry(actorInfoList[i]);
            // Slots 3, 4 and 8 of the GetActorInfoAry layout are zeroed for the podium models.
            ids[3] = ids[4] = ids[8] = 0;

            GameObject character = ZooUtil.MakePreviewCharacter(actorInfoList[i].jobID, ids, modelParentTransform,true,true);
            string isMale = character.GetComponent<Actor>().Info.GetSex(character.GetComponent<Actor>().Info.jobID) == "M" ? "_M" : "_W";
            AnimClipPath ACP = modelParentTransform.GetComponent<AnimClipPath>();
            Animator A = character.GetComponentInChildren<Animator>();
            AnimatorOverrideController AOC = new AnimatorOverrideController();
            AOC.runtimeAnimatorController = Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/PVP Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            A.runtimeAnimatorController = AOC;
            modelParentTransform.localPosition = isMale == "_M" ? tPos[i] : bPos[i];
            BoxCollider boxCollider = modelParentTransform.GetComponent<BoxCollider>();
            boxCollider.center = isMale == "_M" ? tBoxPos[i] : bBoxPos[i];
            boxCollider.size = isMale == "_M" ? tBoxSize[i] : bBoxSize[i];
            Vector3 uiBgPetFixValue = isMale == "_M" ? tPetPos[i] : bPetPos[i];
            character.GetComponent<shader_mananger>().distanceUp = isMale == "_M" ? meshPosFixValue[i] : meshPosTopPanelFixValue[i];
            // The state is requested through DoAnim, one frame after the controller swap just
            // above.
            StartCoroutine(DoAnim(A, action[i] + isMale));
            character.transform.localPosition = new Vector3(0, isMale == "_M" ? tPosY[i] : bPosY[i], 0); 
            if (isMale == "_M") {
                character.transform.localRotation = Quaternion.Euler(-12, 180, 0);
            }
            else {
                character.transform.localRotation = Quaternion.Euler(-15, 180, 0);
            }

            character.transform.localScale = Vector3.one * 230f;
            GameObject.DestroyImmediate(character.GetComponent<BoxCollider>());
            this.actorList.Add(character);
            ListItem_ChallengeActor item = modelParentTransform.GetComponent<ListItem_ChallengeActor>();
            // The slot receives the collider centre plus the per-sex pet offset as its pet
            // position.
            item.InitTop(actorInfoList[i], petIDAry[i], petLevelAry[i], petStarAry[i],boxCollider.center + uiBgPetFixValue);
            UIEventListener.Get(modelParentTransform.gameObject).onClick = ShowSelectedActorDetail;
        }
    }
    /// <summary>
    /// Waits until the end of the current frame, then crossfades to the state over 0.03 s.
    /// </summary>
    IEnumerator DoAnim(Animator actorAnimator, string stateName) {
        yield return new WaitForEndOfFrame();
        actorAnimator.CrossFade(stateName, 0.03f);
    }
    /// <summary>
    /// Old opponent models are destroyed and all three bottom slots hidden before the new ones are
    /// built. One opponent goes in the middle slot 1. Otherwise entry i goes in slot i, and
    /// mShowModelCnt ends up equal to the list's count.
    /// </summary>
    public void UpdateChallengeActorList (List<Share.Actor_Info> actorInfoList, Dictionary<int, int[]> petIDAry, Dictionary<int, int[]> petLevelAry, Dictionary<int, int[]> petStarAry) {
        foreach (GameObject go in this.challengerList) {
            GameObject.DestroyImmediate(go);
        }
        this.challengerList.Clear();
        mShowModelCnt = 0;
        for(int i = 0; i < 3; i++) {
            SetBottomInfoVisible(false, i);
        }
        if(actorInfoList.Count == 1) {
            mShowModelCnt = 1;
            SetChallengeInfo(1, actorInfoList[0], petIDAry[0], petLevelAry[0], petStarAry[0]);
        }
        else {
            for (int i = 0; i < actorInfoList.Count; i++) {
                SetChallengeInfo(i, actorInfoList[i], petIDAry[i], petLevelAry[i], petStarAry[i]);
                mShowModelCnt += 1;
            }
        }
    }
    /// <summary>
    /// Turns one bottom slot on or off by index.
    /// </summary>
    void SetBottomInfoVisible(bool enable,int index) {
        Transform modelParentTransform = this.bottomModelParent.GetChild(index);
        modelParentTransform.gameObject.SetActive(enable); 
    }
    /// <summary>
    /// Fills one bottom slot. The model and optional pet are placed as in the detail view but at
    /// scale 280. The data goes to the slot's ListItem_ChallengeActor, and a click on the slot
    /// opens the detail view.
    /// </summary>
    void SetChallengeInfo(int showIndex, Share.Actor_Info actor , int[] petID, int[] petLevel, int[] petStar) {
        Transform modelParentTransform = this.bottomModelParent.GetChild(showIndex);
        modelParentTransform.gameObject.SetActive(true);
        int[] ids = GetActorInfoAry(actor);
        GameObject character = ZooUtil.MakePreviewCharacter(actor.jobID, ids, modelParentTransform,true,true);

        float petOffset = 0;
        if (actor.petId != 0) {
            petOffset = -50;
            Data petData = DataProperty.DataListManager.inst.GetData("Pet", actor.petId);
            GameObject petObj = ZooUtil.MakePreviewPet(petData.Name, modelParentTransform,true,true);
            petObj.transform.localPosition = new Vector3(50f, -154.7f, 0f);
            petObj.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            petObj.transform.localScale = Vector3.one * 280f;
            challengerList.Add(petObj);
        }
        character.transform.localPosition = new Vector3(petOffset, -154.7f, 1f);
        character.transform.localRotation = Quaternion.Euler(0, 180, 0);
        character.transform.localScale = Vector3.one * 280f;
        GameObject.DestroyImmediate(character.GetComponent<BoxCollider>());
        this.actorList.Add(character);
        this.challengerList.Add(character);
        ListItem_ChallengeActor info = modelParentTransform.GetComponent<ListItem_ChallengeActor>();
        info.InitBottom(actor, petID, petLevel, petStar);
        UIEventListener.Get(modelParentTransform.gameObject).onClick = ShowSelectedActorDetail;
    }
    
    /// <summary>
    /// Starts a coroutine that waits for the named panel under UI Root and then brings it to the
    /// front.
    /// </summary>
    public void MatchMsgBoxTransform (string panelName) {
        StartCoroutine(DoMsgBoxTransform(panelName));
    }
    /// <summary>
    /// Searches again each frame until the object exists, with no time limit. It then moves the
    /// panel to z -500 and sets its depth to 99.
    /// </summary>
    IEnumerator DoMsgBoxTransform (string panelName) {
        GameObject msgGO = GameObject.Find("UI Root/" + panelName);
        while (!msgGO) {
            msgGO = GameObject.Find("UI Root/" + panelName);
            yield return new WaitForEndOfFrame();
        }
        msgGO.transform.localPosition = new Vector3(msgGO.transform.localPosition.x, msgGO.transform.localPosition.y, -500);
        msgGO.GetComponent<UIPanel>().depth = 99;
    }
    /// <summary>
    /// Packs appearance fields into a fixed ten-slot array: 0 hairId, 1 hairColorId, 2 eyeId, 3
    /// weaponBL, 4 weaponBR, 5 to 7 head parts, 8 lastMount, 9 rootId. UpdateTop3ActorList depends
    /// on this order when it blanks slots 3, 4 and 8.
    /// </summary>
    int[] GetActorInfoAry (Share.Actor_Info actorInfo) {
        int[] ids = new int[10];
        ids[0] = actorInfo.hairId;
        ids[1] = actorInfo.hairColorId;
        ids[2] = actorInfo.eyeId;

        ids[3] = actorInfo.weaponBL;
        ids[4] = actorInfo.weaponBR;
        ids[5] = actorInfo.headTopId;
        ids[6] = actorInfo.headMiddleId;
        ids[7] = actorInfo.headBottomId;
        ids[8] = actorInfo.lastMount;
        ids[9] = actorInfo.rootId;

        return ids;
    }

    /// <summary>
    /// Hides every preview model by moving ModelRoot to y 10000. The objects stay active.
    /// </summary>
    public void HideActors()
    {
        this.transform.Find("ModelRoot").transform.localPosition = new Vector3(0, 10000, 0);
    }
    public void ShowActors()
    {
        // Moves ModelRoot back to the origin. ResetModeRoot below does the same.
        this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
    }
    public void ResetModeRoot()
    {
        this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
    }

    public void OnCloseBtnClick(GameObject go) {
        UI.SetVisiblePanel<Panel_Arena>(false);
    }

	protected override void OnClose()
	{
        // Puts the player info child back at the top-left plus (147.5, -60), undoing OnOpen.
        Vector2 offset = new Vector2(147.5f, -60f);
        Panel_PlayerInfoSimple playerInfo = UI.GetPanel<Panel_PlayerInfoSimple>();
        playerInfo.transform.GetChild(0).transform.localPosition = playerInfo.GetTopLeft() + offset;

        // Destroys every model in actorList, then clears the list.
        using (List<GameObject>.Enumerator iter = actorList.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                GameObject go = iter.Current;
                GameObject.DestroyImmediate(go);
            }
        }
        actorList.Clear();

        UI.RecoverAll(true);
        // The detail panel's state is recorded before it is hidden, because the final step needs
        // to know whether it had been open.
        bool infoPanelWasOpen = this.actorInfoPanel.gameObject.activeSelf;

        // Only the topmost open layer is closed: the detail panel first, else the record panel.
        // When neither is open, the zone's BGM and opa material are restored.
        if (this.actorInfoPanel.gameObject.activeSelf) {
            this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
            this.actorInfoPanel.gameObject.SetActive(false);
        }
        else if (this.recordPanel.gameObject.activeSelf) {
            this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
            this.recordPanel.gameObject.SetActive(false);
            this.recordPanel.GetComponent<UIPanel>().alpha = 1;
        } else {

            Data zoneData = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
            // The Zone row may be missing. Then no music or material is changed.
            if (zoneData != null)
            {   
                SOUND.PlayBGM(zoneData.GetString("BGM"), 1f);
                Singleton<ZooGameCamera>.inst.opaEffect.renderer.material = Singleton<ResManager>.inst.ResLoad("Effect/opa/Materials/" + zoneData.GetString("opa"), typeof(Material)) as Material;
            }
        }
        UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
        UI.GetPanel<Panel_Resources>().SetVisible(false,false, false);
        Singleton<ZooGameCamera>.inst.MoveMainCamera(false);
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);

        //close info panel
        if (infoPanelWasOpen) {
            // Runs the full back step for the detail view, which restores the camera, depth and
            // widgets and destroys the detail models.
            OnInfoBackBtnClick(null);
        }
        
	}

    /// <summary>
    /// Removes the panel from the UI registry and destroys its whole GameObject, so this instance
    /// can't be shown again.
    /// </summary>
    public void CloseInfoPanel()
    {
        UI.RemovePanel<Panel_Arena>(this);
        GameObject.DestroyImmediate(this.gameObject);
    }

    public void OnInfoBackBtnClick(GameObject go) {
        /////skill info panel back
        if (this.skillInfoPanel.gameObject.activeSelf == true) {
            this.skillInfoPanel.gameObject.SetActive(false);
            return;
        }
        // Sets the model outline size back to 0.2.
        ChangeActorOutline(0.2f);
        this.actorInfoPanel.gameObject.SetActive(false);
        this.transform.Find("BackGroundMask").gameObject.SetActive(false);
        this.petPreview.gameObject.SetActive(false);
        if (this.mActorModel != null) {
            // Destroy is deferred to the end of the frame. The objects also remain in actorList
            // and challengerList.
            GameObject.Destroy(this.mActorModel);
        }
        if (this.mActorPetModel != null) {
            GameObject.Destroy(this.mActorPetModel);
        }

        BackToArenaPanel();        
    }

    public void SetRecAlpha(float Value) {
        // Sets the whole record panel's alpha. OnClose sets it back to 1.
        this.recordPanel.GetComponent<UIPanel>().alpha = Value;
    }

    //PK记录的返回按钮
    private void OnRecBackBtnClick(GameObject go) {
        // Closes the record panel and brings the preview models back into view.
        this.recordPanel.gameObject.SetActive(false);
        this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
    }

    private void OnPetBackBtnClick(GameObject go) {
        this.petPreview.gameObject.SetActive(false);
    }

	//小界面的返回按钮
	private void OnRuleBackBtnClick(GameObject go) {
        // Shrinks the rule background to 0 height. OnRuleDetailBtnClick rebuilds it each time it
        // opens.
        UISprite sprite = this.rulePanel.Find("RuleList/ScrollView/ScrollViewBg").GetComponent<UISprite>();
        sprite.height = 0;
        this.rulePanel.gameObject.SetActive(false);
	}

    void BackToArenaPanel() {
        // Applies the same camera settings as OnChallenge and the depth 33 that Init sets. Then it
        // shows the models and widgets again.
        this.uiCamera.orthographic = true;
        this.uiCamera.nearClipPlane = -10;
        this.uiCamera.transform.localPosition = Vector3.zero;
        GetUIPanel().depth = 33;
        this.transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
        ShowAll(true);
    }


    private void OnRankListBtnClick(GameObject go) {//排行榜按钮
        // Switches the tab sprites to the ranking tab and shows the wait indicator before
        // requesting the list. UpdateRankPanel fills the list and releases the wait.
        this.spriteDic["Highlight"].enabled = false;
        this.spriteDic["ShowFightRec"].enabled = true;
        this.spriteDic["TitleFight"].enabled = false;
        this.spriteDic["TitleFightUn"].enabled = true;
        this.spriteDic["HighlightRank"].enabled = true;
        this.spriteDic["ShowRank"].enabled = false;
        this.spriteDic["TitleRank"].enabled = true;
        this.spriteDic["TitleRankUn"].enabled = false;
        UI.Wait(true);
        NET.GAME_REQ.Request_GetArenaRankList();
    }

    private void OnFightRecBtnClick(GameObject go) {//PK记录按钮
        // Switches the tab sprites to the record tab and shows the wait indicator before
        // requesting records. UpdateFightRecPanel fills them and releases the wait.
        this.spriteDic["Highlight"].enabled = true;
        this.spriteDic["ShowFightRec"].enabled = false;
        this.spriteDic["TitleFight"].enabled = true;
        this.spriteDic["TitleFightUn"].enabled = false;
        this.spriteDic["HighlightRank"].enabled = false;
        this.spriteDic["ShowRank"].enabled = true;
        this.spriteDic["TitleRank"].enabled = false;
        this.spriteDic["TitleRankUn"].enabled = true;
        UI.Wait(true);
        NET.GAME_REQ.Request_GetArenaChallengeList();
    }

    private void OnChangeListBtnClick(GameObject go) {//换一批按钮
        NET.GAME_REQ.Request_ChangeChallengeList();
    }

    private void OnRuleDetailBtnClick(GameObject go) {
        // Lays out the rule panel from top to bottom. Each block goes below the previous one by
        // its height plus padding (24, or 5 under a heading), and the background's height adds up
        // the same amounts so the scroll area fits. Rewards come from the JJCReward table, whose
        // Rank column holds "low|high" ranges.
        this.rulePanel.gameObject.SetActive(true);
        //小界面弹出排名奖励
	    
        //prefab 显示排名奖励grid
        Transform RewardCurrGrouGrid = this.rulePanel.Find("RuleList/ScrollView/CurRewardGrid");
        Transform MaxRewardGroup = this.rulePanel.Find("RuleList/ScrollView/MaxRewardGroup");
        //prefab 显示历史最高名次奖励
        Transform RewardMaxGrid = MaxRewardGroup.Find("RewardMaxGrid");
        //prefab 显示今日可领取物品
        Transform RewardTodayGrid = this.rulePanel.Find("RuleList/ScrollView/RewardTodayGrid");

        //小界面的底图
        UISprite sprite = this.rulePanel.Find("RuleList/ScrollView/ScrollViewBg").GetComponent<UISprite>();//设置动态大小

        DataList tempList = DataListManager.inst.GetDataList("JJCReward");
        Data data = null;//当前名次对应的奖励表格Data
        Data maxdata = null;//最高名次对应的奖励表格Data
        List<Data> todayDataList = new List<Data>();
        int yPadding = 24;
        string strTemp = TEXT.LABEL("ArenaReward");
        this.labelDic["RewardDetail"].text = strTemp;
        this.labelDic["RuleTitle"].text = TEXT.LABEL("JJCRuleTitle");

        Bounds bound;
        Vector3 targetPos;

        bound = NGUIMath.CalculateRelativeWidgetBounds(this.labelDic["RewardDetail"].transform);
        targetPos = RewardCurrGrouGrid.localPosition;
        // The current-reward grid sits below the reward text by the text's height plus half a grid
        // cell.
        targetPos.y = this.labelDic["RewardDetail"].transform.localPosition.y - bound.size.y - RewardCurrGrouGrid.GetComponent<UIGrid>().cellHeight * 0.5f;
        RewardCurrGrouGrid.localPosition = targetPos;
        sprite.height = (int)bound.size.y;

        //找到当前名次对应的奖励
        for (int i = 0; i < tempList.Count; i++) {
            // Rows are checked in order, and the last row whose range contains the rank wins. No
            // match leaves data or maxdata null. Example: a Rank of "11|20" matches rank 15.
            Data data1 = tempList.GetByIndex(i);
            string rankOrder = data1.GetString("Rank");
            string[] Order = rankOrder.Split('|');
            int bottomOrder = int.Parse(Order[0]);
            int topOrder = int.Parse(Order[1]);
            if (PLAYER.rank >= bottomOrder && PLAYER.rank <= topOrder) {
                data = data1;
            }
            if (highestRank >= bottomOrder && highestRank <= topOrder) {
                maxdata = data1;
            }
        }
        //当天可领取的物品
        int index = 0;

        if (data != null) {
            // Six rows are chosen around the current reward row. Example with 20 rows: ID 8 starts
            // at 3 (rows 3 to 8), ID 19 starts at 14, and ID 3 or less starts at 0.
            index = data.ID > 5 ? data.ID < tempList.Count - 1 ? data.ID - 5 : tempList.Count - 6 : 0;
        }

        // Always reads six rows from index, so the table needs at least six.
        for (int i = index; i < index + 6; i++) {
            todayDataList.Add(tempList.GetByIndex(i));
        }
        this.labelDic["RankMax"].text = TEXT.LABEL("ArenaHighestRank");
        this.labelDic["RankMaxValue"].text = highestRank.ToString();
        // Ranks 1 to 3 show a medal sprite and hide the number, as in the rank list.
        this.labelDic["RankMaxValue"].alpha = highestRank <= 3 ? 0 : 1;
        this.spriteDic["RankMaxValue"].alpha = highestRank <= 3 ? 1 : 0;
        this.spriteDic["RankMaxValue"].spriteName = highestRank == 1 ? "jjc_img_no1" : highestRank == 2 ? "jjc_img_no2" : highestRank == 3 ? "jjc_img_no3" : string.Empty;

        sprite.height += (int)this.labelDic["RankMaxValue"].height;

        targetPos = MaxRewardGroup.localPosition;
        // The max-reward group sits half a cell below the current-reward grid, plus padding.
        targetPos.y = RewardCurrGrouGrid.localPosition.y - (int)RewardCurrGrouGrid.GetComponent<UIGrid>().cellHeight * 0.5f - yPadding;
        MaxRewardGroup.localPosition = targetPos;
        this.labelDic["ArenaFightRule"].text = TEXT.LABEL("ArenaFightRule");

        targetPos = this.labelDic["ArenaFightRule"].transform.localPosition;
        targetPos.y = MaxRewardGroup.localPosition.y - this.labelDic["RankMaxValue"].height * 0.5f - yPadding;
        this.labelDic["ArenaFightRule"].transform.localPosition = targetPos;
        sprite.height += (int)this.labelDic["ArenaFightRule"].height;

        this.labelDic["FightRuleDetail"].text = TEXT.LABEL("ArenaRuleDetail");
        targetPos = this.labelDic["FightRuleDetail"].transform.localPosition;
        targetPos.y = this.labelDic["ArenaFightRule"].transform.localPosition.y - this.labelDic["ArenaFightRule"].height - 5;
        this.labelDic["FightRuleDetail"].transform.localPosition = targetPos;
        bound = NGUIMath.CalculateRelativeWidgetBounds(this.labelDic["FightRuleDetail"].transform);
        sprite.height += (int)bound.size.y + yPadding;

        this.labelDic["RewardMaxRule"].text = TEXT.LABEL("ArenaRewardMaxRule");
        targetPos = this.labelDic["RewardMaxRule"].transform.localPosition;
        targetPos.y = this.labelDic["FightRuleDetail"].transform.localPosition.y - (int)bound.size.y - yPadding;
        this.labelDic["RewardMaxRule"].transform.localPosition = targetPos;
        sprite.height += (int)this.labelDic["RewardMaxRule"].height;

        this.labelDic["RewardMaxRuleDetail"].text = TEXT.LABEL("ArenaRewardMaxRuleDetail");
        targetPos = this.labelDic["RewardMaxRuleDetail"].transform.localPosition;
        targetPos.y = this.labelDic["RewardMaxRule"].transform.localPosition.y - this.labelDic["RewardMaxRule"].height - 5;
        this.labelDic["RewardMaxRuleDetail"].transform.localPosition = targetPos;
        bound = NGUIMath.CalculateRelativeWidgetBounds(this.labelDic["RewardMaxRuleDetail"].transform);
        sprite.height += (int)bound.size.y + 5;

        this.labelDic["RewardDayRule"].text = TEXT.LABEL("ArenaRewardDayRule");
        targetPos = this.labelDic["RewardDayRule"].transform.localPosition;
        targetPos.y = this.labelDic["RewardMaxRuleDetail"].transform.localPosition.y - this.labelDic["RewardMaxRuleDetail"].height - yPadding;
        this.labelDic["RewardDayRule"].transform.localPosition = targetPos;
        sprite.height += (int)this.labelDic["RewardDayRule"].height + yPadding;

        this.labelDic["RewardDayRuleDetail"].text = TEXT.LABEL("ArenaRewardDayRuleDetail");
        targetPos = this.labelDic["RewardDayRuleDetail"].transform.localPosition;
        targetPos.y = this.labelDic["RewardDayRule"].transform.localPosition.y - this.labelDic["RewardDayRule"].height - 5;
        this.labelDic["RewardDayRuleDetail"].transform.localPosition = targetPos;
        bound = NGUIMath.CalculateRelativeWidgetBounds(this.labelDic["RewardDayRuleDetail"].transform);
        sprite.height += (int)bound.size.y + yPadding;

        //prefab显示物品
        targetPos = RewardTodayGrid.localPosition;
        targetPos.y = this.labelDic["RewardDayRuleDetail"].transform.localPosition.y - bound.size.y - yPadding;
        RewardTodayGrid.localPosition = targetPos;

        // Without a current reward row, the layout above stays, but no reward items are filled and
        // the background is not grown further.
        if (data == null) {
            return;
        }
        
        // The Reward column holds "key:count" pairs separated by '|'. Example: "x:5|y:2" gives
        // keys x and y with counts 5 and 2.
        string[] stringAry = data.GetString("Reward").Split('|');
        List<string> keys = new List<string>();
        List<int> nums = new List<int>();
        for (int i = 0; i < stringAry.Length; i++) {
            keys.Add(stringAry[i].Split(':')[0]);
            nums.Add(int.Parse(stringAry[i].Split(':')[1]));
        }
        ListItem_ArenaRewardGroup rewardGroupCurr = RewardCurrGrouGrid.GetComponent<ListItem_ArenaRewardGroup>();
        rewardGroupCurr.Init(string.Empty, keys, nums);
        
        sprite.height += (int)RewardCurrGrouGrid.GetComponent<UIGrid>().cellHeight;

        ////显示今日可领取物品
        RewardTodayGrid.gameObject.SetActive(true);
        // There is one reward group per child of the grid, each indexed into todayDataList. The
        // grid must therefore have no more than six children.
        for (int i = 0; i < RewardTodayGrid.childCount; i++) {
            stringAry = todayDataList[i].GetString("Reward").Split('|');
            keys.Clear();
            nums.Clear();
            for (int j = 0; j < stringAry.Length; j++) {
                keys.Add(stringAry[j].Split(':')[0]);
                nums.Add(int.Parse(stringAry[j].Split(':')[1]));
            }
            string[] rankOrder = todayDataList[i].GetString("Rank").Split('|');
            string rankOrderTemp = string.Empty;
            ListItem_ArenaRewardGroup rewardGroup = RewardTodayGrid.GetChild(i).GetComponent<ListItem_ArenaRewardGroup>();
            // A range whose bounds are equal shows as a single rank with ArenaRewardRank.
            // Otherwise ArenaRewardRankRange shows both bounds.
            if (rankOrder[0] == rankOrder[1]) {
                rankOrderTemp = TEXT.LABEL("ArenaRewardRank");
                rankOrderTemp = string.Format(rankOrderTemp, rankOrder[0]);
            } else {
                rankOrderTemp = TEXT.LABEL("ArenaRewardRankRange");
                rankOrderTemp = string.Format(rankOrderTemp, rankOrder[0], rankOrder[1]);
            }
            rewardGroup.Init(rankOrderTemp, keys, nums);
            // Shifts each group's inner item grid 200 to the right of its rank label.
            rewardGroup.myGrid.transform.localPosition = Vector3.right * 200;
        }

        UIGrid tempGrid = RewardTodayGrid.GetComponent<UIGrid>();
        tempGrid.Reposition();
        // Grows the background by six cells, one for each row read into todayDataList.
        sprite.height += (int)(tempGrid.cellHeight * 6);
    }
    private void OnSkillStrategyBtnClick(GameObject go) {
        // Switches the skill inventory to JJC mode and raises the skill panel to depth 35, keeping
        // its old depth. It then hides the preview models so they don't cover that panel.
        PLAYER.SkillInventoryMode = PLAYER.InventoryMode.JJC;
        Panel_SkillOP skillOP = UI.GetPanel<Panel_SkillOP>();
        mSavedSkillOPDepth = skillOP.transform.GetComponent<UIPanel>().depth;
        skillOP.SetDepth(35);
        skillOP.SetVisible(true, false, false);
        this.transform.Find("ModelRoot").transform.localPosition = new Vector3(0, 10000, 0);
    }
    private void OnShowPrivilege() { //特权说明
    }

    public void EnableActorInfoPanel(bool enable) {
        // Shows or hides the detail panel directly. StartTimer loops only while this panel is
        // active.
        this.actorInfoPanel.gameObject.SetActive(enable);
    }
    void Update() {
        // Counts the shared static cooldown down by one whenever at least a second has passed
        // since the last step. Each step resets the mark to the current time, so if a frame lands
        // 1.2 s after the last step, the extra 0.2 s is dropped.
        if(challenge_CD > 0 && Time.time - lastCheckTime >= 1) {
            --challenge_CD;
            lastCheckTime = Time.time;
        }
    }
    /// <summary>
    /// Time of the last cooldown step. It is static, so every instance of the panel shares it with
    /// challenge_CD.
    /// </summary>
    public static float lastCheckTime = 0;
    #endregion
}
