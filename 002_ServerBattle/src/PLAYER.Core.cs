using System;
using System.Collections.Generic;
using DataProperty;
using Share;
using UnityEngine;
using Util;

/// <summary>
/// The signed-in account and character, the servers in use, and the player's movement state:
/// joystick, auto hunt and path finding.
/// </summary>
public static partial class PLAYER
{
    // account and character
    public static string account_id = string.Empty;
    public static int account_uid;
    public static string CAPTCHA = string.Empty;
    public static string IDFA = string.Empty;
    public static int current_character_uid;
    public static int current_character_Id;
    public static int current_channel_Id;
    public static string faceUrl = string.Empty;
    public static DateTime createPlayerTime;
    public static Data actorData;

    // servers
    public static int GameServerID;
    public static string GameServerName = string.Empty;
    public static int PayServerID;
    public static int ChatServerID;
    public static int Channel;
    public static int TotalChannel;

    // login state
    public static bool NeedAutoLogin = false;
    public static bool InitFinish = false;
    public static bool done = false;
    public static bool AllLoginDone = false;

    // map changes
    public static bool MapTransforming = false;
    public static bool NeedWrap = false;
    public static bool EnterWorldMap = false;
    public static bool SendTriggerWrap = false;
    public static bool isEnterByTrigger = false;

    // input and movement
    public static VirtualJoystick Joystick = new VirtualJoystick();
    public static bool UsingJoystick = false;
    public static Vector3 input_point;
    public static int InTriangleIndex = -1;
    public static bool PlayingChargeAnim = false;

    // other players in sight: only the first MAX_NEIGHBOR of them are drawn; IsMaskAll hides all
    public const int MAX_NEIGHBOR = 20;
    public static List<Actor> Neighbors = new List<Actor>();
    public static bool IsMaskAll = false;

    // auto hunt and path finding
    public static bool auto_hunt = false;
    public static bool auto_hunt_mode = false;
    public static bool eff_mask = false;
    public static int isAutoPathfinding = 0;
    public static string autoPFTarget = string.Empty;
    public static int autoPFType;
    public static Vec2 autoDestination = new Vec2();
    public static bool IsFindPathInClient = false;
    public static bool IsFindPathByJoystick = false;

    public static Actor CurrentActor
    {
        get { return Singleton<CharacterManager>.inst.GetActor(current_character_Id); }
    }

    public static Actor_Info CurrentActorInfo
    {
        get { return Singleton<CharacterManager>.inst.GetActorInfo(current_character_Id); }
    }

    public static Nature Nature
    {
        get { return CurrentActorInfo.nature; }
    }

    public static DataList GameConfig
    {
        get { return DataListManager.inst.GetDataList("GameConfig"); }
    }

    public static bool IsUsingJoystick
    {
        get { return UsingJoystick; }
    }

    /// <summary>
    /// isEnable true gives the joystick back to the player; false takes it away while a panel or
    /// a scene event holds the screen.
    /// </summary>
    public static void DisableJoystick(bool isEnable)
    {
        Joystick.enable = isEnable;
        if (!isEnable)
            UsingJoystick = false;

        Panel_Joystick panel = UI.GetPanelExist<Panel_Joystick>();
        if (panel != null)
            panel.Enable = isEnable;
    }

    /// <summary>
    /// Leaves the auto hunt mode: the hunt does not start again by itself.
    /// </summary>
    public static void DisableAutoHuntMode()
    {
        auto_hunt_mode = false;
        Singleton<GameManager>.inst.StopAutoHuntTimer();
    }

    /// <summary>
    /// Stops the auto hunt; with resetPath the walk to an auto path target stops too.
    /// </summary>
    public static void ResetAuto(bool resetPath = true)
    {
        auto_hunt = false;
        Panel_PlayerInfoSimple panel = UI.GetPanelExist<Panel_PlayerInfoSimple>();
        if (panel != null)
            panel.SetAutoHuntWork(false);

        if (resetPath)
        {
            isAutoPathfinding = 0;
            IsFindPathInClient = false;
            IsFindPathByJoystick = false;
        }
    }

    /// <summary>
    /// Runs after every zone entry; the first one after a login completes the login.
    /// </summary>
    public static void EnterMap_AfterOnce()
    {
        if (done)
            return;

        done = true;
        AllLoginDone = true;
        UpdateLogChannelQue(new ChannelMsg(ChannelType.AllIn));
    }

    /// <summary>
    /// A player or pet came into sight; it is drawn while it is among the first MAX_NEIGHBOR.
    /// </summary>
    public static void AddNeighbor(Actor actor)
    {
        if (!Neighbors.Contains(actor))
            Neighbors.Add(actor);
        actor.IsMask = Neighbors.IndexOf(actor) < MAX_NEIGHBOR;
    }

    /// <summary>
    /// A player or pet went out of sight; the next one in line may be drawn now.
    /// </summary>
    public static void RemoveNeighbor(Actor actor)
    {
        Neighbors.Remove(actor);
        actor.IsMask = false;
        Neighbors.RemoveAll(a => a == null);
        for (int i = 0; i < Neighbors.Count; ++i)
        {
            Neighbors[i].IsMask = i < MAX_NEIGHBOR;
        }
    }

    /// <summary>
    /// The target's hp or level changed: the target bar of the HUD is redrawn.
    /// </summary>
    public static void ReflushTargetHud()
    {
        if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
            UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_TargetHud();
    }

    public static string GetSex(string jobID)
    {
        return jobID.EndsWith("2") ? "W" : "M";
    }
}
