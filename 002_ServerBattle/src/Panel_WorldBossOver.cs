/*
 * Runs when the world boss fight ends. OnOpen turns off auto hunting, places the exit sprite
 * relative to the top right of the player info panel, and starts a two-second countdown. When the
 * countdown reaches zero it calls OnExitClick, just as a click on the sprite would. OnExitClick
 * clears the target, pauses sound, restores the map colliders, UI and camera, and then sends the
 * request to leave the dungeon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_WorldBossOver : IPanel
{
    UILabel mLabel;

    UISprite mSprite;

    protected override void OnOpen()
    {
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }

        // The sprite ends up 240 units left of and 40 units below the top right corner of that
        // panel.
        mSprite.transform.localPosition = IPanel.GetTopRight(UI.GetPanel<Panel_PlayerInfoSimple>().GetComponent<UIPanel>())
            + mLeaveDungeonPos;

        StartCoroutine(DoTimer(2, mLabel));
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WorldBossOver>(this);

        mLabel = GetComponentInChildren<UILabel>();
        mSprite = GetComponentInChildren<UISprite>();

        UIEventListener.Get(mSprite.gameObject).onClick = OnExitClick;
        mSprite.gameObject.SetActive(false);
    }

    Vector2 mLeaveDungeonPos = new Vector2(-240, -40);



    void OnExitClick(GameObject go)
    {
        // A Unity object test is false for a destroyed actor as well as for null.
        if (PLAYER.CurrentActor)
        {
            PLAYER.CurrentActor.SetTarget(null);
        }

        SOUND.PauseAllSound();

        Singleton<MapManager>.inst.RecoverMeshCollider();
        UI.RecoverAll();

        if (PLAYER.CurrentActor)
        {
            Singleton<ZooGameCamera>.inst.Init(PLAYER.CurrentActor.transform, ZooGameCamera.CameraMode.Default);
        }

        Singleton<ZooGameCamera>.inst.MoveMainCamera(false);
        // The leave request uses the current dungeon's ID and the dungeon uid held by PLAYER.
        NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid);

        PLAYER.DisableAutoHuntMode();

        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }
    }

    /// <summary>
    /// Counts down by comparing Time.time with the last tick, so each step needs one full second
    /// however many frames pass, and calls OnExitClick at zero. Minutes go straight into a
    /// DateTime, so seconds must be under 3600. The "ss" format shows only the seconds field, e.g.
    /// 2 shows as "02".
    /// </summary>
    private IEnumerator DoTimer(int seconds, UILabel label)
    {
        var lastTime = Time.time;
        var hour = 0;
        var minute = seconds / 60;
        var second = seconds % 60;

        var dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, hour, minute, second);
        label.text = "[FF4A4A]" + string.Format("{0:ss}", dt) + "[-][FFD53B]秒之后自动离开[-]";
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1)
            {
                second--;
                if (second < 0)
                {
                    second = 59;
                    minute--;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }
                if (hour < 0)
                {
                    hour = 0;
                }
                lastTime = Time.time;
                dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, hour, minute, second);
                label.text = "[FF4A4A]" + string.Format("{0:ss}", dt) + "[-][FFD53B]秒之后自动离开[-]";
            }
            yield return new WaitForEndOfFrame();
        }
        OnExitClick(null);
    }
}
