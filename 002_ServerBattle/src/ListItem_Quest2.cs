/*
 * A camp daily quest row built from a Quest object. Awake caches the widgets and binds the refresh
 * and action buttons. OnInit writes the name and progress text, then calls OnInvalidate, which
 * redraws the refresh price, stars, rewards, completion state and the paid star option from the
 * player's currencies. Refresh requests go through Quest.Refresh, and OnRefresh redraws when the
 * reply comes back. Star upgrades ask for confirmation first. The action button commits a
 * completed quest; for an unfinished one, it makes the quest the player's current quest and closes
 * the detail panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Message.Server.Game.Protocol.ZC;
using static NET;
using DataProperty;
using Message.Server.Game.Protocol.CZ;

public class ListItem_Quest2 : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    
    public Quest quest;

    /// <summary>
    /// Diamond price for raising stars. OnInvalidate reads it from ConstConfig row 1, and the
    /// confirmation message reuses it.
    /// </summary>
    private int refreshCost;

    public void OnInit(Quest quest)
    {
        this.quest = quest;
        mLabels["Name"].text = quest.Name;

        if (quest.IsComplete)
        {
            // Progress is shown in green markup, so 2 of 5 reads (2/5).
            mLabels["Content"].text = TEXT.LABEL("QuestTitle") + quest.Complete + "[4d8b27](" + quest.CurCount + "/" + quest.TotalCnt + ")[-]";
        }
        else
        {
            
            mLabels["Content"].text = TEXT.LABEL("QuestTitle") + quest.Objective + "[4d8b27](" + quest.CurCount + "/" + quest.TotalCnt + ")[-]";
        }

        OnInvalidate();
    }

    /// <summary>
    /// Free refreshes left come from CampDailyQuestRefreshFreq. At zero or below, the diamond price
    /// Quest.CampRefreshCost is shown; otherwise the free count is shown. At five stars the refresh
    /// button is grayed and its collider disabled, and the price text just set is replaced.
    /// </summary>
    public void OnInvalidate()
    {
        int leftCount = PLAYER.Currrencise[CurrenciesType.CampDailyQuestRefreshFreq];
        if (PLAYER.Currrencise[CurrenciesType.CampDailyQuestRefreshFreq] <= 0)
        {
            mSprites["Diamond"].enabled = true;
            mLabels["Price"].text = TEXT.LABEL("QuestCost");
            mLabels["PriceValue"].text = TEXT.LABEL("null") + Quest.CampRefreshCost;
        }
        else
        {
            mSprites["Diamond"].enabled = false;
            mLabels["Price"].text = string.Format(TEXT.LABEL("QuestFree"), leftCount);
            mLabels["PriceValue"].text = TEXT.LABEL("null");
        }

        if (quest.StarCount == 5)
        {
            mSprites["Refresh"].spriteName = "btn_new_gray";
            mSprites["Refresh"].collider.enabled = false;
            mLabels["Price"].text = TEXT.LABEL("QuestCondiPass");
            mSprites["Diamond"].enabled = false;
        }
        else
        {
            mSprites["Refresh"].spriteName = "Btn_Wip";
            mSprites["Refresh"].collider.enabled = true;
        }

        int i;
        // Star0 to Star4 must exist. The first StarCount of them are lit and the rest gray, so 3
        // stars lights Star0 to Star2.
        for (i = 0; i < quest.StarCount; i++)
        {
            mSprites["Star" + i].spriteName = "star";
        }
        int j;
        for (j = quest.StarCount; j < 5; j++)
        {
            mSprites["Star" + j].spriteName = "star_gray";
        }

        UpdateReward();

        if (quest.IsComplete)
        {
            mSprites["Finish"].enabled = true;
            mSprites["Func"].spriteName = "btn_new_red";
            mSprites["FuncText"].spriteName = "done";

            PLAYER.UpdateKillMonsterList();
        }
        else
        {
            mSprites["Finish"].enabled = false;
            mSprites["Func"].spriteName = "tip_btn_green";
            mSprites["FuncText"].spriteName = "qqwc";
        }

        // The star option appears only when verification check 125 passes for the current actor
        // and the quest has fewer than five stars.
        bool verify = Util.Verification.Verify(125, PLAYER.CurrentActor);
        if (verify && quest.StarCount < 5)
        {
            mSprites["StarDiamond"].gameObject.SetActive(true);
            Data constConfig = DataListManager.inst.GetData("ConstConfig", 1);
            refreshCost = constConfig.GetInt("QuickDailyQuestRefreshCost");
            mLabels["CostDiamond"].text = TEXT.LABEL("BountyStar");
            mLabels["CostDiamondValue"].text = TEXT.LABEL("null") + refreshCost;

            // Assigning the handler replaces the earlier one, so calling OnInvalidate again does
            // not stack listeners.
            UIEventListener.Get(mSprites["StarDiamond"].gameObject).onClick = OnCostStarClick;
        }
        else
        {
            mSprites["StarDiamond"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Needs at least three rewards: index 0 fills EXP, index 1 fills Gold, and index 2 is either
    /// camp coin or an item shown by its ItemName and count.
    /// </summary>
    public void UpdateReward()
    {
        mLabels["EXP"].text = quest.RewardList[0].Num;
        mLabels["Gold"].text = quest.RewardList[1].Num;

        if (quest.RewardList[2].Type == PLAYER.RewardInfo.RewardType.CAMP_COIN)
        {
            mLabels["Material"].enabled = false;
            mLabels["CampCoin"].enabled = true;
            mSprites["CampCoin"].enabled = true;
            mLabels["CampCoin"].text = quest.RewardList[2].Num;
        }
        else
        {
            mLabels["Material"].enabled = true;
            mLabels["CampCoin"].enabled = false;
            mSprites["CampCoin"].enabled = false;
            mLabels["Material"].text = "【" + quest.RewardList[2].DataInfo.GetString("ItemName") + "】x" + quest.RewardList[2].Num;
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);

        UIEventListener.Get(mSprites["Refresh"].gameObject).onClick = OnRefreshClick;
        UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnFuncClick;
    }

    private void OnCostStarClick(GameObject go)
    {
        string message = string.Format(TEXT.MESSAGE("BountyRefreshStarCost"), refreshCost);
        UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback, null);

    }
    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            GAME_REQ.Request_RefreshDailyQuestStars(quest.ID);
        }
    }

    /// <summary>
    /// When no free refreshes are left, a diamond check runs first, and a true result cancels the
    /// refresh.
    /// </summary>
    private void OnRefreshClick(GameObject go)
    {
        if (PLAYER.Currrencise[CurrenciesType.CampDailyQuestRefreshFreq] <= 0)
        {
            bool failure = UI.CheckDiamondEnough(Quest.CampRefreshCost, true);
            if (failure)
            {
                return;
            }
        }
        quest.Refresh(OnRefresh);
    }

    /// <summary>
    /// The message itself is not read; the row redraws from the quest and the player's currencies.
    /// </summary>
    public void OnRefresh(PKS_ZC_QUEST msg)
    {
        SOUND.PlaySound("Sound/system/card_equip", false, null, 1f);
        OnInvalidate();
    }

    /// <summary>
    /// A completed quest is committed, and the camp daily red-dot event is marked changed. An
    /// unfinished quest becomes PLAYER.curQuestInfo with Pressed and isCampQuest set, the detail
    /// panel is hidden with its close event cleared, and the PVP_01 flag check runs.
    /// </summary>
    private void OnFuncClick(GameObject go)
    {
        if (quest.IsComplete)
        {
            quest.Commit(OnCommit);

            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.CampDaily].Changed = true;
        }
        else
        {
            PLAYER.curQuestInfo = quest;
            PLAYER.curQuestInfo.Pressed = true;

            PLAYER.curQuestInfo.isCampQuest = true;

            Panel_QuestDetail p = UI.GetPanel<Panel_QuestDetail>();
            p.OnCloseEvent = null;
            p.SetVisible(false);
            this.CheckCollectFlagInPVP1(this.quest);
        }
    }

    /// <summary>
    /// Transmit holds '|'-separated 'type:id' pairs, so '3:10|1:7' gives (3,10) and (1,7). Only the
    /// first pair can act: for an unfinished quest of type TRANS_GOODS, the ZoneGoods row for its
    /// id is read, auto-flagging is turned on when that zone is PVP_01, and the loop stops.
    /// </summary>
    void CheckCollectFlagInPVP1(Quest quest)
    {
        string strData = quest.data.GetString("Transmit");
        if (strData != string.Empty)
        {
            string[] transmitData = strData.Split('|');
            for (int i = 0; i < transmitData.Length; ++i)
            {
                string[] dataDetail = transmitData[i].Split(':');
                int type = int.Parse(dataDetail[0]);
                int id = int.Parse(dataDetail[1]);

                if (i == 0 && !quest.IsComplete && type == Quest.TRANS_GOODS)
                {
                    //跨地图收集弗拉格物品
                    DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ZoneGoods", id);
                    if (data.GetString("zoneName") == "PVP_01")
                    {
                        BattleAssistManager.inst.AutoFlagInPVP1 = true;
                    }
                    break;
                }
            }
        }
    }

    public void OnCommit(PKS_ZC_INTERACTION_UIOPEN msg)
    {

    }

    void Update()
    {
    }
}
