/*
 * Shows the boss of the current team boss dungeon and lets the team captain ask to enter it.
 * OnOpen creates PLAYER.curTBDInfo for the current map zone when it is null, then fills in the
 * icon, name, description and level range. Enter runs client checks in a fixed order: team, own
 * level, members' levels, team size, captaincy and camp. It shows a floating message and stops at
 * the first check that fails. Only when all checks pass does it call PLAYER.EnterTeamBossDungeon.
 * OnEnter then turns the server's result code into a message. The Rule button shows a help
 * overlay, and clicking its mask hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class Panel_WorldBossEntry : IPanel
{
    Dictionary<string, UILabel> mLabels;

    Dictionary<string, UISprite> mSprites;

    GameObject detailPanel;

    UITexture myTexture;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WorldBossEntry>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        myTexture = this.transform.Find("Texture").GetComponent<UITexture>();
        detailPanel = this.transform.Find("DetailPanel").gameObject;

        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(this.mSprites["Rule"].gameObject).onClick = OnClickHelp;
        UIEventListener.Get(this.mSprites["Mask"].gameObject).onClick = OnCloseHelp;
        UIEventListener.Get(this.mSprites["Entry"].gameObject).onClick = OnClickEntry;
    }

    protected override void OnOpen()
    {
        if (PLAYER.curTBDInfo == null)
        {
            // The fallback is built from the current zone ID, so Enter and the result panel can
            // read curTBDInfo afterwards.
            PLAYER.curTBDInfo = new TeamBossDungeon(Singleton<MapManager>.inst.zoneID);
        }

        // The material is loaded by the boss icon name under the mon folder; the as cast gives
        // null if the loaded resource is not a Material.
        myTexture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/mon/" + PLAYER.curTBDInfo.BossIcon, typeof(Material)) as Material;
        mLabels["BossName"].text = PLAYER.curTBDInfo.BossName;
        mLabels["Detail"].text = PLAYER.curTBDInfo.BossDesc;

        // A MaxLevelReq of 0 or less shows only the minimum, e.g. "Lv.60"; otherwise the range is
        // shown, e.g. "Lv.30-49".
        if (PLAYER.curTBDInfo.MaxLevelReq > 0)
        {
            mLabels["Entry"].text = TEXT.LABEL("killboss") + "  Lv." + PLAYER.curTBDInfo.MinLevelReq + "-" + PLAYER.curTBDInfo.MaxLevelReq;
        }
        else
        {
            mLabels["Entry"].text = TEXT.LABEL("killboss") + "  Lv." + PLAYER.curTBDInfo.MinLevelReq;
        }

        detailPanel.SetActive(false);
    }
    void OnClickClose(GameObject go)
    {
        SetVisible(false, false, false);
    }

    void OnClickHelp(GameObject go)
    {
        detailPanel.SetActive(true);
    }

    void OnCloseHelp(GameObject go)
    {
        detailPanel.SetActive(false);
    }

    void OnClickEntry(GameObject go)
    {
        Enter();
    }

    void Enter()
    {
        string memberName = string.Empty;

        // 1.检查自己是否组队
        if (!TeamManager.InTeam)
        {
            UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_NO_TEAM"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // 如果自己的等级不满足, 见自己的名字
        if (PLAYER.CurrentActorInfo.level < PLAYER.curTBDInfo.MinLevelReq)
        {
            // The same level-warning message is reused, with the word for "you" in place of a
            // member name.
            string tipStr = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"), "您");
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // 检查成员等级是否满足
        if (TeamManager.CheckMemberLevel(PLAYER.curTBDInfo.MinLevelReq, PLAYER.curTBDInfo.MaxLevelReq, out memberName))
        {
            string tipStr = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"), memberName);
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // One is added to GetMemberCnt before the comparison; e.g. a count of 3 with a limit of 5
        // gives 4 < 5, and entry is refused with the limit in the message.
        if (TeamManager.InTeam && TeamManager.myTeam.GetMemberCnt() + 1 < PLAYER.curTBDInfo.MemberCntLimit)
        {
            string tipStr = string.Format(TEXT.MESSAGE("TeamMemberCntInvalid"), PLAYER.curTBDInfo.MemberCntLimit);
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        
        if (!TeamManager.IsCaptain)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamNotCaptain"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (CampManager.CurCamp == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // OnEnter is passed as the callback for the server's reply.
        PLAYER.EnterTeamBossDungeon(OnEnter);
    }

    /// <summary>
    /// Codes 16, 15 and 32 name a member found by memberUid in the team, while the other listed
    /// codes show a fixed message. Any code not listed here, including a success, shows nothing.
    /// </summary>
    void OnEnter(PKS_ZC_ENTER_TEAM_BOSS_DUNGEON msg)
    {
        if (msg.result == 16)
        {
            string memberName = TeamManager.myTeam.GetMemberName(msg.memberUid);
            string tipStr = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"), memberName);
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
            
        else if (msg.result == 15)
        {
            string memberName = TeamManager.myTeam.GetMemberName(msg.memberUid);
            string tipStr = string.Format(TEXT.MESSAGE("TeamBossOffLine"), memberName);
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == 26)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamMemberCntInvalid"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == 28)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamBossFull"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == 29)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamBossClose"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == 27)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }

        else if (msg.result == 32)
        {
            string memberName = TeamManager.myTeam.GetMemberName(msg.memberUid);
            string tipStr = string.Format(TEXT.MESSAGE("TeamBossAlreadyRecord"), memberName);
            UI.FloatingBox(tipStr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == 30)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamBossNotSameCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
    }
}
