/*
 * Runs a popup for the Physical currency showing how many purchases remain, the current amount
 * against the cap, and the time to the next recovery tick and to a full refill. Awake reads the
 * cap, the tick interval and the amount per tick from the RecoveryConfig list. OnInvalidate sets
 * nextTime and totalTime from the current clock and the current amount. While the root is active,
 * Update rebuilds the labels every frame from those targets and from ask. Show refreshes ask from
 * Exchanger before activating the root, which Update relies on; the buy dialog also reads
 * ask.args.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Widget_PhysicalRecover : MonoBehaviour
{
    Data mData;
    Transform root;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Transform labelGroup1;
    Transform labelGroup2;
    int height = 102;
    int height1 = 172;
    Vector3 bottomPos1 = new Vector3(65f, -146.9f, 0f);
    Vector3 bottomPos2 = new Vector3(65f, -78.6f, 0f);
    Color color1 = new Color(0.95f, 0.4f, 0.32f);
    Color color2 = new Color(0.51f, 0.82f, 0.35f);
    Transform bottomGroup;
    UILabel label_hp;
    UISprite sprite_hpGauge;
    DateTime nextTime;
    DateTime totalTime;
    int physicalMax;
    int interval;
    TimeSpan ts;
    int value;
    string intervalStr;

    Ask<Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST> ask;

    void Update()
    {
        if (PLAYER.CurrentActor == null)
        {
            return;
        }
        if (PLAYER.CurrentActorInfo == null)
        {
            return;
        }
        bool show = (PLAYER.Currrencise[CurrenciesType.Physical] < physicalMax);
        // args[0] gates buying and appears in the buy title. This label shows args[1] minus
        // args[0] over args[1], red when args[0] is zero: args 3 and 5 give a green 2/5.
        if (root.gameObject.activeSelf)
        {
            string color = ((int)ask.args[0]) == 0 ? "[FE6854]" : "[79FE54]";
            mLabels["BuyCnt"].text = 
                TEXT.LABEL("BuyCount") + 
                " " + 
                color +
                ((int)ask.args[1] - (int)ask.args[0]) +
                "/" +
                ask.args[1] +
                "[-]";
            mLabels["CurPhy"].text =
                TEXT.LABEL("CurPhysical") +
                " " +
                PLAYER.Currrencise[CurrenciesType.Physical] +
                "/" +
                physicalMax;

            // Below the cap, the taller background and the timer labels are shown; at or above it,
            // the short layout only says recovery is finished.
            if (show)
            {
                mSprites["bg"].height = height1;
                labelGroup1.gameObject.SetActive(true);
                bottomGroup.localPosition = bottomPos1;
                // This local hides the ts field, which holds the tick interval.
                TimeSpan ts = nextTime - DateTime.Now;
                string timeStr = string.Empty;
                // Once the target time has passed, the method returns and the labels keep their
                // last text until OnInvalidate sets new targets.
                if (ts.Ticks < 0) { return; }
                // The span becomes a time of day on the first calendar day so it can be formatted:
                // 1 h 5 min 3 s prints 01 : 05 : 03, and any whole days are lost.
                DateTime dt = new DateTime(ts.Ticks);
                timeStr = string.Format("{0:HH : mm : ss}", dt);
                mLabels["NextTime"].text = TEXT.LABEL("NextPhysicalRecover") + " " + timeStr;

                ts = totalTime - DateTime.Now;
                if (ts.Ticks < 0) { return; }
                dt = new DateTime(ts.Ticks);
                timeStr = string.Format("{0:HH : mm : ss}", dt);
                mLabels["TotalTime"].text = TEXT.LABEL("TotalPhysicalRecover") + " " + timeStr;

                mLabels["Interval"].text = TEXT.LABEL("PhysicalInterval") + intervalStr;
            }
            else
            {
                mSprites["bg"].height = height;
                labelGroup1.gameObject.SetActive(false);
                bottomGroup.localPosition = bottomPos2;
                mLabels["NextTime"].text = TEXT.LABEL("PhysicalRecoverFinish");
            }
        }
    }

    void Awake()
    {
        root = transform.Find("root");
        // The root is on only while the label and sprite dictionaries are built from the
        // hierarchy, then hidden until Show.
        root.gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        root.gameObject.SetActive(false);
        labelGroup1 = root.Find("labelGroup1");
        bottomGroup = root.Find("bottom");
        UIEventListener.Get(mSprites["add"].gameObject).onClick = OnAddPhysicalBtnClick;
        UIEventListener.Get(mSprites["mask"].gameObject).onClick = OnMaskBtnClick;

        DataList recoverList = DataListManager.inst.GetDataList("RecoveryConfig");
        physicalMax = recoverList.Get("Physical_Ceiling").GetInt("RecValue");
        interval = recoverList.Get("Physical_RecoverTime").GetInt("RecValue");
        value = recoverList.Get("Physical_Recover").GetInt("RecValue");

        // Splits the interval for the label and for ts: 300 gives 5 and 0, shown with the minutes
        // label, and 45 gives 0 and 45, shown in seconds. With 90 the text reads 1 minute while ts
        // keeps 1:30.
        int m = interval / 60;
        int s = interval % 60;
        if (m == 0)
        {
            intervalStr = interval + TEXT.LABEL("Second");
        }
        else if (m != 0)
        {
            intervalStr = m + TEXT.LABEL("MINUTES");
        }

        ts = new TimeSpan(0, m, s);
    }

    public void OnInvalidate()
    {
        // The next tick is counted as a full interval from this call.
        nextTime = DateTime.Now.Add(ts);
        ask = Exchanger.Exchange(CurrenciesType.Physical);

        int value1 = physicalMax - PLAYER.Currrencise[CurrenciesType.Physical];
        // Rounds up the ticks needed to reach the cap: 23 missing at 5 per tick gives (23 + 4) / 5
        // = 5 ticks, and with a 300-second interval totalTime lands 1500 seconds, 25 minutes,
        // ahead.
        int num = (value1 + value - 1) / (value);

        int resT = interval * num;
        int resM = resT / 60;
        int resS = resT % 60;


        TimeSpan ts1 = new TimeSpan(0, resM, resS);
        totalTime = DateTime.Now.Add(ts1);
    }

    public void Show()
    {
        ask = Exchanger.Exchange(CurrenciesType.Physical);
        root.gameObject.SetActive(true);
    }

    void OnAddPhysicalBtnClick(GameObject go)
    {
        string title = TEXT.LABEL("buy") + TEXT.LABEL("Physical") + string.Format(TEXT.LABEL("ShopCanBuyCnt"), (int)ask.args[0]);
        string buyStr = TEXT.LABEL("ShopConvert") + TEXT.LABEL("Physical");

        int cost = (int)ask.args[2];
        int vip = (int)ask.args[3];

        Panel_BuyCoin bc = UI.GetPanel<Panel_BuyCoin>();
        Panel_Arena pg = UI.GetPanelExist<Panel_Arena>();
        // While the arena panel is visible, the buy panel is placed two depth levels above it so
        // it draws on top.
        if (pg && pg.IsVisible())
        {
            bc.SetDepth(pg.GetComponent<UIPanel>().depth + 2);
        }

        // args[2] and args[3] go in as the cost and VIP values, and the last flag tells the dialog
        // whether any purchase remains.
        bc.OpenBoxInfo(title, buyStr, "diamond", "Physical", cost, vip, (0 < (int)ask.args[0]), MessageBoxCallback);
    }

    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            // Only a confirmed dialog with purchases remaining goes on. CanBeTrue then chooses
            // between a success box followed by ask.callback and a prompt to buy diamonds.
            if ((int)ask.args[0] > 0)
            {
                if (ask.CanBeTrue)
                {
                    UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                    ask.callback(isYes, null);
                }
                else
                {
                    UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback, SOUND_PATH.BuyFaild);
                }
            }
        }
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
        }
    }

    void OnMaskBtnClick(GameObject go)
    {
        // Clicking the mask only hides the popup; Update stops touching the labels until Show runs
        // again.
        root.gameObject.SetActive(false);
    }
}
