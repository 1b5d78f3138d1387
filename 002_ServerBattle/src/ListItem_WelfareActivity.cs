/*
 * Fills one row of a welfare or gift-pack list with the title, reward icons, status text and
 * action button for a single pack entry. Awake caches the row's named labels and sprites, and one
 * of the InitGiftN methods must then be called to fill the row for a given config row and state.
 * That method stores the row and state, parses the pipe-separated reward string, and hands the
 * result to InitReward, which builds the icon grid. It also wires the button to the matching
 * OnGiftNClick handler. Each handler casts GiftPackManager.curGiftPack to its own pack type and
 * calls Pay or GetReward, or opens another panel, depending on the stored state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DataProperty;

public class ListItem_WelfareActivity : MonoBehaviour {

    /// <summary>
    /// Child widgets cached by name in Awake. Every Init method indexes these with fixed names such
    /// as "Btn", "Title" and "Text", so a prefab lacking one makes the dictionary indexer throw
    /// KeyNotFoundException. "Btn" is looked up in both dictionaries: the sprite is the button and
    /// the label is its caption.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Parent of the reward icons built by InitReward. Its child count also acts as the built-once
    /// flag that makes InitReward return early.
    /// </summary>
    private Transform grid;
    /// <summary>
    /// Config row from the last Init call, kept so the click handlers can pass it or its ID to the
    /// pack. It is null only when InitGift2 shows its return entry.
    /// </summary>
    private Data mData = null;
    /// <summary>
    /// State from the last Init call, read by the click handlers to choose between paying and
    /// claiming. InitGift2 does not set it, and OnGift2Click does not read it.
    /// </summary>
    private int myState;
    /// <summary>
    /// Extra block named "VIP". It is hidden in Awake, and only InitGift10 turns it on.
    /// </summary>
    private GameObject vipObj;

    void Awake()
    {
        // Both caches must be filled before any InitGiftN call, so Awake has to run before the row
        // is initialised.
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        // transform.Find returns null when no "VIP" child exists, and reading gameObject from it
        // would then throw here.
        vipObj = transform.Find("VIP").gameObject;
        vipObj.SetActive(false);
    }

    //VIP等级礼包
    public void InitGift2(Data data, int state)
    {
        // Row for the VIP-level gift. A null data shows a return entry whose rewards come from the
        // current GiftPack2. Otherwise state 0 shows a grey, disabled claim button, state 1 shows
        // an active red claim button with the red dot, and any other value shows the "Get" stamp
        // with the button hidden.
        mData = data;
        // Only the button's y is set, to -19, and x keeps its prefab value. No other Init method
        // moves the button.
        mSprites["Btn"].transform.localPosition = new Vector3(mSprites["Btn"].transform.localPosition.x, -19, 0);
        mLabels["Desc"].text = string.Empty;
        // Tag and card-icon background are hidden through alpha. Only InitGift7 sets them back to
        // 1.
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;

        if (data == null)
        {
            mLabels["Title"].text = TEXT.LABEL("ReturnImmed");
            mSprites["Get"].spriteName = "return";
            // In the return entry the stamp shows only for state 1, and the button is hidden for
            // every state.
            mSprites["Get"].enabled=state == 1;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
        }
        else
        {
            mLabels["Title"].text = string.Format(TEXT.LABEL("RoleLevelCondi"), data.GetInt("Level"));
            mSprites["Red"].enabled = false;
            if (state == 0)
            {
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_gray";
                // With its collider off, the grey button receives no clicks, so OnGift2Click
                // cannot fire from this state.
                mSprites["Btn"].collider.enabled = false;
                mLabels["Btn"].effectColor = COLOR.EffColor_Gray;
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");

                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "bg4";
                mLabels["Text"].text = string.Format(TEXT.LABEL("Gift2VIPGet"), data.GetInt("Level"));
            }
            else if (state == 1)
            {
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_red";
                mSprites["Btn"].collider.enabled = true;
                mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
                mSprites["Red"].enabled = true;
                mSprites["Bg"].spriteName = "bg4";
                mLabels["Text"].text = string.Format(TEXT.LABEL("Gift2VIPGet"), data.GetInt("Level"));
            }
            else
            {
                mSprites["Get"].enabled = true;
                mSprites["Btn"].gameObject.SetActive(false);
                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "bg4";
                mLabels["Text"].text = string.Empty;
                mSprites["Textbg"].enabled = false;
            }
        }

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        // For the return entry the reward string is taken from the current pack, which must be a
        // GiftPack2, or the cast throws InvalidCastException.
        string reward = data != null ? data.GetString("Reward") : ((GiftPack2)GiftPackManager.curGiftPack).Reward;
        // Rewards are separated by '|'. For example, "a|b" gives two entries, and each is parsed
        // by PLAYER.ParseReward into one icon.
        string[] ss = reward.Split('|');

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }

        // InitReward is called without a data row, so no tips are shown for this pack.
        InitReward(rewardList);
        // The handler is set on every call, so the row always follows whichever InitGiftN ran
        // last.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift2Click;
    }

    /// <summary>
    /// Row for a purchasable daily pack. State 0 shows a green buy button, state 1 shows a red
    /// claim button with the red dot, and other states show the stamp. The button is shown at the
    /// start because an earlier call may have hidden it.
    /// </summary>
    public void InitGift3(Data data, int state)
    {
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;

        // Diamond is read twice, once as a float and once as an int, because the format string
        // takes it in both forms.
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift3Title"), data.GetFloat("Diamond"), data.GetInt("DiamondText"), data.GetInt("Diamond"));

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }

        InitReward(rewardList, false, mData);

        //btn
        mSprites["Btn"].gameObject.SetActive(true);
        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_green1";
            mLabels["Btn"].text = TEXT.LABEL("buy");
            mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
            // The per-day limit text takes the row's Num column.
            mLabels["Text"].text = string.Format(TEXT.LABEL("OncePerDay"), mData.GetInt("Num"));

            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = string.Format(TEXT.LABEL("OncePerDay"), mData.GetInt("Num"));
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift3Click;
    }

    /// <summary>
    /// Builds one icon per reward under grid and returns at once if the grid already has children.
    /// A later Init call on the same row therefore refreshes texts and buttons but keeps the first
    /// icons. isEff enlarges the icons and adds the overstory effect, and rewardData supplies the
    /// optional tips.
    /// </summary>
    private void InitReward(List<PLAYER.RewardInfo> rewardList, bool isEff = false, Data rewardData = null)
    {
        if (grid.childCount > 0)
        {
            return;
        }
        List<string> tipList = new List<string>();
        if (rewardData != null)
        {
            // Tips are '|'-separated and matched to rewards by index. The first tip goes on the
            // first icon, and rewards beyond the last tip get none.
            string[] tipArray = rewardData.GetString("Tip").Split('|');
            if (tipArray.Length > 0)
            {
                for (int k = 0; k < tipArray.Length; k++)
                {
                    tipList.Add(tipArray[k]);
                }
            }
        }
        
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            int code = 0;

            if (isEff)
            {
                // Effect icons are drawn at 0.95 scale and plain icons at 0.85.
                item.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            }
            else
            {
                item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }

            item.inPackage = false;
            // "JOB" in a reward ID is a placeholder for the current actor's JobItemId, padded to
            // two digits. For example, with JobItemId 7 the ID "JOB01" becomes "0701", and with 12
            // it becomes "1201".
            if (rewardList[i].ID.Contains("JOB"))
            {
                string ss = string.Empty;
                int jobItemID = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (jobItemID < 10)
                {
                    ss = "0" + jobItemID;
                }
                else
                {
                    ss = jobItemID.ToString();
                }
                rewardList[i].ID = rewardList[i].ID.Replace("JOB", ss);
            }

            // int.Parse throws FormatException for any ID that is not fully numeric once the
            // placeholder is replaced.
            code = int.Parse(rewardList[i].ID);
            // The numeric ID picks the icon kind. Codes below 1000 are plain items with a count,
            // codes from 40000001 to 49999999 are pets read from the "Pet" table, and every other
            // code is a card read from the "Card" table.
            if (code < 1000)
            {
                item.Init(code, ZALVEROUtil.ToInt(rewardList[i].Num));
            }
            else if (code > 40000000 && code < 50000000)
            {
                Data pd = DataListManager.inst.GetData("Pet", code);  
                Share.PetInfo pet = new Share.PetInfo(pd);
                item.Init(pet, 0);

                // A pet piece shows its MinNum as its count. A resulting count of "0" or empty is
                // then raised to 1, so a pet never shows a zero count.
                if (pet.isPiece)
                {
                    rewardList[i].Num = rewardList[i].MinNum.ToString();
                }

                if (rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num))
                {
                    rewardList[i].Num = "1";
                }
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));

                if (isEff)
                {
                    // Pets pass true and cards pass false as setEff's first argument, with the
                    // same "UI_Overstory" effect name.
                    item.setEff(true, "UI_Overstory");
                }
            }
            else
            {
                Data cd = DataListManager.inst.GetData("Card", code);
                Share.CardInfo card = new Share.CardInfo(cd);
                item.Init(card, false, false, true);
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));

                if (isEff)
                {
                    item.setEff(false, "UI_Overstory");
                }
            }
            if (i < tipList.Count)
            {
                item.EnableYellowTip(tipList[i]);
            }

            // The added UIDragScrollView lets a drag that starts on an icon scroll the enclosing
            // NGUI scroll view instead of stopping at the item.
            UIDragScrollView dsView = item.gameObject.AddComponent<UIDragScrollView>();
        }
        // Reposition lays out the newly created icons. Without it they would all stay at
        // Vector3.zero.
        grid.GetComponent<UIGrid>().Reposition();
    }

    //第四个特惠礼包
    public void InitGift4(Data data, int state, int payMoney)
    {
        // Row for a spend-target pack. State 0 shows a green button that opens the VIP panel and a
        // text giving how much is still missing, state 1 shows a claim button, and other states
        // show the stamp.
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;
        // payMoney is converted with ZooUtil.MoneyChangDiamond before the shortfall is computed.
        // The result is compared against the row's Diamond column.
        payMoney = ZooUtil.MoneyChangDiamond(payMoney);

        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift4Title"), data.GetInt("Diamond"));

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        InitReward(rewardList, false, mData);

        if (state == 0)
        {
            mSprites["Btn"].gameObject.SetActive(true);
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_green1";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
            // Shortfall is Diamond minus the converted payMoney. For example, a Diamond of 300 and
            // a converted payMoney of 120 show 180.
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfMoney"), data.GetInt("Diamond") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(true);
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift4Click;
    }

    //第五个特惠礼包
    public void InitGift5(Data data, int state, int numTimes)
    {
        // Row for a repeatable pack. The title shows a diamond requirement found in the
        // VipRecharge table, and the text shows numTimes against the row's Num limit.
        myState = state;
        mData = data;
        int type = data.GetInt("Type");
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;
        DataList dataList = DataListManager.inst.GetDataList("VipRecharge");
        int NeedDiamond = 0;
        Data subData;
        // The first VipRecharge row whose Type equals this row's Type supplies NeedDiamond. If
        // none matches, the title shows 0.
        for (int i = 0; i < dataList.Count; i++)
        {
            subData = dataList.GetByIndex(i);
            if (subData.GetInt("Type") == type)
            {
                NeedDiamond = subData.GetInt("Diamond");
                break;
            }
        }
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift5Title"), NeedDiamond);

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        InitReward(rewardList, false, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_green1";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
            
            // numTimes and Num fill the two slots of the Gift5Times text, and state 0 and state 1
            // show the same text.
            mLabels["Text"].text = string.Format(TEXT.LABEL("Gift5Times"), numTimes, data.GetInt("Num"));
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = string.Format(TEXT.LABEL("Gift5Times"), numTimes, data.GetInt("Num"));
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift5Click;
    }

    //每日钻石礼包
    public void InitGift6(Data data, int state, int payMoney)
    {
        // Row for the daily diamond pack. The flow matches InitGift4, but the title also shows the
        // row's RMB column.
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;
        // As in InitGift4, payMoney is converted before the shortfall is computed in state 0.
        payMoney = ZooUtil.MoneyChangDiamond(payMoney);
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift6Title"), data.GetInt("Diamond"), data.GetInt("RMB"));

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');
        // The button is turned back on before the state branch, because the other-state branch
        // hides it and the same row object may be reused.
        mSprites["Btn"].gameObject.SetActive(true);

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        InitReward(rewardList, false, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_green1";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfMoney"), data.GetInt("Diamond") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift6Click;
    }

    //会员礼包
    public void InitGift7(Data data, int state)
    {
        // Row for member cards. ID 1 is the 7-day week card, ID 2 is the 30-day month card, and
        // any other ID is the permanent card. Unlike the other packs, this row shows the tag and
        // card icon and builds no reward grid.
        mData = data;
        myState = state;
        // The title is moved to (-263, 42) to make room for the card icon. Nothing in this class
        // moves it back for other packs.
        mLabels["Title"].transform.localPosition = new Vector3(-263, 42, 0);
        mSprites["Tag"].alpha = 1;
        mSprites["CardIconBg"].alpha = 1;

        if (data.ID == 1 || data.ID == 2)
        {
            mSprites["Tag"].spriteName = "E_blue";
            mLabels["Tag"].text = TEXT.LABEL("GreateValue");
            // Days and daily diamonds are chosen by card. ID 1 gives 7 days with VIPManager's
            // week-card amount, and ID 2 gives 30 days with the month-card amount.
            int days = data.ID == 1 ? 7 : 30;
            int Diamond = data.ID == 1 ? VIPManager.Inst.WeekCardDiamondPerDay : VIPManager.Inst.MonthCardDiamondPerDay;
            mSprites["CardIcon"].spriteName = data.ID == 1 ? "card1" : "card2";
            mSprites["Btn"].gameObject.SetActive(true); 
            if (state == 1)
            {
                string desc = string.Empty;
                if (data.ID == 1)
                {
                    desc = string.Format(TEXT.LABEL("WeeklyCardDes"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq]);
                }
                else
                {
                    desc = string.Format(TEXT.LABEL("MonthCardDes"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq]);
                }

                mLabels["Desc"].text = desc;
                mLabels["Title"].text = string.Format(TEXT.LABEL("MemberCardDesc"), days, Diamond);
                mSprites["Get"].enabled = false;
                // Remaining count comes from the player's currency counters. The month card reads
                // DiamondObtainFreq out of 30, and the week card reads WeekDiamondObtainFreq out
                // of 7.
                mLabels["Text"].text = data.ID == 2 ? string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq], 30) : string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq], 7);
                mSprites["Btn"].spriteName = "btn_new_red";
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
                mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
                mSprites["Red"].enabled = true;
                mSprites["Bg"].spriteName = "bg4";
            }
            else if (state == 0)
            {
                // Before purchase, the title uses the row's Diamond column twice and the daily
                // payout moves into the description.
                mLabels["Title"].text = data.ID == 1 ? string.Format(TEXT.LABEL("WeekCardTitle"), data.GetInt("Diamond"), data.GetInt("Diamond")) :
                                         string.Format(TEXT.LABEL("MonthCardTitle"), data.GetInt("Diamond"), data.GetInt("Diamond"));
                mLabels["Desc"].text = string.Format(TEXT.LABEL("MemberCardDesc"), days, Diamond);
                mSprites["Get"].enabled = false;
                mLabels["Text"].text = data.ID == 2 ? string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq], 30) : string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq], 7);
                mSprites["Btn"].spriteName = "btn_new_green1";
                mLabels["Btn"].text = TEXT.LABEL("PayMoney");
                mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "bg4";
            }
            else
            {
                string desc = string.Empty;
                bool isShowRed = false;
                mSprites["Red"].enabled = false;
                if (data.ID == 1)
                {
                    // An owned card shows a red "Pay" renewal button once its remaining count is
                    // at or below the notify threshold. For example, with a threshold of 3, a
                    // remaining count of 3 shows the button and 4 shows the "Get" stamp.
                    if (PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq] <= VIPManager.Inst.WeekCardNotifyDays)
                    {
                        isShowRed = true;
                    }
                    desc = string.Format(TEXT.LABEL("WeeklyCardDes"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq]);
                }
                else
                {
                    if (PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq] <= VIPManager.Inst.MonthCardNotifyDays)
                    {
                        isShowRed = true;
                    }
                    desc = string.Format(TEXT.LABEL("MonthCardDes"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq]);
                }

                mLabels["Desc"].text = desc;
                mLabels["Title"].text = string.Format(TEXT.LABEL("MemberCardDesc"), days, Diamond);
                mLabels["Text"].text = string.Empty;
                mSprites["Textbg"].enabled = false;
                // The renewal button keeps its label colour from the prefab or the previous call,
                // because only the text and sprite are set here.
                if (isShowRed)
                {
                    mLabels["Btn"].text = TEXT.LABEL("Pay");
                    mSprites["Btn"].gameObject.SetActive(true);
                    mSprites["Btn"].spriteName = "btn_new_red";
                    mSprites["Get"].enabled = false;
                }
                else
                {
                    mSprites["Btn"].gameObject.SetActive(false);
                    mSprites["Get"].enabled = true;
                }
                mSprites["Bg"].spriteName = "bg4";
            }
        }
        else
        {
            // Permanent card. Title, empty text and tag are set first, and state 0 then overwrites
            // the title and description with its purchase wording.
            mLabels["Title"].text = string.Format(TEXT.LABEL("PermanentCardDesc"), VIPManager.Inst.PermanentCardDiamondPerDay);
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Tag"].spriteName = "E_red";
            mLabels["Tag"].text = TEXT.LABEL("RecommandValue");
            mLabels["Desc"].text = string.Format(TEXT.LABEL("ForeverCardDes"));
            mSprites["CardIcon"].spriteName = "card3";
            mSprites["Btn"].gameObject.SetActive(true);
            if (state == 1)
            {
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_red";
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
                mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
                mSprites["Red"].enabled = true;
                mSprites["Bg"].spriteName = "bg4";
            }
            else if (state == 0)
            {
                mLabels["Title"].text = string.Format(TEXT.LABEL("PermanentCardTitle"), data.GetInt("Diamond"), data.GetInt("Diamond"));
                mLabels["Desc"].text = string.Format(TEXT.LABEL("PermanentCardDesc"), VIPManager.Inst.PermanentCardDiamondPerDay);
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_green1";
                mLabels["Btn"].text = TEXT.LABEL("PayMoney");
                mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "bg4";
            }
            else
            {
                mSprites["Get"].enabled = true;
                mSprites["Btn"].gameObject.SetActive(false);
                mSprites["Bg"].spriteName = "bg4";
            }
        }

        // OnGift7Click passes only mData.ID to the pack, not the whole row.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift7Click;
    }

    //装饰特惠礼包
    public void InitGift8(Data data, int state, int payMoney)
    {
        // Row for the decoration pack, with the same three-state layout as the other packs. Its
        // shortfall uses the ShortOfDiamond text.
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;

        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift8Title"), data.GetInt("Diamond"));

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');
        mSprites["Btn"].gameObject.SetActive(true);

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        InitReward(rewardList, false, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_green1";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
            // Here payMoney is used as passed, with no MoneyChangDiamond step, so the shortfall is
            // Diamond minus payMoney exactly as the caller gave it.
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfDiamond"), data.GetInt("Diamond") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift8Click;
    }

    //宠物特惠礼包
    public void InitGift9(Data data, int state, int payMoney, bool isPop = false)
    {
        // Row for the pet pack. isPop selects a popup variant that changes the title and enlarges
        // the reward icons with an effect, and in state 0 it disables the button.
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;
        // In the popup, state 1 shows a ready title, and any other state shows the remaining
        // amount as Diamond minus payMoney.
        if (isPop)
        {
            if (state == 1)
            {
                mLabels["Title"].text = TEXT.LABEL("Gift9TitleOK");
            }
            else
            {
                mLabels["Title"].text = string.Format(TEXT.LABEL("Gift9TitlePop"), data.GetInt("Diamond") - payMoney);
            }
        }
        else
        {
            mLabels["Title"].text = string.Format(TEXT.LABEL("Gift9Title"), data.GetInt("Diamond"));
        }

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');
        mSprites["Btn"].gameObject.SetActive(true);

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        // isPop is passed as isEff, so popup icons get the 0.95 scale and the overstory effect.
        InitReward(rewardList, isPop, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            if (isPop)
            {
                mSprites["Btn"].spriteName = "btn_new_red";
                mLabels["Btn"].text = TEXT.LABEL("PetWay1Go");
                mLabels["Btn"].effectColor = COLOR.EffColor_Gray;
                // In the popup's state 0 the button looks red but has a grey caption and no
                // collider, so it cannot be clicked.
                mSprites["Btn"].GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                mSprites["Btn"].spriteName = "btn_new_green1";
                mLabels["Btn"].text = TEXT.LABEL("Shopping");
                mLabels["Btn"].effectColor = COLOR.EffColor_Green1;
                mSprites["Btn"].GetComponent<BoxCollider>().enabled = true;
            }
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfDiamond"), data.GetInt("Diamond") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "bg4";
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red1;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Textbg"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift9Click;
    }

    /// <summary>
    /// Row for the VIP-level purchase pack. It hides the standard button and stamp and uses the VIP
    /// block with its own BuyBtn, price labels and "AlreadyBuy" mark instead. The title shows the
    /// level and numTimes against the row's Num.
    /// </summary>
    public void InitGift10(Data data, int state, int numTimes, int shotMoney)
    {
        myState = state;
        mData = data;
        mSprites["Get"].enabled = false;
        mSprites["Btn"].gameObject.SetActive(false);
        vipObj.gameObject.SetActive(true);
        mSprites["Tag"].alpha = 0f;
        mSprites["CardIconBg"].alpha = 0f;
        mLabels["Text"].text = string.Empty;
        mSprites["Textbg"].enabled = false;

        mLabels["Title"].text = string.Format(TEXT.LABEL("GiftPack10Title"), data.GetInt("Level"), numTimes, data.GetInt("Num"));

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        string reward = data.GetString("Reward");
        string[] ss = reward.Split('|');

        foreach (string s in ss)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            rewardList.Add(info);
        }
        InitReward(rewardList, false, data);

        // Both price labels show the row's Diamond and Price columns while the pack can be bought.
        // In any other state the BuyBtn and second price are hidden and the bought mark is shown.
        mLabels["ShortDiamond"].text = string.Empty;
        mSprites["BuyBtn"].gameObject.SetActive(true);
        if (state == 0)
        {
            mLabels["Diamond1"].text = data.GetInt("Diamond").ToString();
            mSprites["Diamond2"].gameObject.SetActive(true);
            mLabels["Diamond2"].text = data.GetInt("Price").ToString();
            mSprites["Red1"].enabled = true;
            mSprites["Bg"].spriteName = "bg4";
            mSprites["AlreadyBuy"].enabled = false;
        }
        else if (state == 1)
        {
            // Only state 1 sets the BuyBtn sprite and enables its collider. State 0 leaves both as
            // the prefab or the previous call left them.
            mSprites["BuyBtn"].spriteName = "btn_new_green1";
            mSprites["BuyBtn"].collider.enabled = true;
            mLabels["BuyBtn"].effectColor = COLOR.EffColor_Green1;
            mLabels["Diamond1"].effectColor = COLOR.EffColor_Green1;
            mSprites["Diamond2"].gameObject.SetActive(true);
            mLabels["Diamond1"].text = data.GetInt("Diamond").ToString();
            mLabels["Diamond2"].text = data.GetInt("Price").ToString();
            mSprites["Red1"].enabled = true;
            mSprites["AlreadyBuy"].enabled = false;
        }
        else
        {
            mSprites["BuyBtn"].gameObject.SetActive(false);
            mSprites["AlreadyBuy"].enabled = true;
            mSprites["Diamond2"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg4";
        }
        // The click is wired to BuyBtn rather than Btn, because Btn is hidden for this pack.
        UIEventListener.Get(mSprites["BuyBtn"].gameObject).onClick = OnGift10Click;
    }

    /// <summary>
    /// Removes every reward icon. DestroyImmediate drops childCount at once, so the loop ends. With
    /// the deferred Destroy the count would not fall during this frame and the loop would not stop.
    /// </summary>
    private void ClearGrid()
    {
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Claims the VIP-level gift for this row's ID and Level. The current pack must be a GiftPack2,
    /// or the cast throws InvalidCastException.
    /// </summary>
    private void OnGift2Click(GameObject go)
    {
        GiftPack2 curPack2 = (GiftPack2)GiftPackManager.curGiftPack;
        curPack2.GetReward(mData.ID, mData.GetInt("Level"));
    }

    /// <summary>
    /// State 0 buys with the stored row, and any other state claims. Other states never reach here
    /// through the UI, because their button is hidden.
    /// </summary>
    private void OnGift3Click(GameObject go)
    {
        GiftPack3 curPack3 = (GiftPack3)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            curPack3.Pay(mData);
        }
        else
        {
            curPack3.GetReward(mData);
        }
    }

    /// <summary>
    /// State 0 opens the VIP panel so the player can top up. It also records on the pack which
    /// entry was chosen.
    /// </summary>
    private void OnGift4Click(GameObject go)
    {
        GiftPack4 curPack4 = (GiftPack4)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            Panel_VIP panelVIP = UI.GetPanel<Panel_VIP>();
            panelVIP.Init(Panel_VIP.State.Normal);
            panelVIP.SetVisible(true);
            // Position of this row within its group of 11, where each group shares one "time"
            // value. For example, ID 14 with time 2 gives 14 - 1 - 11 = 2, and ID 1 with time 1
            // gives 0.
            curPack4.curIndex = mData.ID - 1 - (mData.GetInt("time") - 1) * 11;
        }
        else
        {
            curPack4.GetReward(mData);
        }
    }

    private void OnGift5Click(GameObject go)
    {
        GiftPack5 curPack5 = (GiftPack5)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            curPack5.Pay(mData);
        }
        else
        {
            curPack5.GetReward(mData);
        }
    }

    /// <summary>
    /// Always buys, whatever the state. In the bought state the BuyBtn is hidden, so this is
    /// reached only from states 0 and 1.
    /// </summary>
    private void OnGift10Click(GameObject go)
    {
        GiftPack10 curPack10 = (GiftPack10)GiftPackManager.curGiftPack;
        curPack10.Pay(mData);
    }

    private void OnGift6Click(GameObject go)
    {
        GiftPack6 curPack6 = (GiftPack6)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            curPack6.Pay(mData);
        }
        else
        {
            curPack6.GetReward(mData);
        }
    }

    /// <summary>
    /// States 0 and 2 both call Pay with the card ID. State 2 reaches it only through the renewal
    /// button InitGift7 shows near expiry. State 1 claims the day's reward.
    /// </summary>
    private void OnGift7Click(GameObject go)
    {
        GiftPack7 curPack7 = (GiftPack7)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            curPack7.Pay(mData.ID);
        }
        else if (myState == 2)
        {
            curPack7.Pay(mData.ID);
        }
        else
        {
            curPack7.GetReward(mData.ID);
        }
    }

    /// <summary>
    /// After paying or claiming, the shop panel is always opened with Init(1), whichever branch
    /// ran.
    /// </summary>
    private void OnGift8Click(GameObject go)
    {
        GiftPack8 curPack8 = (GiftPack8)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            curPack8.Pay(mData);
        }
        else
        {
            curPack8.GetReward(mData);
        }
        Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
        panel.Init(1);
        panel.SetVisible(true);
    }

    /// <summary>
    /// State 0 hides the welfare panel and opens the shop panel with Init(1) instead of paying
    /// here. Any other state claims the reward.
    /// </summary>
    private void OnGift9Click(GameObject go)
    {
        GiftPack9 curPack9 = (GiftPack9)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            UI.GetPanel<Panel_WelfareActivity>().SetVisible(false);
            Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
            panel.Init(1);
            panel.SetVisible(true);
        }
        else
        {
            curPack9.GetReward(mData);
        }
    }
}
