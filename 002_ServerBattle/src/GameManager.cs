/*
 * Runs the client's scene lifecycle and a set of timed game-wide checks from one singleton that is
 * kept alive across scene loads. Update drives a small state machine: ChangeScene records a
 * target, OnChangeScene fades out and starts the async level load, OnLoadScene waits for it and
 * runs a short preload, OnBeginScene starts the new framework, and OnProcessScene ticks
 * networking, effects, sound and the framework every frame. When the loading panel finishes,
 * OnLoadingFinish applies per-zone and per-player follow-ups such as wait masks, auto hunt,
 * pending invitations and the local battle server. StartTeamBossFreshTimer must run before the
 * world boss helpers because it fills the refresh table and timings that RefreshTeamBoss,
 * CheckShowWorldBoss and GetWorldBossOpenTime read, and it also starts the family party reminder.
 * The remaining members are coroutines and helpers for gift-pack popups, floating messages,
 * cooldowns and clearing per-character state.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using CustomEventSystem;
using DataProperty;
using Logger;
using Util;
using UnityEngine;
using YunvaIM;

#endregion

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Update switches on this value each frame. A scene switch moves CHANGE, then LOAD, then
    /// BEGIN, then PROCESS, and NONE is the starting value, so nothing happens until ChangeScene is
    /// first called.
    /// </summary>
    private enum SCENESTATE
    {
        NONE,
        BEGIN,
        CHANGE,
        LOAD,
        PROCESS
    }

    /// <summary>
    /// Framework of the active scene. CreateNewFrameWork sets it during OnChangeScene, OnBeginScene
    /// starts it, OnProcessScene ticks it, and OnEndScene ends it and sets it to null.
    /// </summary>
    private IFrameWork m_currentFrameWork;
    /// <summary>
    /// Level load started by OnChangeScene. OnLoadScene polls isDone on it while the state is LOAD.
    /// </summary>
    private AsyncOperation m_asyncOperation;
    /// <summary>
    /// Target scene recorded by ChangeScene. OnChangeScene resets it to empty once the load has
    /// started.
    /// </summary>
    private string nextScene = string.Empty;

    public string NextScene
    {
        get { return nextScene; }
    }

    private SCENESTATE sceneState;

    /// <summary>
    /// Guards the body of InitAwake so the systems, the SDK and the first ChangeScene are set up
    /// only once.
    /// </summary>
    private bool m_isInitialized = false;
    /// <summary>
    /// Set on BEGIN so the first PROCESS frame skips NET.Process. OnProcessScene clears it after
    /// that frame.
    /// </summary>
    private bool m_isPrimeUpdate = true;
    public float OffsetY;
    private Panel_DungeonToast WaitPanel;
    /// <summary>
    /// Set at the end of OnLoadingFinish and cleared by ClearSaveInfo. DoFamilyParty waits for it
    /// before it checks the party times.
    /// </summary>
    private bool isPanelLoadingDone = false;
    public LayerMask NGUILayers;
    public LayerMask NGUIOverlayLayers;

    /// <summary>
    /// "HH:mm" entries from the TeamBossRefreshTime config, split on '|' by
    /// StartTeamBossFreshTimer. The loops that read it take the first entry later than now, so they
    /// expect the entries in ascending order.
    /// </summary>
    private string[] bossRefreshTime;
    /// <summary>
    /// Server time parsed in StartTeamBossFreshTimer. GetNow moves it forward by the elapsed online
    /// time.
    /// </summary>
    public DateTime curDateTime;
    /// <summary>
    /// Synced-time snapshot taken at the start of RefreshTeamBoss and CheckShowWorldBoss. The
    /// branches in those methods compare against it.
    /// </summary>
    public DateTime curDateTime1;
    /// <summary>
    /// Time.time at StartTeamBossFreshTimer, the base for GetOnlineTime.
    /// </summary>
    private float loginTime = 0f;

    /// <summary>
    /// Lead time before a boss refresh during which the countdown is shown (TeamBossWaitTime).
    /// </summary>
    private TimeSpan refreshDeltaTime = new TimeSpan();
    /// <summary>
    /// How long the boss display lasts after a refresh (TeamBossHideTime).
    /// </summary>
    public TimeSpan teamBossHideTime = new TimeSpan();

    /// <summary>
    /// Party length in seconds, from the configured Duration in minutes; for example 30 becomes
    /// 1800.
    /// </summary>
    public int partySeconds;
    public int updateEXPPeriod;
    /// <summary>
    /// Maps a weekday number, compared with (int)DayOfWeek so 0 is Sunday, to a start time. Only
    /// the Hour, Minute and Second of each value are used later. The dictionary is filled once,
    /// when empty, by DoFamilyParty.
    /// </summary>
    public Dictionary<int, DateTime> familyPartyDic = new Dictionary<int, DateTime>();
    /// <summary>
    /// One-shot flag that stops DoFamilyParty once the party tip has been posted. ClearSaveInfo
    /// resets it.
    /// </summary>
    private bool isSendFamilyMsg = false;

    //刷新时间
    private int hour;
    private int minute;
    /// <summary>
    /// Left at default(DateTime), with Ticks 0, when RefreshTeamBoss finds no entry later today.
    /// That case switches to tomorrow's first entry.
    /// </summary>
    private DateTime nextRefreshTime; //下一次刷新的时间
    private TimeSpan deltaTime = new TimeSpan(); //服务器参数传过来的刷新TimeSpan+进入游戏到下一次刷新的时间

    /// <summary>
    /// Stamped with the synced time whenever a boss coroutine reaches its show point.
    /// </summary>
    public DateTime showTeamBossTime = new DateTime(); //世界BOSS出现的时间
    /// <summary>
    /// False while the cooldown in DoInviteTimer runs.
    /// </summary>
    public bool CanInvite = true;

    /// <summary>
    /// The camera aspect is stored before OnSetResolution reads the aspect again. System init runs
    /// before data binding and UI scene setup. ChangeScene("Login") only queues the switch, and the
    /// Update frames that follow perform it. UIAdapterUtil.InitAdapterSize sits outside the guard,
    /// so it runs on every call.
    /// </summary>
    protected override void InitAwake()
    {
        if (!m_isInitialized)
        {
            m_isInitialized = true;

            CFG.CameraRatio = Camera.main.aspect;

            OnSetResolution(null);

            InitSystem();
            LoadData();

            UI.InitScene();

            UI.LoadItemIconAtlas();

            CFG_SAVE.LoadConfig();

            // Any exception from the voice/IM SDK init is swallowed, so a failure there still lets
            // the login scene be queued.
            try
            {
                YunvaIM.YunVaImSDK.instance.YunVa_Init(0, CHAT.AppID, Application.persistentDataPath, false, true);
            }
            catch (Exception)
            {
            }

            ChangeScene("Login");
            DontDestroyOnLoad(this);

            Application.targetFrameRate = 30;
        }
        UIAdapterUtil.InitAdapterSize();
    }

    /// <summary>
    /// Maps DisplayQuality 0, 1 and 2 to a width and derives the height from the aspect. For
    /// example, quality 1 with aspect 16:9 (1.777) gives 1280 x 720. Any other quality leaves the
    /// width at 0, and that value is passed on as it is.
    /// </summary>
    private void OnSetResolution(object param)
    {
        var temp = CFG.DisplayQuality;
        var ratio = Camera.main.aspect;
        var width = 0;
        switch (temp)
        {
            case 0:
                width = 1920;
                break;
            case 1:
                width = 1280;
                break;
            case 2:
                width = 1080;
                break;
        }
        Debug.Log("=== Width " + width);
        Screen.SetResolution(width, (int) (width/ratio), true);
    }

    // Test UnityCrash
    private void DoCrash()
    {
        Debug.Log("DoCrash");
        DoCrash();
    }

    private void Start()
    {
    }

    void LoadData()
    {
        TEXT.BindTable();
    }

    void InitSystem()
    {
        NET.Init();
        SOUND.Init();
        Singleton<SDKUtil>.inst.InitSDK();

        Log.SetGlobalLogger(new LOGGER());
    }

    /// <summary>
    /// Returns the active framework's ID, or "None" between OnEndScene and the next
    /// CreateNewFrameWork.
    /// </summary>
    public string CurrentScene()
    {
        if (m_currentFrameWork != null)
        {
            return m_currentFrameWork.ID;
        }

        return "None";
    }

    /// <summary>
    /// Only records the request, and Update does the work on later frames. A second call before the
    /// fade ends replaces the target, so the last call wins.
    /// </summary>
    public void ChangeScene(string sceneName)
    {
        nextScene = sceneName;
        sceneState = SCENESTATE.CHANGE;
    }

    /// <summary>
    /// Any name other than the three menu scenes gets a zone framework. This includes "Title", even
    /// though OnChangeScene treats Title as a menu scene.
    /// </summary>
    public void CreateNewFrameWork(string sceneName)
    {
        if (sceneName == "SelectCharacter")
        {
            m_currentFrameWork = new FrameWork_SelectCharacter();
        }
        else if (sceneName == "CreateCharacter")
        {
            m_currentFrameWork = new FrameWork_CreateCharacter();
        }
        else if (sceneName == "Login")
        {
            m_currentFrameWork = new FrameWork_Login();
        }
        else
        {
            m_currentFrameWork = new FrameWork_Zone();
        }
    }

    /// <summary>
    /// Runs once per load, because the state is moved to PROCESS right away. If the loading panel
    /// is still up it is marked IsEnd instead of fading in, so the panel decides when the scene is
    /// revealed.
    /// </summary>
    public void OnBeginScene()
    {
        EFF.InitScene();
        SOUND.InitScene();

        if (m_currentFrameWork != null)
        {
            m_currentFrameWork.OnBeginScene();
        }

        sceneState = SCENESTATE.PROCESS;

        if (!UI.IsPanelVisible<Panel_Loading>())
            UI.FadeIn();
        else
            UI.GetPanel<Panel_Loading>().IsEnd = true;

        // NeedWrap is consumed here, so the delayed wrap is hooked to the loading panel's finish
        // only for this one load.
        if (PLAYER.NeedWrap)
        {
            UI.GetPanel<Panel_Loading>().OnFinish = Singleton<CharacterManager>.inst.DelayPlayWrap;
            PLAYER.NeedWrap = false;
        }

        Singleton<MapManager>.inst.GetMeshTriangle(null);
    }

    public void OnEndScene()
    {
        EFF.TerminateScene();
        SOUND.TerminateScene();

        if (m_currentFrameWork != null)
        {
            m_currentFrameWork.OnEndScene();
            m_currentFrameWork = null;
        }
    } 

    /// <summary>
    /// Each frame does the work of exactly one state. A state change takes effect on the next
    /// frame, except the BEGIN to PROCESS step, which happens inside OnBeginScene.
    /// </summary>
    private void Update() 
    {
        // The debug slow mode blocks the main thread for 10 ms each frame.
        if (DEV.isTest_SlowMode)
            Thread.Sleep(10);

        var deltaTime = Time.deltaTime;
        switch (sceneState)
        {
            case SCENESTATE.BEGIN:
                m_isPrimeUpdate = true;
                OnBeginScene();
                break;
            case SCENESTATE.PROCESS:
                OnProcessScene(deltaTime);
                break;
            case SCENESTATE.CHANGE:
                OnChangeScene(deltaTime);
                break;
            case SCENESTATE.LOAD:
                OnLoadScene();
                break;
        }
    }

    /// <summary>
    /// Effects, sound and the framework are ticked only if the state is still PROCESS after
    /// NET.Process has run in this same frame, so a state change made during network processing
    /// skips the rest of the frame.
    /// </summary>
    void OnProcessScene(float deltaTime)
    {
        if (!m_isPrimeUpdate)
        {
            NET.Process(deltaTime);
        }

        if (m_isPrimeUpdate)
        {
            m_isPrimeUpdate = false;
        }

        if (sceneState == SCENESTATE.PROCESS)
        {
            EFF.Process(deltaTime);
            SOUND.Process(deltaTime);

            if (m_currentFrameWork != null)
                m_currentFrameWork.OnProcess(deltaTime);
        }
    }

    /// <summary>
    /// FadeOut is called every frame until UI.IsFadeEnd. Only then does the switch run, in this
    /// order: show the loading panel for the zone still held by MapManager, end the old framework,
    /// start the load, create the new framework and clear the target. Non-menu scenes also load
    /// their "Zone/" prefab before the level.
    /// </summary>
    void OnChangeScene(float deltaTime)
    {
        UI.FadeOut();
        if (UI.IsFadeEnd)
        {
            CheckLoading(Singleton<MapManager>.inst.zoneID);
            OnEndScene();
            if (nextScene != "SelectCharacter" && nextScene != "CreateCharacter" && nextScene != "Login" && nextScene != "Title" )
            {
                Singleton<ResManager>.inst.ResLoad("Zone/" + nextScene, typeof(GameObject));
                m_asyncOperation = Application.LoadLevelAsync(nextScene);
            }
            else
            {
                m_asyncOperation = Application.LoadLevelAsync(nextScene);
            }
            CreateNewFrameWork(nextScene);
            nextScene = string.Empty;

            sceneState = SCENESTATE.LOAD;
        }
    }

    // 로딩패널 표시
    void CheckLoading(int id)
    {
        Data zoneData = DataListManager.inst.GetData("Zone", id);
        if (zoneData == null)
            return;

        Data picData = DataListManager.inst.GetData("Zone_LoadingPic", zoneData.GetInt("LoadingPicture"));
        if (picData == null)
            return;


        var loadingPanel = UI.GetPanel<Panel_Loading>();
        loadingPanel.Init(id);
        loadingPanel.OnFinish = OnLoadingFinish;
        loadingPanel.SetVisible(true);
    }

    /// <summary>
    /// Runs when the loading panel finishes, after the new map is in place. It returns early if the
    /// current zone has no data row. Each pending PLAYER flag it handles is cleared as it is
    /// handled, so each follow-up runs once per entry.
    /// </summary>
    public void OnLoadingFinish(int id)
    {
        Data zoneData = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        if(zoneData == null)
            return;

        // A zone listed as a MapID in TeamBossNPC gets a fresh TeamBossDungeon record.
        if(IsPVPMap() == true)
            PLAYER.curTBDInfo = new TeamBossDungeon(Singleton<MapManager>.inst.zoneID);

        // Only the sign of WaitingSeconds matters here: the toast always lasts 20 seconds. Input
        // is narrowed to the Guide layer behind mask mode 1 until StartCountDown leads to
        // EnableInteraction.
        float waitTime = zoneData.GetInt("WaitingSeconds");
        if (waitTime > 0.0f)
        {
            WaitPanel = UI.CreatePanel<Panel_DungeonToast>("UI/Panel/Dungeon/" + typeof (Panel_DungeonToast).Name);
            WaitPanel.ShowToast(TEXT.MESSAGE("WaitingOtherPlayer"), 20.0f);
            WaitPanel.SetVisible(true);

            var layer = LayerMask.NameToLayer("Guide");
            UICamera.list[0].eventReceiverMask = 1 << layer;
            UI.GetPanel<Panel_GuideMask>().SetMode(1);
            UI.GetPanel<Panel_GuideMask>().SetVisible(true);
            UI.GetPanel<Panel_GuideMask>().gameObject.layer = layer;
        }

        // A dungeon played in the client runs on the local battle server: its map starts from
        // this zone's row once the map has loaded, with the player's actor in it, so the
        // map-loaded request below already goes to it.
        if (PLAYER.IsInDungeon && PLAYER.IsDungeonOnClient)
        {
            // The release comes before Start, and the actor is added only after Start has set the
            // map up from the zone row.
            ServerBattle.ServerEntry.inst.Release();
            ServerBattle.ServerEntry.inst.Start(zoneData);
            ServerBattle.ServerEntry.inst.AddActor(PLAYER.CurrentActor);
        }

        NET.GAME_REQ.Request_MapLoadingDone(Singleton<MapManager>.inst.zoneID, PLAYER.Channel);
        PLAYER.MapTransforming = false;

        // 处理完传送后的逻辑
        if (PLAYER.EnterFromWorld)
        {
            if (!FamilyBattleManager.inst.isInFamilyWar)
            {
                StartCoroutine(Singleton<GameManager>.inst.DoCheckDiscount());
            }
            PLAYER.EnterFromWorld = false;
        }

        // 继续自动寻路
        if (PLAYER.isAutoPathfinding == 1)
        {
            NET.GAME_REQ.Request_AutoPathFinding(PLAYER.autoPFTarget, PLAYER.autoPFType);
        }

        //副本地图加载完成，如果挂机则自动挂机
        if (QuestManager.curMainQuest.ID > 1400 && PLAYER.IsInDungeonMode() == true)
        {
            if ((PLAYER.DungeonModeInfo != PLAYER.DungeonMode.Arena &&
                 PLAYER.DungeonModeInfo != PLAYER.DungeonMode.Runfor &&
                PLAYER.CurDungeonInfo != null &&
                PLAYER.CurDungeonInfo.DungeonType != 13 && PLAYER.CurDungeonInfo.DungeonType != 24)
                || PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
            {
                PLAYER.auto_hunt = true;
                UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(true);
            }
        }

        // 检查引导
        Singleton<GuideManager>.inst.Begin = true;
        Singleton<GuideManager>.inst.CheckGuideTrigger(true);

        // 玩家信息快捷列表
        PLAYER.CheckFastList(PLAYER.QuickEquipMode.OnLine);

        // Pending invites and popups are shown only on a non-PVP, non-dungeon map, and only when
        // no guide step with a non-zero Start is running. Otherwise the function effect is just
        // switched off.
        if (Singleton<MapManager>.inst.PVPType == PVPType.NONE && !PLAYER.IsInDungeonMode() &&
            (Singleton<GuideManager>.inst.CurGuideInfo == null ||
             Singleton<GuideManager>.inst.CurGuideInfo.CurStep.Start == 0.0f))
        {
            if (PLAYER.isNeedTeamHelp)
            {
                PLAYER.isNeedTeamHelp = false;
                var panel1 = UI.GetPanel<Panel_TeamInvite>();
                panel1.SetVisible(true);
            }

            if (PLAYER.isWeddingInvitationReceived)
            {
                PLAYER.isWeddingInvitationReceived = false;
                var panel = UI.GetPanel<Panel_WeddingInvite>();
                panel.Init(WeddingManager.inst.senderName, WeddingManager.inst.senderDate);
                panel.SetVisible(true);
                WeddingManager.inst.ClearPanelDelayShowNameAndDate();
            }                

            if(PLAYER.isWeddingConfirmReceived)
            {
                PLAYER.isWeddingConfirmReceived = false;
                var panel = UI.GetPanel<Panel_ConfirmWeddingInvite>();
                panel.Init(WeddingManager.inst.senderName, WeddingManager.inst.senderDate);
                panel.SetVisible(true);
                WeddingManager.inst.ClearPanelDelayShowNameAndDate();
                WeddingManager.inst.ClearPanelDelayShowNameAndDate();
            }

            if(PLAYER.isWeddingRefuseReceived)
            {
                PLAYER.isWeddingRefuseReceived = false;
                var panel = UI.GetPanel<Panel_RefuseWeddingInvite>();
                panel.Init(WeddingManager.inst.senderDate);
                panel.SetVisible(true);
            }

            if (UI.CheckIdleMode())
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().function.setEff(true);
            }
            else
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().function.setEff(false);
            }

            // The first completed camp daily quest raises its red dot and opens tab 1 of the quest
            // detail panel on the UI_Overstory layer. The loop stops after that one.
            foreach (var child in QuestManager.campDailyDic)
            {
                if (child.Value.IsComplete == true)
                {
                    RedEventManager.inst.EventDic[RedEventManager.EventType.CampDaily].Changed = true;
                    var pannelQuestDetail = UI.GetPanel<Panel_QuestDetail>();
                    pannelQuestDetail.SetTabIndex(1);
                    pannelQuestDetail.SetVisible(true);
                    pannelQuestDetail.transform.ChangeLayersRecursively("UI_Overstory");
                    break;
                }
            }
            // 副本地图
            if (PLAYER.ShowDungeonMapID > 0)
            {
                // A pending UseTreasure flag is consumed in place of opening the map.
                // ShowDungeonMapID stays set, so the map can open on a later entry.
                if (TeamManager.UseTreasure)
                {
                    TeamManager.UseTreasure = false;
                }
                else
                {
                    var panel = PLAYER.OpenPanel(PLAYER.ShowDungeonMapID);
                    panel.OnCloseEvent = isShowDungeonMap;
                    PLAYER.ShowDungeonMapID = 0;
                }
            }
            // 签到
            if (PLAYER.EnterZone_WSignOpen)
            {
                var p = UI.GetPanel<Panel_Welfare>();
                p.TargetPage = 2;
                p.SetVisible(true);
                PLAYER.EnterZone_WSignOpen = false;
            }

            if (ActivityManager.IsHaveRedDot)
            {
                RedEventManager.inst.EventDic[RedEventManager.EventType.ActivityBox].Changed = true;
            }
        }
        else
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().function.setEff(false);
        }

        FamilyManager.Inst.Help.ContinueToHelp();

        // 尋寶地圖切入
        if (QuestManager.FindTreasureState)
        {
            // Invoked by name after 0.5 s so the move is sent after the rest of this setup.
            Invoke("DoFindTreasure", 0.5f);
        }

        // 挂机检测
        BattleAssistManager.inst.CheckAutoCollectInPVP1();
        BattleAssistManager.inst.CheckAutoNPCInPVP2();
        CampBattleManager.inst.UpdateLastWin();
        PVPExpManager.Inst.CheckShowPVPExp();
        if(HonorBattleManager.inst.CanJoinBattle)
        {
            HonorBattleManager.inst.UpdateBattlePanel();
        }

        // The VIP and stronger-equipment checks are queued for the UI's delayed refresh instead of
        // running now.
        var invoke = new UI.DelayReflushUIMsg(UI.DelayType.CHECK_VIP, null);
        UI.DelayReflushQue.Enqueue(invoke);

        var invoke1 = new UI.DelayReflushUIMsg(UI.DelayType.CHECK_STRONGEREQUIP, null);
        UI.DelayReflushQue.Enqueue(invoke1);

        if (!PLAYER.IsInDungeonMode())
        {
            PLAYER.CheckShowPromotionShop();
        }

        // Releases the wait in DoFamilyParty.
        isPanelLoadingDone = true;

        if(FamilyDungeonManager.Inst.IsInFamilyDungeon() == true)
        {
            FamilyDungeonManager.Inst.Infos[FamilyDungeonManager.Inst.CurId].MSingleDamage = 0;
            FamilyDungeonManager.Inst.ShowBattleInfo();
        }

        if(FamilyBattleManager.inst.isInFamilyWar == true)
        {
            // The null check is on CurrentActor, while the observer flag is written on
            // CurrentActorInfo.
            if(PLAYER.CurrentActor != null)
                PLAYER.CurrentActorInfo.IsObserver = FamilyBattleManager.inst.IsAudience;
            FamilyBattleManager.inst.ShowBattleInfo();
        }

        WeddingManager.inst.CheckContinueGotoMuShi();        
    }

    /// <summary>
    /// The treasure marker effect is created only when none exists, then the player is sent toward
    /// the treasure's x/z position with client-side pathfinding marked.
    /// </summary>
    void DoFindTreasure()
    {
        if (PLAYER.SearchTreasure == null)
        {
            PLAYER.SearchTreasure =
                OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_XZBC", UI.GetRoot(), true);
        }

        PLAYER.autoDestination = new Vec2(QuestManager.treasurePos.x, QuestManager.treasurePos.z);
        NET.GAME_REQ.Move(QuestManager.treasurePos);
        PLAYER.IsFindPathInClient = true;
    }

    public void isShowDungeonMap()
    {
    }

    /// <summary>
    /// Linear scan of TeamBossNPC for a row whose MapID equals the current zone.
    /// </summary>
    private bool IsPVPMap()
    {
        DataList teamBossList = DataListManager.inst.GetDataList("TeamBossNPC");
        for (int i = 0; i < teamBossList.Count; ++i)
        {
            Data data = teamBossList.GetByIndex(i);
            if (data.GetInt("MapID") == Singleton<MapManager>.inst.zoneID)
                return true;
        }
        return false;
    }

    IEnumerator DoWait(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        Singleton<GameManager>.inst.EnableInteraction();
    }

    /// <summary>
    /// Hides the waiting toast and shows the ready-go panel, whose finish calls EnableInteraction.
    /// </summary>
    public void StartCountDown()
    {
        if (WaitPanel != null)
        {
            WaitPanel.SetVisible(false);
        }

        var panel = UI.GetPanel<Panel_ArenaReadyGo>();
        panel.OnFinish = EnableInteraction;
        panel.SetVisible(true);
    }

    /// <summary>
    /// Undoes the input lock set in OnLoadingFinish by resetting the event mask and hiding the
    /// guide mask.
    /// </summary>
    public void EnableInteraction()
    {
        UICamera.list[0].eventReceiverMask = LayerMask.NameToLayer("Everything");
        UI.GetPanel<Panel_GuideMask>().SetVisible(false);

        PLAYER.DisableJoystick(true);
    }

    // 프리로딩 
    IEnumerator StartPreloadRes(string sceneName)
    {
        PreloadManager.Inst.Loading = true;
        if (UI.IsPanelVisible<Panel_Loading>() == true)
        {
        }
        PreloadManager.Inst.StartPreload(sceneName);
        yield return new WaitForSeconds(0.1f);
        sceneState = SCENESTATE.BEGIN;

        PreloadManager.Inst.Loading = false;
    }

    /// <summary>
    /// Polled every frame in LOAD until the level reports done and no preload is running.
    /// </summary>
    void OnLoadScene()
    {
        if (m_asyncOperation != null && m_asyncOperation.isDone == true && PreloadManager.Inst.Loading == false)
            StartCoroutine(StartPreloadRes(Application.loadedLevelName));
    }

    /// <summary>
    /// The SDK report is sent only when actor info exists. Config is saved only when the loaded
    /// level is a gameplay scene, that is, not empty, Launch, Title, Login, SelectCharacter or
    /// CreateCharacter. Chatters are always saved before the network shuts down.
    /// </summary>
    private void OnApplicationQuit()
    {
        if( PLAYER.CurrentActorInfo != null && PLAYER.CurrentActor != null )
        {
            SDKUtil.inst.SubmitGameInfo("4", PLAYER.CurrentActorInfo.uid,
                PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level,
                PLAYER.GameServerID, PLAYER.GameServerName,
                 RefreshTimer.inst.GetUnixTimeStampSeconds(PLAYER.createPlayerTime), "-1",
                 PLAYER.CurrentActor.VipLevel);
        }

        SDKUtil.inst.Release();

        string scene = Application.loadedLevelName;
        if (scene != "" &&
            scene != "Launch" && scene != "Title" &&
            scene != "Login" && scene != "SelectCharacter" && scene != "CreateCharacter")
        {
            CFG_SAVE.SaveConfig();
        }

        CFG_SAVE.SaveChatter();

        NET.Terminate();
    }

    /// <summary>
    /// Stopping by name, then starting by name, restarts the countdown, so each call pushes the end
    /// time back.
    /// </summary>
    public void AutoHuntTimer()
    {
        StopCoroutine("DoAutoHuntTimer");
        StartCoroutine("DoAutoHuntTimer");
    }

    public void StopAutoHuntTimer()
    {
        StopCoroutine("DoAutoHuntTimer");
    }

    /// <summary>
    /// The delay comes from GameConfig row 10 "default", in seconds, measured with scaled Time.time
    /// and checked once per frame.
    /// </summary>
    IEnumerator DoAutoHuntTimer()
    {
        var lastTime = Time.time;
        var delay = DataListManager.inst.GetData("GameConfig", 10).GetFloat("default");
        while (Time.time - lastTime < delay)
        {
            yield return new WaitForEndOfFrame();
        }

        UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(true);
        UI.MessageLine(TEXT.MESSAGE("TempOperationEnd"));
    }

    public void DungeonResPanel()
    {
        StartCoroutine(DoDungeonResPanel());
    }  
    
    /// <summary>
    /// Waits for a result panel to exist and finish, then waits one more second. In a dungeon it
    /// swaps that panel for the card panel, except for dungeon type 19 unless the result mode is
    /// WonderLand.
    /// </summary>
    IEnumerator DoDungeonResPanel()
    {        
        while (UI.curDungeonResPanel == null)
            yield return new WaitForEndOfFrame();

        while (!UI.curDungeonResPanel.isFinish)
            yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1);
        if (PLAYER.IsInDungeon == true)
        {
            if ((PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType != 19) ||
                PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand)
            {
                UI.curDungeonResPanel.SetVisible(false);
                Panel_DungeonResCard card = UI.GetPanel<Panel_DungeonResCard>();                
                card.SetVisible(true);
            }                
        }
    }

    /// <summary>
    /// Returns the Coroutine so the caller can yield on it or stop it.
    /// </summary>
    public Coroutine OnAskPVPChallenge()
    {
        return StartCoroutine(Friends.DoBoxTimer());
    }

    public void RemoveCampBuildQuest()
    {
        StartCoroutine(DoRemoveCampBuild());
    }

    /// <summary>
    /// Polls each frame until the camp build quest exists, then removes it.
    /// </summary>
    IEnumerator DoRemoveCampBuild()
    {
        while (QuestManager.campBuildQuest == null)
        {
            yield return new WaitForEndOfFrame();
        }

        QuestManager.RemoveCampBuildQuest();
    }
    
    /// <summary>
    /// The config strings go through TimeSpan.Parse, so "00:20:00" means 20 minutes. Only
    /// DoTeamBossTimer is stopped here, and RefreshTeamBoss stops and restarts the other boss
    /// coroutines it uses.
    /// </summary>
    public void StartTeamBossFreshTimer(string now)
    {
        StopCoroutine("DoTeamBossTimer");
        var data = DataListManager.inst.GetData("ConstConfig", 1);
        refreshDeltaTime = TimeSpan.Parse(data.GetString("TeamBossWaitTime")); //20分钟前刷新BOSS数据
        teamBossHideTime = TimeSpan.Parse(data.GetString("TeamBossHideTime")); //UI隐藏的时间
        bossRefreshTime = data.GetString("TeamBossRefreshTime").Split('|');
        curDateTime = DateTime.Parse(now);
        PLAYER.CheckZeroOclock();

        loginTime = Time.time;
        RefreshTeamBoss();
        StartCoroutine(DoFamilyParty());
      }

    /// <summary>
    /// StartTime holds "weekday|HH:mm" items joined by '+'. For example, "5|20:30+6|20:30" gives
    /// {5: 20:30, 6: 20:30} on today's date. A repeated weekday would make Add throw.
    /// </summary>
    private IEnumerator DoFamilyParty()
    { 
        if (familyPartyDic.Count == 0)
        {
            var data = DataListManager.inst.GetData("FamilyBarConfig", 1);
            string[] startAry = data.GetString("StartTime").Split('+');
            foreach (string i in startAry)
            {
                string[] sAry = i.Split('|');
                DateTime curTime = RefreshTimer.inst.GetSyncTime();
                DateTime startTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, ZALVEROUtil.ToInt(sAry[1].Split(':')[0]), ZALVEROUtil.ToInt(sAry[1].Split(':')[1]), 0);
                familyPartyDic.Add(ZALVEROUtil.ToInt(sAry[0]), startTime);
            }
            partySeconds = data.GetInt("Duration") * 60;
            updateEXPPeriod = data.GetInt("UpdatePeriod");
        }        
        // Nothing is checked until an actor exists and OnLoadingFinish has completed.
        while (PLAYER.CurrentActor == null || isPanelLoadingDone == false)
        {
            yield return null;
        }

        // Loops while the tip is unsent and a party is still ahead today. The first check that
        // falls inside a party window posts the tip once. The second check, after another second,
        // runs whether or not the family conditions held.
        while (isSendFamilyMsg == false && CheckFamilyParty() == true)
        {
            bool isOpen = Verification.Verify(FUNCTION_OPEN_CONDITION.FAMILY, PLAYER.CurrentActor);
            bool joinFamily = FamilyManager.Inst.CurInfo != null || FamilyManager.Inst.RealTimeFamilyId != -1;
            if (isOpen == true && joinFamily == true)
            {
                yield return new WaitForSeconds(1f);
                bool inFamilyBarrack = CanJoinFamilyParty();
                if (inFamilyBarrack == true)
                {
                    string msg = TEXT.MESSAGE("FamilyPartyTip");
                    NoticeManager.Inst.AddFamilyMsg(msg);
                    isSendFamilyMsg = true;
                    break;
                }
            }

            yield return new WaitForSeconds(1);
            bool canJoin = CanJoinFamilyParty();
            if (canJoin == true)
            {
                string msg = TEXT.MESSAGE("FamilyPartyTip");
                NoticeManager.Inst.AddFamilyMsg(msg);
                isSendFamilyMsg = true;
                break;
            }
        }
    }

    /// <summary>
    /// True if today's weekday has a party that has not started yet. For example, key 5 with 20:30
    /// on a Friday is true at 20:00 and false at 20:31.
    /// </summary>
    public bool CheckFamilyParty()
    {
        DateTime curTime = RefreshTimer.inst.GetSyncTime();
        foreach (var i in familyPartyDic)
        {
            DateTime startTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, i.Value.Hour, i.Value.Minute, i.Value.Second);
            if ((int)curTime.DayOfWeek == i.Key && curTime <= startTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True inside [start, start + partySeconds] on that weekday. For example, 20:30 with 1800
    /// seconds covers 20:30 to 21:00, both ends included.
    /// </summary>
    public bool CanJoinFamilyParty()
    {
        DateTime curTime = RefreshTimer.inst.GetSyncTime();
        foreach (var i in familyPartyDic)
        {
            DateTime startTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, i.Value.Hour, i.Value.Minute, i.Value.Second);
            DateTime endTime = startTime.AddSeconds(partySeconds);
            if ((int)curTime.DayOfWeek == i.Key && curTime >= startTime && curTime <= endTime)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Walks the entries in enumeration order and returns the first party later this week or later
    /// today. If none matches, it returns the first entry, which is next week's. Minutes are
    /// padded, so 5 becomes "05". An empty schedule gives an empty string.
    /// </summary>
    public string GetFamilyPartyStartTime()
    {
        DateTime curTime = RefreshTimer.inst.GetSyncTime();
        foreach (var i in familyPartyDic)
        {
            DateTime startTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, i.Value.Hour, i.Value.Minute, i.Value.Second);
            if ((int)curTime.DayOfWeek < i.Key)
            {
                string day = string.Format(TEXT.LABEL("EveryWeek"), GetDayOfWeekCN(i.Key), i.Value.Hour, i.Value.Minute < 10 ? "0" + i.Value.Minute : i.Value.Minute.ToString());
                return string.Format(TEXT.MESSAGE("FamilyPartyStartTime"), day);
            }
            else if((int)curTime.DayOfWeek == i.Key)
            {
                if (curTime < startTime)
                {
                    string day = string.Format(TEXT.LABEL("EveryWeek"), GetDayOfWeekCN(i.Key), i.Value.Hour, i.Value.Minute < 10 ? "0" + i.Value.Minute : i.Value.Minute.ToString());
                    return string.Format(TEXT.MESSAGE("FamilyPartyStartTime"), day);
                }
            }            
        }
        foreach (var i in familyPartyDic)
        {
            string day = string.Format(TEXT.LABEL("EveryWeek"), GetDayOfWeekCN(i.Key), i.Value.Hour, i.Value.Minute < 10 ? "0" + i.Value.Minute : i.Value.Minute.ToString());
            return string.Format(TEXT.MESSAGE("FamilyPartyStartTime"), day);
        }
        return string.Empty;
    }

    /// <summary>
    /// Acts only when the Android notch handling is enabled and the string is non-empty. int.Parse
    /// throws if the text is not a number.
    /// </summary>
    public void OnChangeDeviceOrientation(string orientation)
    {
        if (PhoneNativeUtil.IsAndroidNotchEnable() == false)
            return;

        if (string.IsNullOrEmpty(orientation) == true)
            return;

        EventManager.Dispatch("OnIPhoneXMask", int.Parse(orientation));
    }

    /// <summary>
    /// Follows the DayOfWeek numbering, so 0 (Sunday) maps to the "Seven" label. Anything outside 0
    /// to 6 gives an empty string.
    /// </summary>
    private string GetDayOfWeekCN(int num)
    {
        switch (num)
        {
            case 0:
                return TEXT.LABEL("Seven");
            case 1:
                return TEXT.LABEL("One");
            case 2:
                return TEXT.LABEL("Two");
            case 3:
                return TEXT.LABEL("Three");
            case 4:
                return TEXT.LABEL("Four");
            case 5:
                return TEXT.LABEL("Five");
            case 6:
                return TEXT.LABEL("Six");
        }
        return string.Empty;
    }

    /// <summary>
    /// Uses the table filled by StartTeamBossFreshTimer. With "12:00|20:00": at 12:10 it returns
    /// empty, at 15:00 it returns "20 : 00", and at 21:00 it falls back to the first entry, "12 :
    /// 00".
    /// </summary>
    public string GetWorldBossOpenTime()
    {
        var dt = RefreshTimer.inst.GetSyncTime();
        foreach (string timeStr in bossRefreshTime)
        {
            var sAry = timeStr.Split(':');
            if (dt.Hour == ZALVEROUtil.ToInt(sAry[0]) && (dt.Minute - ZALVEROUtil.ToInt(sAry[1])) <= 30)
                return string.Empty;
            if (dt.Hour < ZALVEROUtil.ToInt(sAry[0]))
            {
                var temp =new DateTime(dt.Year,dt.Month,dt.Day,ZALVEROUtil.ToInt(sAry[0]),ZALVEROUtil.ToInt(sAry[1]),0);
                return string.Format("{0:HH : mm}", temp);
            }

        }

        var sAry1 = bossRefreshTime[0].Split(':');
        var temp1 = new DateTime(dt.Year, dt.Month, dt.Day, ZALVEROUtil.ToInt(sAry1[0]), ZALVEROUtil.ToInt(sAry1[1]), 0);
        return string.Format("{0:HH : mm}", temp1);
    }

    /// <summary>
    /// Scaled seconds since StartTeamBossFreshTimer.
    /// </summary>
    public float GetOnlineTime()
    {
        return Time.time - loginTime;
    }

    /// <summary>
    /// For example, a server time of 10:00:00 read 90 seconds ago gives 10:01:31, because of the
    /// extra second added here.
    /// </summary>
    public DateTime GetNow()
    {
        return curDateTime.AddSeconds(GetOnlineTime()).AddSeconds(1);
    }

    /// <summary>
    /// Picks the first refresh later today and starts one coroutine for it. Traces with a 20 min
    /// lead and a 30 min hide time and the next refresh at 20:00: at 19:50 the 10 min gap is within
    /// the lead, so DoWaitLogin starts. At 19:35 the 25 min gap gives DoTeamBossTimer(5 min). At
    /// 19:10 the 50 min gap is at least 60 - 30, so the slot an hour earlier, 19:00, is checked,
    /// and 10 min &lt; 30 gives DoShowTeamBoss(20 min).
    /// </summary>
    private void RefreshTeamBoss()
    {
        curDateTime1 = RefreshTimer.inst.GetSyncTime();

        nextRefreshTime = default(DateTime);

        foreach (var timeStr in bossRefreshTime)
        {
            var sAry = timeStr.Split(':');
            hour = ZALVEROUtil.ToInt(sAry[0]);
            minute = ZALVEROUtil.ToInt(sAry[1]);

            //进入游戏时间小于刷新时间时
            if ((curDateTime1.Hour < hour) || (curDateTime1.Hour == hour && curDateTime1.Minute < minute))
            {
                nextRefreshTime = new DateTime(curDateTime1.Year, curDateTime1.Month, curDateTime1.Day, hour, minute, 0);
                TimeSpan ts = nextRefreshTime - curDateTime1; //进入游戏到下一次刷新的时间

                if (ts.TotalSeconds > 0)
                {
                    if (ts.TotalSeconds < (new TimeSpan(1, 0, 0) - teamBossHideTime).TotalSeconds)
                    {
                        if (ts.TotalSeconds <= refreshDeltaTime.TotalSeconds) //进入游戏到下一次刷新的时间20分钟 以内
                        {
                            deltaTime = refreshDeltaTime - ts;
                            StopCoroutine("DoWaitLogin");
                            StartCoroutine("DoWaitLogin", nextRefreshTime);
                        }
                        else
                        {
                            StopCoroutine("DoTeamBossTimer"); //进入游戏到下一次刷新的时间20分钟 以外
                            StartCoroutine("DoTeamBossTimer", ts - refreshDeltaTime);
                        }

                    }
                    else
                    {
                        // The previous slot is taken as one hour before the same minute. For hour
                        // 0 it uses 23:mm on the current date.
                        DateTime lastTime = new DateTime();

                        if (hour == 0)
                        {
                            lastTime = new DateTime(curDateTime1.Year, curDateTime1.Month, curDateTime1.Day, 23, minute, 0);
                        }
                        else
                        {
                            lastTime = new DateTime(curDateTime1.Year, curDateTime1.Month, curDateTime1.Day, hour - 1, minute, 0);
                        }

                        ts = curDateTime1 - lastTime;
                        if (ts.TotalSeconds > 0 && ts < teamBossHideTime)
                        {
                            StopCoroutine("DoShowTeamBoss");
                            StartCoroutine("DoShowTeamBoss", teamBossHideTime - ts);
                        }
                    }
                }

                break;
            }
        }
        {
            // No later entry today, so the first entry tomorrow is scheduled with the same
            // lead-time split.
            if (nextRefreshTime.Ticks == 0) //刚进入游戏
            {
    
                DateTime nextDate ;

                hour = ZALVEROUtil.ToInt(bossRefreshTime[0].Split(':')[0]);
                minute = ZALVEROUtil.ToInt(bossRefreshTime[0].Split(':')[1]);
                nextDate = curDateTime1.AddDays(1);
                nextRefreshTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, hour, minute, 0);
                TimeSpan ts = nextRefreshTime - curDateTime1;
                if (ts.TotalSeconds > 0 && ts.TotalSeconds <= refreshDeltaTime.TotalSeconds)
                {
                    deltaTime = refreshDeltaTime - ts;
                    StopCoroutine("DoWaitLogin");
                    StartCoroutine("DoWaitLogin", nextRefreshTime);
                }
                else
                {
                    StopCoroutine("DoTeamBossTimer");
                    StartCoroutine("DoTeamBossTimer", ts - refreshDeltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Time spent waiting for the actor is subtracted from the remaining display time. The panel is
    /// updated only outside dungeons. After the display time, RefreshTeamBoss schedules the next
    /// slot. Elapsed time here is wall-clock DateTime.Now, not synced time.
    /// </summary>
    IEnumerator DoShowTeamBoss(TimeSpan ts)
    {
        DateTime lastTime = DateTime.Now;
        while (PLAYER.CurrentActor == null)
        {
            yield return null;
        }
        TimeSpan reUpdateTime = new TimeSpan();
        if (PLAYER.IsInDungeon == false)
        {
            TimeSpan deltaTime = DateTime.Now - lastTime;
            var panel = UI.GetPanel<Panel_PlayerInfoSimple>();
            reUpdateTime = ts - deltaTime;
            panel.ShowWorldBoss(false, true, reUpdateTime);
        }
        else
        {
            TimeSpan deltaTime = DateTime.Now - lastTime;
            reUpdateTime = ts - deltaTime;
        }
        showTeamBossTime = RefreshTimer.inst.GetSyncTime();
        DateTime nowTime = DateTime.Now;

        while((DateTime.Now - nowTime) <= reUpdateTime)
        {
            yield return null;
        }

        RefreshTeamBoss();
    }

    /// <summary>
    /// Waits for the actor and a visible info panel, then shows the countdown to nextTime. If that
    /// time has already passed, a 1 second span is used. The hide period is counted from the moment
    /// of showing, and after it ends the next slot is scheduled and the camp gem is shown if the
    /// build quest is complete.
    /// </summary>
    IEnumerator DoWaitLogin(DateTime nextTime)
    {
        showTeamBossTime = RefreshTimer.inst.GetSyncTime();
        while (PLAYER.CurrentActor == null)
        {
            yield return null;
        }
        var panel = UI.GetPanel<Panel_PlayerInfoSimple>();
        while (panel.IsVisible() == false)
        {
            yield return null;
        }
        TimeSpan span = nextTime - RefreshTimer.inst.GetSyncTime();

        if (span.TotalSeconds < 0)
        {
         
            var time1 = DateTime.Now;
            var time2 = time1.AddSeconds(1);
            span = time2 - time1;
        }

        panel.ShowWorldBoss(true, false, span);
        showTeamBossTime = RefreshTimer.inst.GetSyncTime();
        var dt = DateTime.Now;
        while ((DateTime.Now - dt) <= teamBossHideTime)
        {
            yield return null;
        }

        RefreshTeamBoss();
        if (QuestManager.campBuildQuest != null && QuestManager.campBuildQuest.IsComplete == true)
        {
            PLAYER.CurrentActor.m_gaugeBar.ShowGem(CampManager.GemId.ToString());
        }
    }

    /// <summary>
    /// Redraws the boss state against the stored nextRefreshTime. Before the refresh, within the
    /// lead time, it shows a countdown. Beyond the hide time, the time left is hide time minus the
    /// minutes and seconds past the hour, so 30 min at 19:10:15 leaves 19:45. After the refresh, it
    /// resumes the display within the hide time and hides it otherwise.
    /// </summary>
    public void CheckShowWorldBoss()
    {
        curDateTime1 = RefreshTimer.inst.GetSyncTime();

        var ts = nextRefreshTime - curDateTime1;
        var panel = UI.GetPanel<Panel_PlayerInfoSimple>();
        if (ts.TotalSeconds > 0)
        {
            if (ts.TotalSeconds < refreshDeltaTime.TotalSeconds)
                panel.ShowWorldBoss(false, false, ts);
            else if(ts.TotalSeconds > teamBossHideTime.TotalSeconds)
            {
                TimeSpan reUpdateTime = teamBossHideTime - new TimeSpan(0, curDateTime1.Minute, curDateTime1.Second);
                panel.ShowWorldBoss(false, true, reUpdateTime);
            }
        }
        else
        {
            ts = curDateTime1 - nextRefreshTime;
            if (ts.TotalSeconds > 0 && ts < teamBossHideTime)
            {
                StopCoroutine("DoShowTeamBoss");
                StartCoroutine("DoShowTeamBoss", teamBossHideTime - ts);
            }
            else
            {
                panel.HideWorldBoss();
            }
        }
    }

    /// <summary>
    /// Waits ts of wall-clock time, checked at the end of each frame. Outside a dungeon it then
    /// waits for the info panel and shows the lead-time countdown less that wait, clamped at zero.
    /// It then waits the hide time and schedules the next slot.
    /// </summary>
    IEnumerator DoTeamBossTimer(TimeSpan ts)
    {
        var lastTime = DateTime.Now;
        while (DateTime.Now - lastTime < ts)
        {
            yield return new WaitForEndOfFrame();
        }

        if (PLAYER.IsInDungeon == true)
        {
            showTeamBossTime = RefreshTimer.inst.GetSyncTime();
        }
        else
        {
            showTeamBossTime = RefreshTimer.inst.GetSyncTime();
            var dt = DateTime.Now;
            var panel = UI.GetPanel<Panel_PlayerInfoSimple>();
            while(panel.IsVisible()==false)
            {
                yield return null;
            }
            TimeSpan ts1 = refreshDeltaTime - (DateTime.Now - dt);
            if (ts1.TotalSeconds < 0)
            {
                ts1 = new TimeSpan(0, 0, 0);
            }

            panel.ShowWorldBoss(true, false, ts1);
        }

        lastTime = DateTime.Now;
        while (DateTime.Now - lastTime < teamBossHideTime)
        {
            yield return new WaitForEndOfFrame();
        }

        RefreshTeamBoss();
    }

    public void InviteTimer()
    {
        StartCoroutine(DoInviteTimer());
    }

    /// <summary>
    /// The cooldown is ChatConfig row 15 Delta, in seconds. Each call starts its own coroutine, and
    /// the first to finish sets CanInvite back to true.
    /// </summary>
    IEnumerator DoInviteTimer()
    {
        var seconds = DataListManager.inst.GetData("ChatConfig", 15).GetInt("Delta");
        CanInvite = false;
        yield return new WaitForSeconds(seconds);
        CanInvite = true;
    }

    /// <summary>
    /// Resets per-character state across managers and in this class. Chatters are saved before the
    /// chatter list is cleared. The AllOut channel message is queued only if login had completed,
    /// so it is checked before AllLoginDone is cleared.
    /// </summary>
    public void ClearSaveInfo()
    {
        Singleton<GuideManager>.inst.Clear();
        TeamManager.Clear();
        CampManager.Reset();
        QuestManager.Reset();
        ActivityManager.Reset();
        CFG_SAVE.SaveChatter();
        ChatManager.Inst.ChatterList.Clear();
        EmailManager.emailList.Clear();
        EmailManager.rewardList.Clear();
        PLAYER.reward7DaysList.Clear();
        PLAYER.rewardSignList.Clear();
        PLAYER.rewardLevelList.Clear();
        PLAYER.rewardOnlineList.Clear();

        Singleton<MapManager>.inst.zoneID = 0;        
        PLAYER.Power = 0;
        PLAYER.FinishFirRecharge = false;
        PLAYER.FinishSecRecharge = false;
        PLAYER.PassWorldMapNum = 0;
        PLAYER.EquipPetList.Clear();
        FamilyManager.Inst.Release();
        VIPManager.Inst.Release();
        PLAYER.CoinRefreshTask.Clear();
        PLAYER.RefreshCurrenciesTask = null;
        Singleton<CharacterManager>.inst.RemoveAll();
        GiftPackManager.Clear();
        VIPManager.Inst.Clear();        
        PLAYER.ResetMountList();
        PLAYER.titleDic.Clear();        
        GoddessPool.Reset();
        EmailManager.Release();
        FamilyDungeonManager.Inst.Reset();
        HonorBattleManager.inst.FinishInit = false;        
        FamilyManager.Inst.RealTimeFamilyId = -1;
        if (PLAYER.AllLoginDone == true)
        {
            PLAYER.ChannelMsg channelMsg = new PLAYER.ChannelMsg(PLAYER.ChannelType.AllOut);
            PLAYER.UpdateLogChannelQue(channelMsg);
        }
        PLAYER.done = false;
        PLAYER.AllLoginDone = false;
        PLAYER.ClearBlackUIDList();
        PLAYER.fastList.Clear();
        Shop.timeLimitGoods.Clear();
        PLAYER.ClearShoplist();
        familyPartyDic.Clear();
        isSendFamilyMsg = false;
        isPanelLoadingDone = false;
        FamilyBattleManager.inst.Reset();
        WeddingManager.inst.ResetLoverInfo();
    }

    public void ShowWorldBossRes()
    {
        StartCoroutine(DoShowWorldBossRes());
    }

    /// <summary>
    /// Waits for an actor, shows the result, then clears the team boss info and the message so they
    /// are used once.
    /// </summary>
    IEnumerator DoShowWorldBossRes()
    {
        while (!PLAYER.CurrentActor)
        {
            yield return new WaitForEndOfFrame();
        }
        Panel_WorldBossRes panel = UI.GetPanel<Panel_WorldBossRes>();
        panel.Init(PLAYER.teamBossResMsg);
        panel.SetVisible(true);
        PLAYER.curTBDInfo = null;
        PLAYER.teamBossResMsg = null;
    }

    public void CheckTeamHelp()
    {
        StartCoroutine(DoCheckTeamHelp());
    }
    /// <summary>
    /// After 10 s, a team that is empty or holds only this character sends the NotInTeam help
    /// request. Having no team sends nothing.
    /// </summary>
    IEnumerator DoCheckTeamHelp()
    {
        yield return new WaitForSeconds(10);
        if (TeamManager.myTeam != null)
        {
            if (TeamManager.myTeam.memberList.Count == 0 ||
                (TeamManager.myTeam.memberList.Count == 1 && TeamManager.myTeam.memberList[0].uid == PLAYER.current_character_uid))
            {
                NET.GAME_REQ.Request_NeedTeamHelp((int)TeamHelpType.NotInTeam);
            }
        }
    }

    /// <summary>
    /// Waits, in order, for an actor, a visible info panel and both diamond-frequency currencies,
    /// then runs the action once.
    /// </summary>
    public IEnumerator DoWaitCurrentActor(Action action)
    {
        while (!PLAYER.CurrentActor )
        {
            yield return new WaitForEndOfFrame();
        }
        while (UI.IsPanelVisible<Panel_PlayerInfoSimple>() == false)
        {
            yield return new WaitForEndOfFrame();
        }
        while (PLAYER.Currrencise == null || PLAYER.Currrencise.ContainKey(CurrenciesType.DiamondObtainFreq) == false || PLAYER.Currrencise.ContainKey(CurrenciesType.WeekDiamondObtainFreq) == false)
        {
            yield return new WaitForEndOfFrame();
        }

        action();
    }

    /// <summary>
    /// Waits for both managers to initialise plus one more frame. The three checks are independent,
    /// so more than one panel can open.
    /// </summary>
    public IEnumerator DoCheckDiscount()
    {
        while (GiftPackManager.IsInited == false || VIPManager.IsInited == false)
            yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();
        var conditions = PLAYER.CurrentActor;
        if (Verification.Verify(FUNCTION_OPEN_CONDITION.GIFTPACK_1, conditions))
        {
            ShowDiscountPanel();

            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
        }

        if (Verification.Verify(FUNCTION_OPEN_CONDITION.POP, conditions))
        {
            ShowPopPanel();
        }

        if (Verification.Verify(FUNCTION_OPEN_CONDITION.DIRECTRECHARGEPOP, conditions))
        {
            ShowDirectRechargePopPanel();
        }
    }

    /// <summary>
    /// The first matching branch wins. Packs are read by fixed index and cast, so the list must
    /// hold these types at indices 0 to 2 and 5. The luck-draw popup also needs the VIP and level
    /// limits and gifts enabled.
    /// </summary>
    public void ShowPopPanel()
    {
        var pack1 = (GiftPack1)GiftPackManager.giftPackList[0];
        var pack2 = (GiftPack2)GiftPackManager.giftPackList[1];
        var pack3 = (GiftPack3)GiftPackManager.giftPackList[2];
        var pack6 = (GiftPack6)GiftPackManager.giftPackList[5];

        if (pack1.State == 0)
        {
            var panel = UI.GetPanel<Panel_WelfareActivity>();
            panel.SetVisible(true);
        }
        else if (pack2.IsPay == false)
        {
            var panel = UI.GetPanel<Panel_WelfareActivity>();
            panel.SetVisible(true);
        }
        else if (pack3.IsOpen == true && pack3.PopEvent == true && CFG.IsGiftEnable())
        {
            var popPanel = UI.GetPanel<Panel_Popup>();
            popPanel.Init("2");
            popPanel.SetVisible(true);
        }
        else if (LuckDraw.Inst.DiamondNorSingleTime == 1)
        {
            var data = LuckDraw.LuckDrawData;
            if (data != null)
            {
                int vipLimit = data.GetInt("DiamondVIPLimit");
                int levelLimit = data.GetInt("DiamondLevelLimit");
                if (VIPManager.Inst.VIPLevel >= vipLimit && PLAYER.CurrentActorInfo.level >= levelLimit && CFG.IsGiftEnable())
                {
                    var popPanel = UI.GetPanel<Panel_Popup>();
                    popPanel.Init("3");
                    popPanel.SetVisible(true);
                }
            }
        }
    }

    /// <summary>
    /// Index 10 of the pack list must be a GiftPack11. The panel opens only when that pack is open.
    /// </summary>
    public void ShowDirectRechargePopPanel()
    {
        var p = UI.GetPanel<Panel_DirectRecharge>();
        var pack = (GiftPack11)GiftPackManager.giftPackList[10];
        if (pack.IsOpen)
        {
            p.SetVisible(true);
        }
    }

    /// <summary>
    /// Tests the same three packs as ShowDiscountPanel but without their IsOpen conditions.
    /// </summary>
    public bool IsDiscountEnable
    {
        get
        {
            var pack1 = (GiftPack1)GiftPackManager.giftPackList[0];
            var pack3 = (GiftPack3)GiftPackManager.giftPackList[2];
            var pack6 = (GiftPack7)GiftPackManager.giftPackList[8];
            var pack = (GiftPack6) GiftPackManager.giftPackList[5];

            var flag = pack1.State == 0 || pack3.Event || pack.IsNotBuyAll();

            return flag;
        }
    }

    /// <summary>
    /// The first matching pack picks the discount page: "1", "2" or "4".
    /// </summary>
    public void ShowDiscountPanel()
    {
        var pack1 = (GiftPack1)GiftPackManager.giftPackList[0];
        var pack3 = (GiftPack3)GiftPackManager.giftPackList[2];
        var pack6 = (GiftPack7)GiftPackManager.giftPackList[8];
        var pack = (GiftPack6) GiftPackManager.giftPackList[5];
        if (pack1.State == 0)
        {
            var discountPanel = UI.GetPanel<Panel_Discount>();
            discountPanel.Init("1");
            discountPanel.SetVisible(true);
        }
        else if (pack3.IsOpen == true && pack3.Event == true)
        {
            var discountPanel = UI.GetPanel<Panel_Discount>();
            discountPanel.Init("2");
            discountPanel.SetVisible(true);
        }
        else if (pack.IsOpen == true && pack.IsNotBuyAll())
        {
            var discountPanel = UI.GetPanel<Panel_Discount>();
            discountPanel.Init("4");
            discountPanel.SetVisible(true);
        }
    }

 
    //circle 골드,다이아 runfor돈 단시간에 누적 얻기에서 메시지 처리 
    public IEnumerator DoMsg(List<string[]> strList)
    {
        foreach (string[] child in strList)
        {
            string msg = string.Format(TEXT.MESSAGE("GetCoin"), child[0], child[1]);
            UI.FloatingBox(msg, 99, default(Color), 400, "UI", "Sound/system/button_click_2");
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Same as DoMsg, with the gap between messages set by delay.
    /// </summary>
    public IEnumerator UpdateMsgDetail(List<string[]> strList, float delay = 1.0f)
    {
        foreach (string[] child in strList)
        {
            string msg = string.Format(TEXT.MESSAGE("GetCoin"), child[0], child[1]);
            UI.FloatingBox(msg, 99, default(Color), 400, "UI", "Sound/system/button_click_2");
            yield return new WaitForSeconds(delay);
        }
    }

    public IEnumerator DoMsgDiamond(string str, float delay = 1.0f)
    {
        yield return new WaitForSeconds(delay);
        UI.FloatingBox(str, 99, default(Color), 400, "UI", "Sound/system/button_click_2");
    }

    public IEnumerator DoTradeComplete(float delaytime = 1.0f)
    {
        yield return new WaitForSeconds(delaytime);
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
    }

    /// <summary>
    /// After 0.8 s, closes the goddess pool views and resources panel, then shows the success box.
    /// </summary>
    public IEnumerator GetGoddessSuccess()
    {
        yield return new WaitForSeconds(0.8f);
        var panel = UI.GetPanel<Panel_PlayerInfoSimple>();
        panel.function.HideGoddessPool();
        UI.SetVisiblePanel<Panel_GoddessPool>(false);
        UI.GetPanel<Panel_Resources>().SetVisible(false);
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
    }

    /// <summary>
    /// Destroying the treasure marker also ends the find-treasure state.
    /// </summary>
    public void TurnOffAllAutoEff()
    {
        if (PLAYER.SearchTreasure != null)
        {
            Destroy(PLAYER.SearchTreasure);
            QuestManager.FindTreasureState = false;
        }
        if (Actor.Eff_AutoHunt != null)
        {
            Destroy(Actor.Eff_AutoHunt);
        }
    }

    /// <summary>
    /// Both bounds are exclusive and parsed from WelfareConfig strings on every call.
    /// </summary>
    public bool ChristmasActivityCheck()
    {
        var data = DataListManager.inst.GetData("WelfareConfig", 1);
        DateTime syncTime = RefreshTimer.inst.GetSyncTime();
        return syncTime > DateTime.Parse(data.GetString("ChristmasStart")) &&
               syncTime < DateTime.Parse(data.GetString("ChristmasEnd"));
    }

    /// <summary>
    /// Compares the id's text with each '|' item. For example, "101|205" with id 205 returns true.
    /// </summary>
    public bool IsHolidayMount(int id)
    {
        var data = DataListManager.inst.GetData("WelfareConfig", 1);
        var str = data.GetString("HolidayMount");
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        else
        {
            var arr = str.Split('|');
            foreach (var item in arr)
            {
                if (id.ToString() == item)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Returns -1 when the list is empty. Otherwise the first '|' item goes through int.Parse,
    /// which throws on non-numeric text.
    /// </summary>
    public int GetFirstHolidayMountID(Data data)
    {
        var str = data.GetString("HolidayMount");
        if (string.IsNullOrEmpty(str))
        {
            return -1;
        }
        else
        {
            var arr = str.Split('|');
            return int.Parse(arr[0]);
        }
    }
}
