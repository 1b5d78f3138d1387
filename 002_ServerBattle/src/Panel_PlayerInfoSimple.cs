/*
 * Builds and drives the player's in-battle HUD, including the player, target and boss bars, buff
 * lists, quest, team, world-boss, leave-dungeon and party widgets. OnAwake creates every widget as
 * a child, OnStart anchors each one to a panel corner, and OnOpen chooses which leave and party
 * widgets show for the current dungeon or PVP mode. OnUpdate runs every frame and keeps the bars,
 * buff lists and boss bar current. Other code asks for heavier refreshes through the Invalidate_*
 * methods, which set a dirty flag and call Invalidate(). OnInvalidate then refreshes each flagged
 * widget and clears its flag. OnArenaPanelOpen and Restore work as a pair: the first hides most
 * children and records their state, and the second puts them back.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;
using Share;

/// <summary>
/// Overrides the IPanel lifecycle hooks; most public members forward to one child widget, so
/// callers need only this panel instance to reach any HUD widget.
/// </summary>
public class Panel_PlayerInfoSimple : IPanel
{
    Widget_Hud_Player player_hud;
    Widget_Hud_Target target_hud;
    Widget_Hud_Boss boss_hud;
    Widget_ExpBar exp_bar;
    public Widget_Function function;
    public Widget_Action_new action;
    Widget_Quest quest;
    Widget_Team team;
    Widget_PassNow pass;
    public Widget_WorldBoss worldBoss;
    Widget_BuffList buff_list_mine;
    Widget_BuffList buff_list_target;
    Widget_BuffList buff_list_boss;

    Widget_LeaveDungeon mLeaveDungeon;

    Widget_LeaveParty mLeaveParty;
    Widget_PartyTimer mPartyTimer;
    Widget_HonorBattleInfo mHonorBattle;

    /// <summary>
    /// Dirty flags: each is set by its matching Invalidate_* method and cleared by OnInvalidate
    /// once that widget is refreshed, except isInvalidateBuff, which OnUpdate reads and clears.
    /// </summary>
    private bool isInvalidatePlayerHud;
    private bool isInvalidateTargetHud;
    private bool isInvalidateExpBar;
    private bool isInvalidateBuff;
    private bool isInvalidateQuest;
    private bool isInvalidateTeam;
    private bool isInvalidateResources;
    private bool isInvalidateFunction;
    private bool isInvalidateActivity;
    private bool isInvalidateChat;
    private bool isInvalidateEmail;

    /// <summary>
    /// Static, so every instance shares it; it is cleared at the start of OnArenaPanelOpen and so
    /// holds only the snapshot from the most recent call, which Restore replays.
    /// </summary>
    static Dictionary<GameObject, bool> childrenVisibleDic = new Dictionary<GameObject, bool>();
    Widget_DeviceInfoBar deviceInfo;

    /// <summary>
    /// Offsets added to the corner anchors from GetTopLeft, GetTopRight, GetLeft or GetBottomRight
    /// in OnStart; for example, the player HUD sits 147.5 units right of and 60 units below the
    /// top-left corner.
    /// </summary>
    Vector2 player_hud_position = new Vector2(147.5f, -60f);
    Vector2 target_hud_position = new Vector2(645f, -78f);
    Vector2 boss_hud_position = new Vector2(710f, -95f);
    Vector2 exp_bar_position = new Vector2(0f, 15f);
    Vector2 deviceInfo_position = new Vector2(-326f, 0f);
    Vector2 function_position = new Vector2(-210f, -60f);
    Vector2 chat_position = new Vector2(-75f, -310f);
    Vector2 action_position = new Vector2(-80f, 100f);
    Vector2 quest_position = new Vector2(130f, -270f);
    Vector2 team_position = new Vector2(130f, -270f);
    Vector2 pass_position = new Vector2(-460f, 158f);
    Vector2 worldBoss_position = new Vector2(615, -517f);
    Vector2 messageLine_position = new Vector2(0f, -200f);
    Vector2 buff_list_mine_position = new Vector2(122f, -142f);
    Vector2 buff_list_target_position = new Vector2(700f, -148f);
    Vector2 buff_list_boss_position = new Vector2(541f, -140f);
    /// <summary>
    /// These sums evaluate to (-240, -40), (-240, -40) and (-80, -40); OnOpen reassigns
    /// mLeaveDungeonPos, but the field only moves the widget where OnStart adds it to
    /// GetTopRight().
    /// </summary>
    Vector2 mLeaveDungeonPos = new Vector2(-240f, -57f + 17f);
    Vector2 mNormalLeavePos = new Vector2(-240f, -68f + 28f);
    Vector2 mLeavePartyPos = new Vector2(-80f, -57f + 17f);
    Vector2 mPartyTimerPos = new Vector2(85f, 30f);
    Vector2 mHonorPos = new Vector2(180f, -240f);

    /// <summary>
    /// Holds the panel depth in effect before OnArenaPanelOpen raised it, so Restore can write it
    /// back; 5 is used if Restore runs without a prior OnArenaPanelOpen.
    /// </summary>
    int saveDepth = 5;
    public Widget_PassNow PassNow
    {
        get { return pass; }
    }
    public Widget_LeaveDungeon LeaveDungeon
    {
        get { return mLeaveDungeon; }
    }

    public Widget_HonorBattleInfo HonorBattle
    {
        get { return mHonorBattle; }
    }

    /// <summary>
    /// Raises the panel depth to 34 and hides all children except the player HUD and the resources
    /// widget, recording each hidden child's activeSelf so Restore can undo it; the player HUD is
    /// then reinitialised with the real max HP.
    /// </summary>
    public void OnArenaPanelOpen()
    {
        childrenVisibleDic.Clear();
        saveDepth = GetUIPanel().depth;
        GetUIPanel().depth = 34;
        foreach (Transform child in this.transform)
        {
            // Matches the "(Clone)" suffix that Unity's Instantiate adds to object names, so
            // renaming either prefab would make it hidden too.
            if ("Widget_Hud_Player(Clone)" != child.name && "Widget_Resources(Clone)" != child.name)
            {
                childrenVisibleDic.Add(child.gameObject, child.gameObject.activeSelf);
                child.gameObject.SetActive(false);
            }
        }
        player_hud.OnInitValues(PLAYER.CurrentActorInfo.hudIcon, PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.CurrentActorInfo.hp, PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP], PLAYER.Power);
    }

    public void UpdateName(string name)
    {
        player_hud.OnUpdateName(name);
    }

    public bool IsBossEnable
    {
        get { return worldBoss.IsEnable; }
    }
    /// <summary>
    /// Clears any pending target refresh first, so the next OnInvalidate cannot reactivate the
    /// target HUD that is hidden here.
    /// </summary>
    public void HideHud()
    {
        player_hud.gameObject.SetActive(false);
        this.notInvalidate_TargetHud();
        target_hud.gameObject.SetActive(false);

    }
    public void InitPlyaer_HudIcon(string hudicon,bool isNewIcon= false)
    {
        player_hud.OnInitHud(hudicon,isNewIcon);
    }
    /// <summary>
    /// Undoes OnArenaPanelOpen; the null check relies on Unity's overloaded equality, so children
    /// destroyed in the meantime are skipped. The player HUD is then forced on and the target HUD
    /// forced off regardless of their recorded states.
    /// </summary>
    public void Restore()
    {
        GetUIPanel().depth = saveDepth;
        foreach (var childVisiblePair in childrenVisibleDic)
        {
            if (null != childVisiblePair.Key)
            {
                childVisiblePair.Key.gameObject.SetActive(childVisiblePair.Value);
            }
        }
        player_hud.gameObject.SetActive(true);
        target_hud.gameObject.SetActive(false);
        target_hud.transform.localPosition = this.GetTopLeft() + target_hud_position;

    }
    public void ShowQuest(bool isVisible)
    {
        quest.gameObject.SetActive(isVisible);
    }
    public void SetQuestRed(bool enable)
    {
        quest.SetRed(enable);
    }
    public void EnableTeam(bool hideQuest)
    {
        quest.EnableTeam(hideQuest);
    }
    public void DisableTeam()
    {
        quest.DisableTeam();
    }
    public void ShowShopTip(float discount)
    {
        function.SetShopTip(discount);
    }
    /// <summary>
    /// Marks the player HUD with the captain flag only when TeamManager reports captaincy; it never
    /// clears that flag here.
    /// </summary>
    public void InitTeam()
    {
        team.OnInit();
        if (TeamManager.IsCaptain)
            ShowCaptain(true);
    }
    public void RestTeam()
    {
        team.Rest();
    }
    public void HideTeam()
    {
        team.Hide();
    }
    public void ShowTeam()
    {
        team.Show();
    }
    /// <summary>
    /// Returns the team widget's coroutine so callers can yield on it until the transfer flow
    /// finishes.
    /// </summary>
    public Coroutine OnTransferCaptain(int applyUid)
    {
        return team.OnTransferCaptain(applyUid);
    }
    public void OnStopCoroutine()
    {
        team.OnStopCoroutine();
    }
    public Coroutine OnJoinTeam(int applyID)
    {
        return team.OnJoinTeam(applyID);
    }

    public void ShowCaptain(bool isVisible)
    {
        player_hud.ShowCaptain(isVisible);
    }
    public void ShowTeamDungeon(bool isVisible)
    {
        action.ShowTeamDungeon(isVisible);
    }
    public void SetPetDie(bool isVisible)
    {
        action.SetPetDie(isVisible);
    }
    public void Check_PetDie()
    {
        action.Check_PetDie();
    }
    /// <summary>
    /// 开启世界BOSS界面
    /// </summary>
    public void ShowWorldBoss(bool needTween, bool timeUp, TimeSpan ts)
    {
        // The flags go through fields because a string-named StartCoroutine passes only one
        // argument, here the TimeSpan; StopCoroutine by name stops only coroutines started by
        // name, so this restarts any earlier DoShowWorldBoss instead of running two.
        this.needTween = needTween;
        this.timeUp = timeUp;
        StopCoroutine("DoShowWorldBoss");
        StartCoroutine("DoShowWorldBoss", ts);
    }
    /// <summary>
    /// 关闭世界BOSS界面
    /// </summary>
    public void HideWorldBoss()
    {
        worldBoss.Hide();
    }

    public bool WorldBossVisible()
    {
        // Unity's bool conversion is false for a missing or destroyed widget, so this returns
        // false instead of throwing.
        return worldBoss && worldBoss.IsVisible();
    }
    

    /// <summary>
    /// Waits for the player actor, then shows the world-boss widget once it is active, shortening
    /// the countdown by the time spent waiting. For example, ts of 60 s with a 2 s wait for the
    /// widget gives 58 s. The time spent waiting for the actor is not subtracted, because `time` is
    /// read after that loop.
    /// </summary>
    private IEnumerator DoShowWorldBoss(TimeSpan ts)
    {
        while (PLAYER.CurrentActor == null)
        {
            yield return new WaitForEndOfFrame();
        }

        bool open = Verification.Verify(97, PLAYER.CurrentActor);
        if (open)
        {
            DateTime time = DateTime.Now;

            // Exits before the widget wait, so a widget that is already visible keeps its current
            // countdown.
            if (worldBoss.IsVisible())
            {    // 显示的情况下，再次进地图不再播放，避免出现问题
                yield break;
            }

            while (!worldBoss || !worldBoss.gameObject.activeSelf)
            {    // 加装winodbtn的动画结束
                yield return new WaitForEndOfFrame();
            }

            // Measures only the wait for the widget to become active, from `time` up to now.
            TimeSpan delta_time = DateTime.Now - time;

            SetForWelfarePos(false);
            worldBoss.Show(needTween, timeUp, ts - delta_time);
        }
    }

    public void ShowMenu(bool isVisible)
    {
        function.gameObject.SetActive(isVisible);
    }
    /// <summary>
    /// Read by DoShowWorldBoss only after its waits, so a later ShowWorldBoss call that restarts
    /// the coroutine supplies the newer values.
    /// </summary>
    bool needTween;
    bool timeUp;
    /// <summary>
    /// Creates every widget under this transform and registers the panel with UI. The player HUD
    /// gets 100 as its max-HP argument here, while OnOpen and OnArenaPanelOpen pass the actor's
    /// PRO_MAX_HP. The target, boss, party and honour widgets start hidden until game state calls
    /// for them.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PlayerInfoSimple>(this);
        player_hud = UI.CreateObjectItem<Widget_Hud_Player>(transform);
        if (PLAYER.CurrentActorInfo != null)
        {
            player_hud.OnInit(PLAYER.CurrentActorInfo.hudIcon, PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.CurrentActorInfo.hp, 100, PLAYER.Power);
        }
        target_hud = UI.CreateObjectItem<Widget_Hud_Target>(transform);
        target_hud.gameObject.SetActive(false);
        boss_hud = UI.CreateObjectItem<Widget_Hud_Boss>(transform);
        boss_hud.gameObject.SetActive(false);

        deviceInfo = UI.CreateObjectItem<Widget_DeviceInfoBar>(transform);
        function = UI.CreateObjectItem<Widget_Function>(transform);
        function.OnInit();

        mLeaveDungeon = UI.CreateObjectItem<Widget_LeaveDungeon>(transform);

        mLeaveParty = UI.CreateObjectItem<Widget_LeaveParty>(transform);
        mPartyTimer = UI.CreateObjectItem<Widget_PartyTimer>(transform);
        mLeaveParty.gameObject.SetActive(false);
        mPartyTimer.gameObject.SetActive(false);

        action = UI.CreateObjectItem<Widget_Action_new>(transform);
        action.OnInit();
        quest = UI.CreateObjectItem<Widget_Quest>(transform);
        quest.OnInit();
        team = UI.CreateObjectItem<Widget_Team>(transform);
        team.OnInit();
        team.Hide();
        pass = UI.CreateObjectItem<Widget_PassNow>(transform);
        worldBoss = UI.CreateObjectItem<Widget_WorldBoss>(transform);
        worldBoss.OnInit();
        messageLine = UI.CreateObjectItem<Widget_MessageLine>(transform);
        messageLine.OnInit();

        // The three buff lists share one widget type: OnUpdate binds them to self, target and
        // boss, and OnStart scales the target and boss lists to 0.85.
        buff_list_mine = UI.CreateObjectItem<Widget_BuffList>(transform);
        buff_list_target = UI.CreateObjectItem<Widget_BuffList>(transform);
        buff_list_boss = UI.CreateObjectItem<Widget_BuffList>(transform);

        SetShowPosition(Vector2.zero);


        transform.localPosition = Vector3.zero;

        mHonorBattle = UI.CreateObjectItem<Widget_HonorBattleInfo>(transform);
        mHonorBattle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Anchors widgets to corners, which needs the panel's layout to be known.
    /// quest.UpdateOriginPosX and worldBoss.SaveLocPos each run after their widget is placed, so
    /// they record the anchored position and must stay after those assignments.
    /// </summary>
    protected override void OnStart()
    {
        player_hud.transform.localPosition = this.GetTopLeft() + player_hud_position;
        target_hud.transform.localPosition = this.GetTopLeft() + target_hud_position;
        boss_hud.transform.localPosition = this.GetTopLeft() + boss_hud_position;
        deviceInfo.transform.localPosition = this.GetTopRight() + deviceInfo_position;
        function.transform.localPosition = this.GetTopRight() + function_position;
        buff_list_mine.transform.localPosition = this.GetTopLeft() + buff_list_mine_position;
        buff_list_target.transform.localPosition = this.GetTopLeft() + buff_list_target_position;
        buff_list_target.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        buff_list_boss.transform.localPosition = this.GetTopLeft() + buff_list_boss_position;
        buff_list_boss.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        action.transform.localPosition = this.GetTopRight() + action_position;
        messageLine.transform.localPosition = messageLine_position;
        mLeaveDungeon.transform.localPosition = this.GetTopRight() + mLeaveDungeonPos;
        mLeaveParty.transform.localPosition = this.GetTopRight() + mLeavePartyPos;
        mPartyTimer.transform.localPosition = this.GetLeft() + mPartyTimerPos;

        quest.transform.localPosition = this.GetTopLeft() + quest_position;
        quest.UpdateOriginPosX();

        // Sends the device orientation to listeners of the "OnIPhoneXMask" event after the widgets
        // are placed.
        CustomEventSystem.EventManager.Dispatch("OnIPhoneXMask", ZooUtil.GetDeviceOrientation());

        team.transform.localPosition = this.GetTopLeft() + team_position;
        worldBoss.transform.localPosition = this.GetTopLeft() + worldBoss_position;
        worldBoss.SaveLocPos();

        mHonorBattle.transform.localPosition = this.GetTopLeft() + mHonorPos;

        pass.transform.localPosition = this.GetBottomRight() + pass_position;
        function.UpdateJobPos();

    }

    /// <summary>
    /// Refreshes the player HUD and then chooses the exit widgets. In dungeon mode, the Arena and
    /// Runfor modes and DungeonType 13 hide the leave button. DungeonType 20 shows the party leave
    /// button and timer instead. DungeonType 21 shows the leave button with the party position, and
    /// other dungeons use the normal position. Outside dungeons, Capture PVP shows the leave
    /// button, and any other mode hides all three widgets.
    /// </summary>
    protected override void OnOpen()
    {
        player_hud.OnInit(PLAYER.CurrentActorInfo.hudIcon, PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.CurrentActorInfo.hp, PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP], PLAYER.Power);

        if (PLAYER.IsInDungeonMode()) // 副本模式
        {

            // Because && binds tighter than ||, the middle clause is (CurDungeonInfo != null &&
            // DungeonType == 13), so a null CurDungeonInfo just fails that clause.
            if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Arena
                || PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 13//锁妖
                || PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Runfor
                )
            {
                mLeaveDungeon.gameObject.SetActive(false);
            }
            else if (PLAYER.DungeonModeInfo != PLAYER.DungeonMode.WonderLand && PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 20)
            {
                mLeaveParty.gameObject.SetActive(true);
                mPartyTimer.gameObject.SetActive(true);
                mPartyTimer.enabled = true;
                mLeaveDungeon.gameObject.SetActive(false);
            }
            else if (PLAYER.DungeonModeInfo != PLAYER.DungeonMode.WonderLand && PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 21)
            {
                mLeaveDungeon.gameObject.SetActive(true);
                mLeaveDungeonPos = mLeavePartyPos;
                mLeaveParty.gameObject.SetActive(false);
                mPartyTimer.enabled = false;
                mPartyTimer.gameObject.SetActive(false);
            }
            else
            {
                mLeaveDungeon.gameObject.SetActive(true);
                mLeaveDungeonPos = mNormalLeavePos;
                mLeaveParty.gameObject.SetActive(false);
                mPartyTimer.enabled = false;
                mPartyTimer.gameObject.SetActive(false);
            }
        }
        else if (MapManager.inst.PVPType == PVPType.Capture)
        {
            mLeaveDungeon.gameObject.SetActive(true);
        }
        else
        {
            mLeaveDungeon.gameObject.SetActive(false);
            mLeaveParty.gameObject.SetActive(false);
            mPartyTimer.gameObject.SetActive(false);
        }

        StartCoroutine(DoActivityRedDot());

        SetResourceEnable(false);

        // The quest widget enters team mode only when the team has members other than the player.
        if (TeamManager.myTeam != null)
        {
            quest.EnableTeam(!TeamManager.myTeam.NoOtherMember);
        }
    }

    /// <summary>
    /// Defers the activity box check until the actor info exists, checking once per frame end, then
    /// flags the activity state as dirty.
    /// </summary>
    IEnumerator DoActivityRedDot()
    {
        while (PLAYER.CurrentActorInfo == null)
        {
            yield return new WaitForEndOfFrame();
        }
        ActivityManager.CheckBoxState();
        Invalidate_Activity();
    }

    /// <summary>
    /// Runs every frame, so the boss bar follows MapManager.CurrentBoss directly. It shows while a
    /// boss is alive, is reinitialised only when the boss's Info reference changes, and is hidden
    /// together with its buff list otherwise.
    /// </summary>
    protected override void OnUpdate()
    {
        player_hud.OnUpdate();
        target_hud.OnUpdate();
        boss_hud.OnUpdate();

        // The buff flag stays set until a player actor exists, so a rebind requested before spawn
        // still happens afterwards.
        if (isInvalidateBuff && PLAYER.CurrentActor != null)
        {
            isInvalidateBuff = false;
            buff_list_mine.Bind(PLAYER.CurrentActor, false);
            // Only a foreign, non-boss target gets bound to the target buff list; the boss's buffs
            // go to buff_list_boss instead.
            if (PLAYER.CurrentActor.TargetActor != null && !PLAYER.CurrentActor.TargetActor.IsMyActor && !PLAYER.CurrentActor.TargetInfo.isBoss)
            {
                buff_list_target.Bind(PLAYER.CurrentActor.TargetActor, true);
            }
            if (boss_hud.gameObject.activeSelf)
            {
                buff_list_boss.Bind(MapManager.inst.CurrentBoss, false);
            }
        }

        float deltaTime = Time.deltaTime;
        buff_list_mine.Process(deltaTime);
        buff_list_target.Process(deltaTime);
        buff_list_boss.Process(deltaTime);
        messageLine.Process(deltaTime);

        if (MapManager.inst.CurrentBoss != null && MapManager.inst.CurrentBoss.State != CharacterState.DEAD)
        {
            if (!boss_hud.gameObject.activeSelf)
            {
                boss_hud.gameObject.SetActive(true);
            }
            // Compares Info by reference, so a full OnInit runs only when a different boss object
            // appears; OnInvalidate below then updates HP and level every frame.
            if (boss_hud.TargetInfo != MapManager.inst.CurrentBoss.Info)
            {
                boss_hud.OnInit(MapManager.inst.CurrentBoss.Info);
            }
            if (!buff_list_boss.gameObject.activeSelf)
            {
                buff_list_boss.gameObject.SetActive(true);
            }

            boss_hud.OnInvalidate(MapManager.inst.CurrentBoss.Info.nature[NatureType.CAL_HP], MapManager.inst.CurrentBoss.Info.nature[NatureType.PRO_MAX_HP], MapManager.inst.CurrentBoss.Info.level);
        }
        else
        {
            if (boss_hud.gameObject.activeSelf)
            {
                boss_hud.gameObject.SetActive(false);
            }
            if (buff_list_boss.gameObject.activeSelf)
            {
                buff_list_boss.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Consumes the dirty flags set by the Invalidate_* methods, refreshing each flagged widget
    /// once and then clearing its flag.
    /// </summary>
    protected override void OnInvalidate()
    {
        if (isInvalidatePlayerHud)
        {
            if (PLAYER.CurrentActorInfo != null)
            {
                // Raises the stored max HP to the current HP when HP exceeds it, writing into the
                // shared actor info; for example, hp 1200 with max 1000 sets max to 1200 and shows
                // a full bar.
                if (PLAYER.CurrentActorInfo.hp > PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP])
                {
                    PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP] = PLAYER.CurrentActorInfo.hp;
                }
                player_hud.OnInvalidate(PLAYER.CurrentActorInfo.hp, PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP], PLAYER.CurrentActorInfo.level, VIPManager.Inst.VIPLevel);
            }

            isInvalidatePlayerHud = false;
        }

        if (isInvalidateTargetHud)
        {
            // Re-anchors the target HUD and its buff list before the checks, so they move even
            // when the target is a boss or the player's own actor.
            target_hud.transform.localPosition = this.GetTopLeft() + target_hud_position;
            buff_list_target.transform.localPosition = this.GetTopLeft() + buff_list_target_position;
            if (PLAYER.CurrentActor != null && PLAYER.CurrentActor.TargetActor != null && !PLAYER.CurrentActor.TargetActor.IsMyActor)
            {
                Actor_Info target_info = PLAYER.CurrentActor.TargetInfo;
                // Boss targets are left to the boss bar; the target HUD is not refreshed for them.
                if (target_info.isBoss || boss_hud.gameObject.activeSelf)
                {
                }
                else if (target_info != null && PLAYER.CurrentActor.TargetActor != null && !PLAYER.CurrentActor.TargetActor.isTriggerWarp && !PLAYER.CurrentActor.TargetActor.IsDead)
                {
                    // A PlayerPrefs key equal to the target's uid makes this show the
                    // "PlayerAlreadyForbidden" floating message instead of the target HUD.
                    if (PlayerPrefs.HasKey(target_info.uid.ToString()))
                    {
                        UI.FloatingBox(TEXT.MESSAGE("PlayerAlreadyForbidden"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                    }
                    else if (target_info.type != ActorType.GOODS)
                    {
                        if (!target_hud.gameObject.activeSelf)
                        {
                            target_hud.gameObject.SetActive(true);
                        }
                        // A new target gets a full OnInit; the same target only has its HUD icon
                        // and face refreshed.
                        if (target_hud.TargetInfo != target_info)
                        {
                            target_hud.OnInit(target_info);
                        }
                        else
                        {
                            target_hud.OnInitPcHud(target_info.hudIcon, target_info.faceUrl);
                        }
                        if (!buff_list_target.gameObject.activeSelf)
                        {
                            buff_list_target.gameObject.SetActive(true);
                        }
                        target_hud.OnInvalidate(target_info.hp, target_info.nature[NatureType.PRO_MAX_HP], target_info.level);
                    }
                }
                else
                {
                    // A target that is dead or is triggering a warp hides the target HUD but
                    // leaves its buff list as it was.
                    target_hud.gameObject.SetActive(false);
                }
            }
            isInvalidateTargetHud = false;
        }

        if (isInvalidateExpBar)
        {
            player_hud.OnInvalidateExp();
            isInvalidateExpBar = false;
        }

        if (isInvalidateQuest)
        {
            quest.OnInvalidate();
            isInvalidateQuest = false;
        }

        if (isInvalidateTeam)
        {
            team.OnInvalidate();
            isInvalidateTeam = false;
        }

        if (isInvalidateResources)
        {
            isInvalidateResources = false;
        }

        if (isInvalidateFunction)
        {
            function.OnInvalidate();
            isInvalidateFunction = false;
        }
    }

    public void Invalidate_PlayerHud()
    {
        isInvalidatePlayerHud = true;
        this.Invalidate();

    }
    public bool IsVisible_TargetHud()
    {
        return target_hud.gameObject.activeSelf;
    }
    public void Invalidate_TargetHud()
    {
        isInvalidateTargetHud = true;
        this.Invalidate();
    }

    /// <summary>
    /// Drops a pending target refresh and hides the target HUD and its buff list immediately; the
    /// Invalidate call still lets the other flagged widgets refresh.
    /// </summary>
    public void notInvalidate_TargetHud()
    {
        isInvalidateTargetHud = false;
        this.Invalidate();
        target_hud.gameObject.SetActive(false);
        buff_list_target.gameObject.SetActive(false);
    }

    public void Invalidate_ExpBar()
    {
        isInvalidateExpBar = true;
        this.Invalidate();
    }

    public void Invalidate_Quest()
    {
        isInvalidateQuest = true;
        this.Invalidate();
    }

    public void Invalidate_Team()
    {
        isInvalidateTeam = true;
        this.Invalidate();
    }

    /// <summary>
    /// Does not call Invalidate, because OnUpdate reads this flag every frame.
    /// </summary>
    public void Invalidate_Buff()
    {
        isInvalidateBuff = true;
    }

    public void Invalidate_Resources()
    {
        isInvalidateResources = true;
        this.Invalidate();
    }
    public void Invalidate_PhysicalRecover()
    {
    }
    public void Invalidate_Chat()
    {
        isInvalidateChat = true;
        this.Invalidate();
    }
    public void Invalidate_Email()
    {
        isInvalidateEmail = true;
        this.Invalidate();
    }
    public void HideFuncEmailRedDot()
    {
        function.HideEmailRedDot();
    }

    public void Invalidate_Function()
    {
        isInvalidateFunction = true;
        this.Invalidate();
    }
    public void Invalidate_Activity()
    {
        isInvalidateActivity = true;
        this.Invalidate();
    }
    public void ActionToggleClick()
    {
        // Passes null as the toggle sender, the same way SetToggleFunction does for the function
        // widget.
        action.OnToggleClick(null);
    }

    public void SetSkillWidgetEnable(bool isEnable)
    {
        action.SetSkillWidgetEnable(isEnable);
    }

    public void SetActionShowItem()
    {
        action.SetShowItem();
    }
    public void SetActionAutoHunt(bool isEnable)
    {
        action.SetAutoHuntVisible(isEnable);
    }
    public void SetActionEffMask(bool isEnable)
    {
        action.SetEffMaskVisible(isEnable);
    }
    public void SetAutoHuntWork(bool enable)
    {
        action.SetAutoHuntWork(enable);
    }
    public void SetEffMaskWork(bool enable)
    {
        action.SetEffMaskWork(enable);
    }
    public bool IsAutoHunt()
    {
        return action.IsAutoHuntEnable();
    }
    public bool IsEffMask()
    {
        return action.IsEffMaskEnable();
    }
    public bool IsTeamVisible()
    {
        return team.IsTeamShow();
    }
    public bool Action_IsShowTime()
    {
        return action.IsShowItem();
    }
    public bool Function_IsMenuVisible()
    {
        return function.IsMenuVisible();
    }
    public void Function_RedDot()
    {
        function.RedDotInvalidate();
    }
    public void SetResourceEnable(bool enable)
    {
    }
    public void ShowPhysicalRecover()
    {
    }
    public void SetToggleFunction()
    {
        function.OnToggleClick(null);
    }
    public void SetPlayerEvent(bool enable)
    {
        player_hud.SetEvent(enable);
    }
    public void SetPlayerHudEvent(bool enable)
    {
        // Unlike SetPlayerEvent, this also queues a player HUD refresh for the next OnInvalidate.
        player_hud.SetEvent(enable);
        this.Invalidate_PlayerHud();
    }
    /// <summary>
    /// Battle mode turns off clicks on the player HUD and the package button, so the flag is
    /// applied inverted to both.
    /// </summary>
    public void SetBattleMode(bool enable)
    {
        if (enable)
        {
            player_hud.SetClickEnable(false);
            action.SetPackageEnable(false);
        }
        else
        {
            player_hud.SetClickEnable(true);
            action.SetPackageEnable(true);
        }
    }
    public void SetPackageEnable(bool enable)
    {
        action.SetPackageEnable(enable);
    }
    public void EnableFunctionMenu(bool isEnable)
    {
        function.SetVisible(isEnable);
    }
    public bool CheckWidgetQuest()
    {
        return quest.gameObject.activeSelf;
    }
    public void DestroyGuide()
    {
        quest.DestroyGuide();
    }
    public string GetGuideIcon()
    {
        return quest.GuideIcon();
    }
    public void SetForChatPos(bool isHide)
    {
        action.SetForChatPos(isHide);
    }

    public void SetForWelfarePos(bool isHide)
    {
        action.SetForWelfarePos(isHide);
    }

    /// <summary>
    /// Local positions are only meaningful after OnStart has anchored the widgets.
    /// </summary>
    public float GetPlayerWidgetX()
    {
        return player_hud.transform.localPosition.x;
    }
    public float GetWidgetFunctionX()
    {
        return function.transform.localPosition.x;
    }

}
