/*
 * Renders one row of a gift-pack activity list and sends its button clicks to the current gift
 * pack. Awake must run first: it collects the child labels and sprites by name, finds the Grid and
 * VIP children, and hides VIP. One of the InitGiftN methods then takes a Data row and an integer
 * state, where 0 shows a buy or not-yet-eligible look, 1 shows a red claim button, and other
 * values show the claimed stamp. It splits the row's Reward string on '|', parses each entry, and
 * fills the grid through InitReward. It also stores mData and, except in InitGift2, myState, which
 * the bound OnGiftNClick handler later reads to choose between Pay and GetReward on
 * GiftPackManager.curGiftPack cast to the matching pack type.
 */
using DataProperty;
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListItem_ShopActivity : MonoBehaviour
{
    /// <summary>
    /// Labels under this item, keyed by element name as returned by UI.GetUIElement in Awake; keys
    /// such as "Btn" also exist in mSprites, so the same name reaches both the button sprite and
    /// its caption.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    /// <summary>
    /// Sprites under this item, keyed by name; every InitGift method indexes it with fixed keys, so
    /// a prefab lacking one of them makes that lookup throw.
    /// </summary>
    Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Parent transform for the reward icons built by InitReward; its child count doubles as the
    /// "already built" flag.
    /// </summary>
    Transform grid;
    /// <summary>
    /// State passed to the last Init call that records it; the click handlers read it to decide
    /// between paying and claiming.
    /// </summary>
    int myState;
    /// <summary>
    /// Row of the gift table that this item shows; the click handlers pass it, or its ID, to the
    /// gift pack.
    /// </summary>
    Data mData;
    /// <summary>
    /// VIP child object, hidden in Awake and turned on only by InitGift10.
    /// </summary>
    GameObject vipObj;

    /// <summary>
    /// Sets up a level-gated row, where a null data shows a "return immediately" entry whose look
    /// depends on state 1 versus any other value. Unlike the other Init methods it leaves myState
    /// unchanged.
    /// </summary>
    public void InitGift2(Data data,int state)
    { 
        mData=data;
        // Keeps the button's x but pins it to y -19 and z 0.
        mSprites["Btn"].transform.localPosition = new Vector3(mSprites["Btn"].transform.localPosition.x, -19, 0);

        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;     
        // Null-data case: the action button is deactivated, and only the "return" stamp, shown
        // when state is 1, and the background tell the states apart.
        if(data==null){
            mLabels["Title"].text=TEXT.LABEL("ReturnImmed");
            mSprites["Get"].spriteName="return";
            mSprites["Get"].enabled=(state==1);
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = state == 1 ? "bg1" : "red_bg";
            mSprites["kuang"].enabled = state != 1;

            
            mLabels["Text"].text=string.Empty;         
        }else{
            // The title fills the level placeholder from the row's Level field, for example Level
            // 30 gives the "RoleLevelCondi" text with 30.
            mLabels["Title"].text = string.Format(TEXT.LABEL("RoleLevelCondi"), data.GetInt("Level"));
            mSprites["Red"].enabled = false;
            // State 0: gray button with its collider off, so the row cannot be clicked until the
            // level is reached.
            if (state == 0)
            {
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_gray";
                mSprites["Btn"].collider.enabled = false;
                mLabels["Btn"].effectColor = COLOR.EffColor_Gray;
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");

                mSprites["Red"].enabled = false;
                mSprites["kuang"].enabled = false;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["btnkuang"].enabled = false;

                mLabels["Text"].text = string.Format(TEXT.LABEL("Gift2VIPGet"), data.GetInt("Level"));
            }
            else if (state == 1)
            {
                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_red";
                mSprites["Btn"].collider.enabled = true;
                mLabels["Btn"].effectColor = COLOR.EffColor_Red;
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
                mSprites["Red"].enabled = true;
                mSprites["kuang"].enabled = true;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["btnkuang"].enabled = true;

                mLabels["Text"].text = string.Format(TEXT.LABEL("Gift2VIPGet"), data.GetInt("Level"));
            }
            else
            {
                // Any other state counts as claimed: the Get stamp shows and the button object is
                // deactivated.
                mSprites["Get"].enabled = true;
                mSprites["Btn"].gameObject.SetActive(false);
                mSprites["Red"].enabled = false;
                mSprites["kuang"].enabled = false;
                mSprites["Bg"].spriteName = "bg1";
                mLabels["Text"].text = string.Empty;
            }
        }
        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        // With no row, the reward list comes from the Reward string of the current pack, cast to
        // GiftPack2; this cast throws if the current pack is of another type.
        string Reward = data!=null?data.GetString("Reward"): ((GiftPack2)GiftPackManager.curGiftPack).Reward;

        // Rewards are '|'-separated entries; each piece goes through PLAYER.ParseReward in order,
        // so icon order follows string order.
        string[] list = Reward.Split(new char[] { '|' });
        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }
        // No tip row is passed here, so no yellow tips are attached and the default 0.85 scale is
        // used.
        InitReward(rewards);

        // Assigns rather than adds the handler, so a later Init call with another gift type
        // replaces this binding.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift2Click;
    }

    /// <summary>
    /// Sets up a purchasable row: state 0 shows a yellow buy button, state 1 a red claim button,
    /// and other states the claimed stamp.
    /// </summary>
    public void InitGift3(Data data, int state)
    {
        mData = data;
        myState=state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        // The title takes three values from the row, Money, DiamondText and Diamond, in that
        // placeholder order.
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift3Title"), data.GetInt("Money"), data.GetInt("DiamondText"),data.GetInt("Diamond"));

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });
        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }
        // Passing mData lets InitReward attach per-reward tips from the row's Tip field.
        InitReward(rewards,false, mData);
        // Reactivated here because the claimed branch below deactivates it, and the same item can
        // be set up again with a new state.
        mSprites["Btn"].gameObject.SetActive(true);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_yellow";
            mLabels["Btn"].text = TEXT.LABEL("buy");
            mLabels["Btn"].effectColor = COLOR.EffColor_Orange;

            // Shows the row's Num field in the once-per-day text; state 1 shows the same text.
            mLabels["Text"].text =string.Format( TEXT.LABEL("OncePerDay"),mData.GetInt("Num"));
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = false;
            mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;
            mLabels["Text"].text =string.Format(TEXT.LABEL("OncePerDay"),mData.GetInt("Num"));
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = true;
            mSprites["btnkuang"].enabled = true;
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName ="bg1";
        }

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift3Click;
    }

    /// <summary>
    /// Builds one icon per reward under grid, then repositions the grid. It returns at once if grid
    /// already has children, so only the first call on an item builds icons and later calls keep
    /// the old ones. isEff selects a larger scale and a highlight effect on pet and card icons.
    /// rewardData, when given, supplies '|'-separated tips matched to rewards by position.
    /// </summary>
    void InitReward(List<PLAYER.RewardInfo> rewardList,bool isEff=false ,Data rewardData = null)
    {
        // Early exit: icons from an earlier call stay, even if rewardList now differs.
        if (grid.childCount > 0)
        {
            return;
        }

        List<string> tipList = new List<string>();

        if (rewardData != null)
        {
            // Tips pair with rewards by index: with "A|B" and three rewards, the first two icons
            // get tips A and B and the third gets none.
            string[] tipArr = rewardData.GetString("Tip").Split('|');

            if (tipArr.Length > 0)
            {
                for (int i = 0; i < tipArr.Length; i++)
                {
                    tipList.Add(tipArr[i]);
                }
            }
        }


        for (int i = 0; i < rewardList.Count; i++)
        {
            // Each icon is a fresh ListItem_ItemNew created under grid at the local origin; the
            // grid positions it afterwards.
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            int reward = 0;

            if(isEff)
            {
                item.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            }
            else
            {
                item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }

            // Marks the icon as a reward preview rather than a bag item.
            item.inPackage = false;

            // A "JOB" token in a reward ID is replaced by the current actor's JobItemId padded to
            // two digits, so job 3 gives "03" and job 12 gives "12". The change is written back
            // into the shared RewardInfo, so later readers see the substituted ID.
            if (rewardList[i].ID.Contains("JOB"))
            {
                string jobId = string.Empty;

                int activeJob = PLAYER.CurrentActor.jobData.GetInt("JobItemId");

                if (activeJob < 10)
                {
                    jobId = "0" + activeJob;
                }
                else
                {
                    jobId = activeJob.ToString();
                }

                rewardList[i].ID = rewardList[i].ID.Replace("JOB", jobId);
            }

            // int.Parse throws if the ID, after substitution, is not a plain integer.
            reward = int.Parse(rewardList[i].ID);


            // IDs below 1000 are treated as plain items and given their count directly.
            if (reward < 1000)
            {
                item.Init(reward, ZALVEROUtil.ToInt(rewardList[i].Num), true);//物品
            }
            else if (reward > 40000000 && reward < 50000000)//宠物
            {
                Data data = DataListManager.inst.GetData("Pet", reward);

                Share.PetInfo info = new Share.PetInfo(data);

                item.Init(info, 0);

                // For pet pieces the shown count is replaced by the reward's MinNum, overwriting
                // Num in the RewardInfo.
                if (info.isPiece)
                {
                    rewardList[i].Num = rewardList[i].MinNum.ToString();
                }

                // A count of "0" or an empty one becomes "1", so a pet reward always shows at
                // least one; for example Num "" shows 1.
                if (rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num))
                    rewardList[i].Num = "1";
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));

                if (isEff)
                {
                    // The first argument to setEff is true for pets and false for cards, with the
                    // same effect name in both.
                    item.setEff(true, "UI_Overstory");
                }
            }
            else //任务卡
            {
                // Card lookup by ID; the count is taken from Num without the minimum-of-one rule
                // used for pets.
                Data card = DataListManager.inst.GetData("Card", reward);

                Share.CardInfo info = new Share.CardInfo(card);

                item.Init(info, false, false, true);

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

            // The added UIDragScrollView lets a drag that starts on an icon move the enclosing
            // scroll view.
            UIDragScrollView dragScr = item.gameObject.AddComponent<UIDragScrollView>();
        }

        // One Reposition after all icons exist lays them out in the grid.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Sets up a row gated on an accumulated amount: payMoney is the amount already reached, and
    /// state 0 shows how much is still missing.
    /// </summary>
    public void InitGift4(Data data,int state, int payMoney)
    {
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        // The title shows the row's Money target.
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift4Title"), data.GetInt("Money"));

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });
        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        InitReward(rewards, false, mData);

        // The button is activated per branch here instead of once before the branches, and the
        // claimed branch turns it off.
        if (state == 0)
        {
            mSprites["Btn"].gameObject.SetActive(true);

            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_yellow";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
            // Shortfall is the row's Money minus payMoney; with Money 100 and payMoney 30 the text
            // shows 70.
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfMoney"), data.GetInt("Money") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = false;
            mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].gameObject.SetActive(true);
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;
            // State 1 replaces the shortfall text with a condition-met label.
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = true;
            mSprites["btnkuang"].enabled = true;
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg1";
        }

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift4Click;
    }

    /// <summary>
    /// Sets up a row whose title amount comes from the VipRecharge table rather than the row
    /// itself, and whose text shows how many times out of the row's Num the purchase was made.
    /// </summary>
    public void InitGift5(Data data,int state,int numTimes)
    {
        myState = state;
        mData = data;
        // The row's Type is the key used to find the matching recharge entry.
        int category = data.GetInt("Type");
     
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;

        DataList viplist = DataListManager.inst.GetDataList("VipRecharge");
        int money = 0;

        // Linear scan that stops at the first VipRecharge entry with the same Type; if none
        // matches, money stays 0 and the title shows 0.
        for (int i = 0; i < viplist.Count; i++)
        {
            Data vipData = viplist.GetByIndex(i);

            if (vipData.GetInt("Type") == category)
            {
                money = vipData.GetInt("Money");
                break;
            }
        }

        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift5Title"), money);


        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });
        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        InitReward(rewards, false, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_yellow";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
            // numTimes fills the first placeholder and the row's Num the second, in both state 0
            // and state 1.
            mLabels["Text"].text = string.Format(TEXT.LABEL("Gift5Times"),numTimes,data.GetInt("Num")); 
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = false;
            mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;
            mLabels["Text"].text = string.Format(TEXT.LABEL("Gift5Times"),numTimes,data.GetInt("Num")); 
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = true;
            mSprites["btnkuang"].enabled = true;
        }
        else
        {
            // This method never activates Btn, so after a claimed-state call the button stays
            // hidden until another Init call turns it back on.
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg1";
        }

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift5Click;
    }

    /// <summary>
    /// Same pattern as InitGift4 with a title that also shows the row's RMB field; state 0 shows
    /// Money minus payMoney as the shortfall.
    /// </summary>
    public void InitGift6(Data data, int state, int payMoney)
    {
        mData = data;
        myState = state;
        mLabels["Desc"].text = string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift6Title"), data.GetInt("Money"),data.GetInt("RMB"));

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });


        // Activated before the state branches so states 0 and 1 show the button; the claimed
        // branch turns it off again.
        mSprites["Btn"].gameObject.SetActive(true);


        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        InitReward(rewards, false, mData);

        if (state == 0)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_yellow";
            mLabels["Btn"].text = TEXT.LABEL("PayMoney");
            mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
            // With Money 500 and payMoney 120, the shortfall text shows 380.
            mLabels["Text"].text = string.Format(TEXT.LABEL("ShortOfMoney"), data.GetInt("Money") - payMoney);
            mSprites["Red"].enabled = false;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = false;
            mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = true;
            mSprites["btnkuang"].enabled = true;
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg1";
        }

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift6Click;
    }

    /// <summary>
    /// Sets up a member-card row. Row IDs 1 and 2 are the 7-day and 30-day cards, which use the
    /// week or month remaining-count currency, and any other ID is the permanent card. For the
    /// timed cards a state other than 0 or 1 may still show the button, so the holder can buy again
    /// when few days remain.
    /// </summary>
    public void InitGift7(Data data, int state)
    {
        mData = data;
        myState = state;
        // Moves the title to a fixed spot, and Tag and CardIconBg become visible, unlike the other
        // Init methods, which hide them.
        mLabels["Title"].transform.localPosition = new Vector3(-270, 54, 0);
        mSprites["Tag"].alpha = 1;
        mSprites["CardIconBg"].alpha = 1;
        if (data.ID == 1 || data.ID == 2)
        {
            mSprites["Tag"].spriteName = "E_blue";
            mLabels["Tag"].text = TEXT.LABEL("GreateValue");
            // cnt is the card length shown in texts, 7 for ID 1 and 30 for ID 2, and DiamondPerDay
            // comes from VIPManager for the same card.
            int cnt = data.ID == 1 ? 7 : 30;
            int DiamondPerDay = data.ID == 1 ? VIPManager.Inst.WeekCardDiamondPerDay : VIPManager.Inst.MonthCardDiamondPerDay;
            mSprites["CardIcon"].spriteName = data.ID == 1 ? "card1" : "card2";
            mSprites["Btn"].gameObject.SetActive(true);

            if (state == 1)
            {
                string desc = string.Empty;
                if (data.ID == 1)
                {
                    // The description shows how many claims remain, read from the player's
                    // currency table under the week or month counter.
                    desc= string.Format(TEXT.LABEL("WeeklyCardDes"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq]);
                }
                else
                {
                    desc = string.Format(TEXT.LABEL("MonthCardDes"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq]);
                }
                mLabels["Desc"].text = desc;
                mLabels["Title"].text = string.Format(TEXT.LABEL("MemberCardDesc"), cnt, DiamondPerDay);
                mSprites["Get"].enabled = false;
                // The remaining-count text pairs that counter with the card length, for example 5
                // and 7 for the weekly card.
                mLabels["Text"].text = data.ID == 1 ? string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq], 7) : string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq], 30);
                mSprites["Btn"].spriteName = "btn_new_red";
                mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
                mLabels["Btn"].effectColor = COLOR.EffColor_Red;

                mSprites["Red"].enabled = true;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["kuang"].enabled = true;
                mSprites["btnkuang"].enabled = true;
            }
            else if (state == 0)
            {
                // State 0 shows the price title built from Money and Diamond and moves the per-day
                // text into Desc.
                mLabels["Title"].text = data.ID == 1 ? string.Format(TEXT.LABEL("WeekCardTitle"), data.GetInt("Money"), data.GetInt("Diamond")) : string.Format(TEXT.LABEL("MonthCardTitle"), data.GetInt("Money"), data.GetInt("Diamond"));

                mLabels["Desc"].text = string.Format(TEXT.LABEL("MemberCardDesc"), cnt, DiamondPerDay);

                mSprites["Get"].enabled = false;
                mLabels["Text"].text = data.ID == 1 ? string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq], 7) : string.Format(TEXT.LABEL("RestCnt"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq], 30);
                mSprites["Btn"].spriteName = "btn_new_yellow";
                mLabels["Btn"].text = TEXT.LABEL("PayMoney");
                mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["kuang"].enabled = false;
                mSprites["btnkuang"].enabled = false;
            }
            else
            {
                // Owned-card state: the button appears again only when the remaining count is at
                // or below the notify threshold; for example 2 remaining with a threshold of 3
                // shows a "Pay" button instead of the Get stamp.
                string desc = string.Empty;
                bool isToShow = false;

                mSprites["Red"].enabled = false; 
                if (data.ID == 1)
                {
                    if (PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq] <= VIPManager.Inst.WeekCardNotifyDays)
                    {
                        isToShow = true;
                    }
                    desc = string.Format(TEXT.LABEL("WeeklyCardDes"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq]);
                }
                else
                {
                    if (PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq] <= VIPManager.Inst.MonthCardNotifyDays)
                    {
                        isToShow = true;
                    }
                    desc = string.Format(TEXT.LABEL("MonthCardDes"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq]);
                }

                mLabels["Desc"].text = desc;
                mLabels["Title"].text = string.Format(TEXT.LABEL("MemberCardDesc"), cnt, DiamondPerDay);

                mLabels["Text"].text = string.Empty;

                if (isToShow)
                {
                    // Only the caption changes here; the button's sprite and effect color stay as
                    // they were set on this item before.
                    mLabels["Btn"].text = TEXT.LABEL("Pay");
                    mSprites["Btn"].gameObject.SetActive(true);
                    mSprites["Get"].enabled = false;
                }
                else
                {
                    mSprites["Btn"].gameObject.SetActive(false);

                    mSprites["Get"].enabled = true;
                }

                mSprites["Bg"].spriteName = "bg1";
            }
        }
        else
        {
            // Permanent card: the title shows VIPManager's per-day amount, and state 0 replaces it
            // with the price title.
            mLabels["Title"].text = string.Format(TEXT.LABEL("PermanentCardDesc"), VIPManager.Inst.PermanentCardDiamondPerDay);
            mLabels["Text"].text = string.Empty;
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
                mLabels["Btn"].effectColor = COLOR.EffColor_Red;

                mSprites["Red"].enabled = true;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["kuang"].enabled = true;
                mSprites["btnkuang"].enabled = true;
            }
            else if (state == 0)
            {
                mLabels["Title"].text = string.Format(TEXT.LABEL("PermanentCardTitle"), data.GetInt("Money"), data.GetInt("Diamond"));
                mLabels["Desc"].text = string.Format(TEXT.LABEL("PermanentCardDesc"), VIPManager.Inst.PermanentCardDiamondPerDay);

                mSprites["Get"].enabled = false;
                mSprites["Btn"].spriteName = "btn_new_yellow";
                mLabels["Btn"].text = TEXT.LABEL("PayMoney");
                mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
                mSprites["Red"].enabled = false;
                mSprites["Bg"].spriteName = "red_bg";
                mSprites["kuang"].enabled = false;
                mSprites["btnkuang"].enabled = false;
            }
            else
            {
                mSprites["Get"].enabled = true;
                mSprites["Btn"].gameObject.SetActive(false);
                mSprites["Bg"].spriteName = "bg1";
            }
        }

        // In OnGift7Click, state 0 and state 2 both pay by row ID, and other states claim by row
        // ID.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift7Click;
    }

    /// <summary>
    /// Sets up a diamond-target row: the title shows the row's Diamond field, and state 0 shows the
    /// row's Diamond minus payMoney as the remaining diamonds.
    /// </summary>
    public void InitGift8(Data data ,int state,int payMoney)
    { 
        mData=data;
        myState=state;
        mLabels["Desc"].text=string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        mLabels["Title"].text = string.Format(TEXT.LABEL("Gift8Title"), data.GetInt("Diamond"));

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });

        mSprites["Btn"].gameObject.SetActive(true);

        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        InitReward(rewards,false, mData);

        if (state == 0)
        { 
          mSprites["Get"].enabled=false; 
          mSprites["Btn"].spriteName="btn_new_yellow";  
          mLabels["Btn"].text=TEXT.LABEL("PayMoney");  
          mLabels["Btn"].effectColor = COLOR.EffColor_Orange;    
          // With Diamond 300 and payMoney 250, the text shows 50.
          mLabels["Text"].text=string.Format( TEXT.LABEL("ShortOfDiamond"),data.GetInt("Diamond")-payMoney);
          mSprites["Red"].enabled = false;
          mSprites["Bg"].spriteName = "red_bg";
          mSprites["kuang"].enabled = false;
          mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            mSprites["Btn"].spriteName = "btn_new_red";  
            mLabels["Btn"].text = TEXT.LABEL("AbtainReward");
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;  
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = true;
            mSprites["btnkuang"].enabled = true;
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg1";
        }

        // In OnGift8Click the shop panel opens after either Pay or GetReward.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift8Click;
    }

    /// <summary>
    /// Sets up a diamond-target row in two layouts: isPop selects a popup variant with its own
    /// title, larger icons with effects, and a disabled gray button in state 0.
    /// </summary>
    public void InitGift9(Data data, int state, int payMoney,bool isPop=false)
    { 
        mData=data;
        myState=state;
        mLabels["Desc"].text=string.Empty;
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        // In the popup, state 1 shows a done title and any other state shows the diamonds still
        // missing, Diamond minus payMoney.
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

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });

        mSprites["Btn"].gameObject.SetActive(true);

        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        // isPop is passed as isEff, so popup icons are scaled 0.95 and get the highlight effect.
        InitReward(rewards,isPop, mData);

        if (state == 0)
        { 
          mSprites["Get"].enabled=false;

          // In the popup the state-0 button has its BoxCollider disabled and no caption; the
          // non-popup layout turns the collider back on and shows a shopping button.
          if (isPop)
          {
              mSprites["Btn"].spriteName="btn_new_gray1"; 
              mLabels["Btn"].text = string.Empty;
              mSprites["Btn"].GetComponent<BoxCollider>().enabled = false;
          }
          else
          {
              mSprites["Btn"].spriteName = "btn_new_yellow";
              mLabels["Btn"].text = TEXT.LABEL("Shopping");
              mLabels["Btn"].effectColor = COLOR.EffColor_Orange;
              mSprites["Btn"].GetComponent<BoxCollider>().enabled = true;
          }

            
          mLabels["Text"].text=string.Format( TEXT.LABEL("ShortOfDiamond"),data.GetInt("Diamond")-payMoney);
          mSprites["Red"].enabled = false;
          mSprites["Bg"].spriteName = "bg2";
          mSprites["kuang"].enabled = false;
          mSprites["btnkuang"].enabled = false;
        }
        else if (state == 1)
        {
            mSprites["Get"].enabled = false;
            // State 1 shows a captionless green button and makes sure its collider is on, since an
            // earlier popup state-0 call may have disabled it.
            mSprites["Btn"].spriteName = "btn_new_green";
            mSprites["Btn"].GetComponent<BoxCollider>().enabled = true;
            mLabels["Btn"].text = string.Empty;
            mLabels["Text"].text = TEXT.LABEL("MeetCondition");
            mSprites["Red"].enabled = true;
            mSprites["Bg"].spriteName = "bg2";
            mSprites["kuang"].enabled = false;
            mSprites["btnkuang"].enabled = false;
        }
        else
        {
            mSprites["Get"].enabled = true;
            mLabels["Text"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(false);
            mSprites["Bg"].spriteName = "bg1";
        }

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGift9Click;
    }

    /// <summary>
    /// Sets up a row bought through a separate BuyBtn: the normal Btn and the Get stamp are hidden,
    /// and the VIP object is shown. The title shows the row's Level, numTimes and the row's Num.
    /// </summary>
    public void InitGift10(Data data, int state, int numTimes, int shotMoney)
    {
        myState = state;
        mData = data;
        mSprites["Get"].enabled = false;
        mSprites["Btn"].gameObject.SetActive(false);
        vipObj.gameObject.SetActive(true);
        mSprites["Tag"].alpha = 0;
        mSprites["CardIconBg"].alpha = 0;
        mLabels["Text"].text = string.Empty;
        mLabels["Title"].text = string.Format(TEXT.LABEL("GiftPack10Title"), data.GetInt("Level"), numTimes,data.GetInt("Num")); 

        List<PLAYER.RewardInfo> rewards = new List<PLAYER.RewardInfo>();
        string Reward = data.GetString("Reward");

        string[] list = Reward.Split(new char[] { '|' });
        foreach (var item in list)
        {
            PLAYER.RewardInfo reward = PLAYER.ParseReward(item);

            rewards.Add(reward);
        }

        InitReward(rewards,false,data);

        // BuyBtn is reactivated before the branches because the last branch hides it.
        mLabels["ShortDiamond"].text = string.Empty;
        mSprites["BuyBtn"].gameObject.SetActive(true);
        
        if (state == 0)
        {
            // Diamond1 and Diamond2 show the row's Diamond and Price fields in states 0 and 1; the
            // last branch hides Diamond2 and shows the AlreadyBuy sprite.
            mLabels["Diamond1"].text = data.GetInt("Diamond").ToString();
            mSprites["Diamond2"].gameObject.SetActive(true);
            mLabels["Diamond2"].text = data.GetInt("Price").ToString();
            mSprites["Red1"].enabled = true;
            mSprites["Bg"].spriteName = "red_bg";
            mSprites["kuang"].enabled = false;
            mSprites["AlreadyBuy"].enabled = false;
         }
        else if (state == 1)
        {
            // Only state 1 explicitly sets BuyBtn's red sprite and turns its collider on.
            mSprites["BuyBtn"].spriteName = "redBtn";
            mSprites["BuyBtn"].collider.enabled = true;
            mLabels["BuyBtn"].effectColor = COLOR.EffColor_Red;
            mLabels["Diamond1"].effectColor = COLOR.EffColor_Red;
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
            mSprites["Bg"].spriteName = "bg1";
        }

        // The buy button's click always pays, whatever the state.
        UIEventListener.Get(mSprites["BuyBtn"].gameObject).onClick = OnGift10Click;
    }

    /// <summary>
    /// Destroys every child of grid at once; it always removes index 0 because DestroyImmediate
    /// detaches the child, so childCount shrinks each pass. After this, InitReward builds icons
    /// again.
    /// </summary>
    void ClearGrid()
    {
        while (grid.childCount > 0)
        {
            Transform d = grid.GetChild(0);
            GameObject.DestroyImmediate(d.gameObject);
        }
    }

    /// <summary>
    /// Runs before any Init call and fills the name maps and references that all the other methods
    /// depend on.
    /// </summary>
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        vipObj = transform.Find("VIP").gameObject;
        // The VIP object starts hidden, and only InitGift10 shows it.
        vipObj.SetActive(false);
    }

    #region 事件

    /// <summary>
    /// Claims by row ID and the row's Level; this reads mData, and in the null-row layout the
    /// button is deactivated.
    /// </summary>
    void OnGift2Click(GameObject go)
    {
        GiftPack2 info = (GiftPack2)GiftPackManager.curGiftPack;
        info.GetReward(mData.ID, mData.GetInt("Level"));
    }

    void OnGift3Click(GameObject go)
    {
        // The cast to GiftPack3 throws if the current pack is another type; state 0 pays for the
        // row, and any other state claims it.
        GiftPack3 info = (GiftPack3)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            info.Pay(mData);
        }
        else
        {
            info.GetReward(mData);
        }
    }

    void OnGift4Click(GameObject go)
    {
        GiftPack4 info = (GiftPack4)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            // Not enough accumulated yet: opens the VIP panel in its Normal state and records
            // which row was chosen in the pack's curIndex.
            Panel_VIP panel = UI.GetPanel<Panel_VIP>();
            panel.Init(Panel_VIP.State.Normal);
            panel.SetVisible(true);
            // curIndex = ID - 1 - (time - 1) * 11, so rows in later rounds map back to 0-based
            // positions; for example ID 14 with time 2 gives 14 - 1 - 11 = 2.
            info.curIndex = mData.ID - 1 - (mData.GetInt("time") - 1) * 11;
        }
        else
        {
            info.GetReward(mData);
        }
    }

    void OnGift5Click(GameObject go)
    {
        // State 0 pays for the row and other states claim it, the same split as GiftPack3 and
        // GiftPack6.
        GiftPack5 info = (GiftPack5)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            info.Pay(mData);
        }
        else
        {
            info.GetReward(mData);
        }
    }

    void OnGift10Click(GameObject go)
    {
        // No state check: every click on BuyBtn goes to Pay with the row.
        GiftPack10 info = (GiftPack10)GiftPackManager.curGiftPack;
        info.Pay(mData);
    }
    
    void OnGift6Click(GameObject go)
    {
        GiftPack6 info = (GiftPack6)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            info.Pay(mData);
        }
        else
        {
            info.GetReward(mData);
        }
    }

    void OnGift7Click(GameObject go)
    {
        // Both the unbought state 0 and the owned state 2, whose button is shown near expiry, call
        // Pay with the row ID; state 1 claims that day's reward.
        GiftPack7 info = (GiftPack7)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            info.Pay(mData.ID);

        }
        else if (myState == 2)
        {
            info.Pay(mData.ID);
        }
        else
        {
            info.GetReward(mData.ID);
        }
    }

    void OnGift8Click(GameObject go)
    {
        // Pays or claims, then always opens the shop panel with Init(1), whichever branch ran.
        GiftPack8 info = (GiftPack8)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            info.Pay(mData);
        }
        else
        {
            info.GetReward(mData);
        }
        Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
        panel.Init(1);
        panel.SetVisible(true);
    }

    void OnGift9Click(GameObject go)
    {
        // State 0 hides the welfare panel and opens the shop with Init(1) instead of calling the
        // pack; other states claim the row.
        GiftPack9 info = (GiftPack9)GiftPackManager.curGiftPack;
        if (myState == 0)
        {
            UI.GetPanel<Panel_WelfareActivity>().SetVisible(false);

            Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
            panel.Init(1);
            panel.SetVisible(true);
        }
        else
        {
            info.GetReward(mData);
        }
    }
    #endregion
}
