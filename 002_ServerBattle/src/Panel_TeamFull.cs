/*
 * Shows a countdown prompt when a team has filled, then either enters the team dungeon or, if the
 * player has no entries left, leads them through buying more. Init must run after OnAwake, because
 * it writes to the title label found there. Init also stores the dungeon type and two currency
 * types that every later step reads. OnOpen starts a ten-second countdown on the OK button, which
 * confirms by itself at zero. Confirming sends the enter request or opens a yes/no box; that box
 * leads to a price box, which leads to the buy request or a VIP-limit prompt.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using Share;
using DataProperty;
using static NET;

/// <summary>
/// Panel/保底组队人满提示
/// </summary>
public class Panel_TeamFull : IPanel {

    private Transform okBtn;
    private Transform cancelBtn;
    private UILabel label;
    private UILabel label1;
    /// <summary>
    /// Currency holding the entries left; OnOkClick checks it to choose between entering and
    /// offering a purchase.
    /// </summary>
    private CurrenciesType cType;
    /// <summary>
    /// Currency counting purchases already made; it picks the cost column, the price row and the
    /// VIP limit key.
    /// </summary>
    private CurrenciesType cType1;
    private int dungeonType;

    public Panel_TeamFull() { }
    
    /// <summary>
    /// 额外购买次数的提示
    /// </summary>
    public void Init(string str, int dungeonType ,CurrenciesType cType ,CurrenciesType cType1) {

        label.text = TEXT.LABEL(5196) + str;
        this.cType = cType;
        this.cType1 = cType1;
        this.dungeonType = dungeonType;
    }

    protected override void OnAwake() {

        UI.AddPanel<Panel_TeamFull>(this);

        cancelBtn = transform.Find("Sprite_Cancel");
        okBtn = transform.Find("Sprite_OK");
        label = transform.Find("Label_Title").GetComponent<UILabel>();
        label1 = transform.Find("Sprite_OK/Label_OK").GetComponent<UILabel>();

        UIEventListener.Get(cancelBtn.gameObject).onClick = OnCancelClick;
        UIEventListener.Get(okBtn.gameObject).onClick = OnOkClick;
    }

    protected override void OnOpen() {

        StartCoroutine(DoTimer(TEXT.LABEL(4006), 10));
    }

    /// <summary>
    /// Counts down in whole seconds by checking Time.time every frame instead of waiting a full
    /// second, and rewrites the label on each tick. With 10 the label runs from (10s) down to (0s),
    /// then the panel confirms itself.
    /// </summary>
    private IEnumerator DoTimer(string text, int seconds) {

        int sec = seconds;
        float lastTime = Time.time;
        label1.text = text + '(' + sec + "s)"; ;

        while (sec > 0) {

            if (Time.time - lastTime >= 1) {

                sec--;
                label1.text = text + '(' + sec + "s)";
                lastTime = Time.time;
            }

            yield return new WaitForEndOfFrame();
        }

        // Passes null because OnOkClick never reads its sender.
        OnOkClick(null);
    }

    private void OnOkClick(GameObject go) {

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamGuard);

        //如果队伍数量不足弹出询问框操作
        if (PLAYER.Currrencise[cType] <= 0 && cType != CurrenciesType.TeamGuardDungeonCount) {

            // Reached only when entries are zero or below and the type is not the guard dungeon
            // count; the guard type always goes straight to the enter request.
            UI.MessageBox_YesNo(TEXT.MESSAGE("TeamCntNotEnough"), MsgBoxCallback, "UI");
        } else {

            GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID, PLAYER.CurrentActor.Info.uid, PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);
            UI.Wait();
        }
        
        // Both branches hide the panel, and the yes/no box carries the flow on through its
        // callback.
        SetVisible(false, false, false);
    }


    /// <summary>
    /// Declining the purchase offer still sends the enter request, just as the plain confirm path
    /// does.
    /// </summary>
    private void MsgBoxCallback(bool isYes) {

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        if (isYes) {

            string type = string.Empty;
            // Only the three normal buy-frequency types select a DungeonCost column here.
            switch (cType1) {

                case CurrenciesType.TeamNormalDungeonBuyFreq_1:
                    type = "TeamNormal_1";
                    break;

                case CurrenciesType.TeamNormalDungeonBuyFreq_2:
                    type = "TeamNormal_2";
                    break;

                case CurrenciesType.TeamNormalDungeonBuyFreq_3:
                    type = "TeamNormal_3";
                    break;

                default:
                    break;
            }


            // Next purchase number, held between 1 and the VIP limit. With 2 bought and a limit of
            // 5 it is 3, which selects row 3 of DungeonCost, and the message shows 3 - 1 = 2 as
            // the count already bought.
            int buyCnt = Mathf.Clamp(PLAYER.Currrencise[cType1] + 1, 1, PLAYER.CurrentActorInfo.VIPData.GetInt(cType1.ToString()));

            DataProperty.Data cost = DataListManager.inst.GetData("DungeonCost", buyCnt);
            int diamond = cost.GetInt(type);

            string showtext = string.Format(TEXT.MESSAGE("TeamCntBuy"), diamond, buyCnt - 1);
            UI.MessageBoxInfo1(showtext, "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallback1);
        }
        else {

            GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID, PLAYER.CurrentActor.Info.uid, PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);
            UI.Wait();
        }
        
    }

    /// <summary>
    /// Buys only while purchases are below the VIP limit read under the currency's own name; at the
    /// limit it offers the pay flow instead. The buy request uses the dungeon type stored by Init.
    /// </summary>
    private void MsgBoxCallback1(bool isYes) {

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        if (isYes) {

            //如果购买数量已达上限 弹出提示框
            if (PLAYER.Currrencise[cType1] >= PLAYER.CurrentActorInfo.VIPData.GetInt(cType1.ToString())) {

                UI.MessageBox_YesNo(TEXT.MESSAGE("TeamVIPLevel"), UI.PayBoxCallBack, "UI");
            }
            else {

                GAME_REQ.Request_BuyTeamDungeonCnt(dungeonType);
            }
        }
        
    }

    private void OnCancelClick(GameObject go) {
        SetVisible(false, false, false);
    }
}
