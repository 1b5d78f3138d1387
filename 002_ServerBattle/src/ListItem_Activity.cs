/*
 * Displays one activity quest row and routes its button clicks. Init writes the name, value and
 * count, then styles the function button, frame and name color from the quest's MyState and
 * ActiveType. Init relies on Awake having already filled the widget dictionaries and wired the two
 * click handlers. Update keeps restyling active type 1 rows every frame, so Init leaves that type
 * alone. A button click opens another panel or requests a dungeon, depending on ActiveType. A
 * background click on a not-open row explains which condition is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Util;
using System;

public class ListItem_Activity : MonoBehaviour
{
    /// <summary>
    /// Child labels keyed by name, filled in Awake. Keys such as "Name", "Value", "Count" and
    /// "Func" are indexed directly, so a missing child throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Set by Init and read by both click handlers and by Update without a null check, so Init must
    /// run before the first Update.
    /// </summary>
    IActivityQuest myInfo;
    System.DateTime[] dt;
    Ask<Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST> ask;
    
    public void Init(IActivityQuest info)
    {
        myInfo = info;
        mLabels["Name"].text = info.Name;
        mLabels["Value"].text = "+" + info.Value;
        mLabels["Count"].text = info.Count + "/" + info.CountMax;

        // Active rows: types 0 and 5 get the orange "go" style, and every other type except 1 gets
        // the green reward style. Type 1 is styled by Update instead.
        if (myInfo.MyState == ActivityState.Active)
        {
            if (myInfo.ActiveType == 0 || myInfo.ActiveType == 5)
            {
                mLabels["Func"].text = TEXT.LABEL("PetWay2Go");

                mLabels["Func"].effectColor = COLOR.EffColor_Orange2;

                mSprites["Func"].spriteName = "Btn_Orange";

                mSprites["Frame"].spriteName = "frame03";

                mLabels["Name"].color = COLOR.EffColor_White;
            }
            else if (myInfo.ActiveType != 1)
            {
                mLabels["Func"].text = TEXT.LABEL("ActivityGetReward");

                mLabels["Func"].effectColor = COLOR.EffColor_Green;

                mSprites["Func"].spriteName = "Btn_Green";

                mSprites["Frame"].spriteName = "frame02";

                mLabels["Name"].color = COLOR.EffColor_Orange1;
            }
        }
        else
        {
            // Finished rows other than types 3 and 4 swap the button for the "ok" icon at 44x42
            // and dim the other labels. Not-open rows show the "lock" icon at 31x40. Any other
            // state keeps the current sprite.
            if (myInfo.MyState == ActivityState.Finish && myInfo.ActiveType != 3 && myInfo.ActiveType != 4)
            {
                mSprites["Func"].spriteName = "ok";
                UISpriteData data = mSprites["Func"].atlas.GetSprite(mSprites["Func"].spriteName);
                mSprites["Func"].SetDimensions(44, 42);

                SetWidgetColor();
            }
            else if (myInfo.MyState == ActivityState.Not_Open)
            {
                mSprites["Func"].spriteName = "lock";

                UISpriteData data = mSprites["Func"].atlas.GetSprite(mSprites["Func"].spriteName);
                mSprites["Func"].SetDimensions(31, 40);
            }

            // Every non-active row hides the button text and turns off its collider, so it cannot
            // be clicked unless the type 3/4 block below turns both back on.
            mLabels["Func"].enabled = false;
            mSprites["Func"].collider.enabled = false;

            // Types 3 and 4 stay clickable outside the active state. A finished row of these types
            // gets the orange "ActivityCheck" button instead of the ok icon.
            if (myInfo.ActiveType == 3 || myInfo.ActiveType == 4)
            {
                mLabels["Func"].text = TEXT.LABEL("ActivityGetReward");
                mLabels["Func"].enabled = true;
                mSprites["Func"].collider.enabled = true;

                if (myInfo.MyState == ActivityState.Active)
                {
                    mSprites["Func"].spriteName = "Btn_Green";

                    mLabels["Func"].effectColor = COLOR.EffColor_Green;

                    mLabels["Func"].text = TEXT.LABEL("ActivityGetReward");

                    mSprites["Frame"].spriteName = "frame02";

                    mLabels["Name"].color = COLOR.EffColor_Orange1;
                }
                else if (myInfo.MyState == ActivityState.Finish)
                {
                    mSprites["Func"].spriteName = "Btn_Orange";

                    mLabels["Func"].effectColor = COLOR.EffColor_Orange2;

                    mLabels["Func"].text = TEXT.LABEL("ActivityCheck");

                    mSprites["Frame"].spriteName = "frame03";

                    mLabels["Name"].color = COLOR.EffColor_White;
                }
            }
        }
    }

    /// <summary>
    /// Collects widgets by child name and hooks clicks on the "Func" and "Bg" sprites, both of
    /// which must exist.
    /// </summary>
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnFuncClick;
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnBgClick;
    }

    /// <summary>
    /// Only not-open rows react. The first unmet condition is reported, in this order: level, then
    /// main quest. For example, level 20 against OpenLevel 25 shows Condition1 with 25. A current
    /// main quest ID at or below OpenTaskId shows that quest's caption title. Otherwise a generic
    /// closed message appears, one depth above the enclosing panel.
    /// </summary>
    void OnBgClick(GameObject go)
    {
        if (myInfo.MyState == ActivityState.Not_Open)
        {
            UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            string tmp = string.Empty;
            if (PLAYER.CurrentActorInfo.level < myInfo.OpenLevel)
                tmp = string.Format(TEXT.MESSAGE("Condition1"), myInfo.OpenLevel);
            else if (QuestManager.curMainQuest.ID <= myInfo.OpenTaskId)
            {
                string questName = DataProperty.DataListManager.inst.GetData("Quest", myInfo.OpenTaskId).GetString("caption_title");
                tmp = string.Format(TEXT.MESSAGE("Condition2"), questName);
            }
            else
                tmp = string.Format(TEXT.MESSAGE("Function_Closed"));

            UI.FloatingBox(tmp, parentPanel.depth + 1, default(Color), 400,
                "UI", "Sound/system/button_click_2");
        }
    }

    /// <summary>
    /// Type 0 opens the panel named by PanelID and hides the activity list. Types 1 and 2 open the
    /// reward panel for this quest, two depths above Panel_Activity. Other types except 5 open the
    /// welfare panel on its "Permanent" target. Type 5 falls through to the dungeon entry below.
    /// </summary>
    void OnFuncClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_Activity parentPanel = NGUITools.FindInParents<Panel_Activity>(gameObject);
        IPanel targetPanel = null;

        if (myInfo.ActiveType == 0)
        {
            targetPanel = PLAYER.OpenPanel(myInfo.PanelID);
            UI.SetVisiblePanel<Panel_Activity>(false);
        }
        else if (myInfo.ActiveType == 1 || myInfo.ActiveType == 2)
        {
            Panel_ActivityReward panel = UI.GetPanel<Panel_ActivityReward>();
            panel.Init(myInfo);
            panel.SetVisible(true);
            parentPanel = NGUITools.FindInParents<Panel_Activity>(gameObject);
            panel.SetDepth(parentPanel.Depth + 2);
        }
        else if (myInfo.ActiveType != 5)
        {
            Panel_WelfareActivity panel = UI.GetPanel<Panel_WelfareActivity>();
            panel.TargetName = "Permanent";
            panel.SetVisible(true);
        }

        // Only type 0 sets targetPanel. Closing it reopens the activity list, except when the
        // opened panel is the quest detail panel, where the method returns with no hook.
        if (targetPanel)
        {
            if (targetPanel == UI.GetPanel<Panel_QuestDetail>())
            {
                return;
            }
            targetPanel.OnCloseEvent = UI.GetPanel<Panel_Activity>().ShowActivity;
        }

        // Type 5 passes check 123 and enters the first dungeon listed under key 19 of
        // TotalDungeonInfo, hiding the activity list. Otherwise it shows the closed message at
        // depth 100.
        if (myInfo.ActiveType == 5)
        {
            bool b = Verification.Verify(123, PLAYER.CurrentActor);
            if (b)
            {
                var dic = PLAYER.TotalDungeonInfo[19].Values.ToList();
                NET.GAME_REQ.Request_EnterDungeon(dic[0].ID, PLAYER.CurrentActor.Info.uid);
                UI.SetVisiblePanel<Panel_Activity>(false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400,
            "UI", "Sound/system/button_click_2");
            }
        }
    }

    /// <summary>
    /// Nothing happens on No. On Yes, a first ask argument of zero or less opens a pay prompt. If
    /// CanBeTrue is set, a purchase-success box is shown and Yes is forwarded to the ask's
    /// callback. Otherwise the buy-diamond prompt is shown.
    /// </summary>
    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            int ExchangeDiamond = (int)ask.args[0];
            if (0 >= ExchangeDiamond)
            {
                UI.MessageBox_YesNo(
                    TEXT.LABEL("WonderLandTimeNotEnough"),
                    "MESSAGE_YES",
                    "MESSAGE_NO",
                    new MessageCallback_YesNo(UI.PayBoxCallBack),
                    SOUND_PATH.BuyFaild);
                return;
            }
            else
            {
                if (ask.CanBeTrue)
                {
                    UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                    ask.callback(isYes, null);
                    return;
                }
                else
                {
                    UI.MessageBox_YesNo(
                        TEXT.LABEL("BuyDiamond"),
                        "MESSAGE_PAY",
                        "MESSAGE_NO",
                        new MessageCallback_YesNo(UI.PayBoxCallBack),
                        SOUND_PATH.BuyFaild);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame, but only for active type 1 rows. It refreshes dt from GetCurTimeAry and
    /// shows the green reward button while CanGetPhysical is true, otherwise the orange check
    /// button.
    /// </summary>
    void Update()
    {
        if (myInfo.ActiveType == 1 && myInfo.MyState == ActivityState.Active)
        {
            dt = myInfo.GetCurTimeAry();

            if (myInfo.CanGetPhysical)
            {
                mLabels["Func"].text = TEXT.LABEL("ActivityGetReward");

                mLabels["Func"].effectColor = COLOR.EffColor_Green;

                mSprites["Func"].spriteName = "Btn_Green";

                mSprites["Frame"].spriteName = "frame02";

                mLabels["Name"].color = COLOR.EffColor_Orange1;
            }
            else
            {
                mLabels["Func"].text = TEXT.LABEL("ActivityCheck");

                mLabels["Func"].effectColor = COLOR.EffColor_Orange2;

                mSprites["Func"].spriteName = "Btn_Orange";

                mSprites["Frame"].spriteName = "frame03";

                mLabels["Name"].color = COLOR.EffColor_White;
            }
        }
    }

    /// <summary>
    /// Multiplying a color by 0.5 also halves alpha, so alpha is reset to 1 afterwards. For
    /// example, white (1,1,1,1) becomes opaque mid-gray (0.5,0.5,0.5,1). Repeated calls keep
    /// darkening. The "Func" label is skipped.
    /// </summary>
    void SetWidgetColor()
    {
        foreach (KeyValuePair<string, UILabel> pair in mLabels)
        {
            if (pair.Key != "Func")
            {
                pair.Value.color *= 0.5f;
                pair.Value.alpha = 1f;
            }
        }
    }
}
