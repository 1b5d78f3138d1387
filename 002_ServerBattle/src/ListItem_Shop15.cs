/*
 * Draws one promotional shop slot with an original price and a current price. `Awake` collects
 * child widgets into string-keyed dictionaries, which `Init` needs. `Init` fills the name,
 * colours, prices (tiered when the goods has a purchase limit), bought state and time-left flag,
 * then calls `CheckRed` to set the event badge. Null draws an empty slot. A click routes by
 * `ConditionID` to a gift pack panel or the shop detail view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataProperty;
using Share;

public class ListItem_Shop15 : MonoBehaviour{
	private IGoods myGoods;
	private Dictionary<string,UILabel> mLabels;
	private Dictionary<string,UISprite> mSprites;

	Color stateColor1 = new Color (0.21f,0.21f,0.21f,1f);
	Color textColor1 = new Color (0.4f,0.38f,0.36f,1f);


	/// <summary>
	/// `ratioStr` holds "count:ratio" pairs separated by "|". The first pair whose count exceeds
	/// the number already bought gives basePrice times ratio, truncated. For "2:1|5:1.5", max 10,
	/// rest 7 and base 100, bought is 3, so the second pair gives 150. If bought reaches 5 or more,
	/// no pair matches and the cost is 0. An empty string returns basePrice.
	/// </summary>
	int GetNeedCost(int restBuyCnt,int maxBuyCnt,string ratioStr,int basePrice)
	{ 
		int cost = 0;
		if (string.IsNullOrEmpty (ratioStr)) {
			cost = basePrice;
		} else {
			string[] strSplit = ratioStr.Split ('|');
			int hasBuyCnt = maxBuyCnt - restBuyCnt;
			for (int i=0; i<strSplit.Length; i++) {
				string item = strSplit [i];
				string[] itemSplit = item.Split (':');
				int restCnt = int.Parse (itemSplit [0]);
				// The invariant culture makes "1.5" parse the same in every locale. A malformed
				// pair makes `Parse` throw.
				float ratio = float.Parse (itemSplit [1], System.Globalization.CultureInfo.InvariantCulture);
				if (hasBuyCnt < restCnt) {
					cost = (int)(basePrice * ratio);
					break;
				}
			}
		}
		return cost;
	}

	/// <summary>
	/// Only ever turns the badge on, for `ConditionID` 1 or 2 while the synced server time is
	/// before `EndTime`. `Init` clears the badge first.
	/// </summary>
	void CheckRed(){
		if(myGoods!=null&&(myGoods.ConditionID==1||myGoods.ConditionID==2))
		{
			DateTime serverTime =Singleton<RefreshTimer>.inst.GetSyncTime ();
			if(serverTime<myGoods.EndTime)
			{
				mSprites["Event"].enabled = true;
			}
		}
	}

	public void Init(IGoods myGoods=null){
		this.myGoods = myGoods;
        // Clearing here first means a reused slot loses a stale badge, since `CheckRed` never
        // turns it off.
        mSprites["Event"].enabled = false;
        if (myGoods != null)
        {
            mLabels["Name"].alpha = 1;
            mLabels["Name"].text = myGoods.Name + (myGoods.Num <= 1 ? string.Empty : "[5FDF34]x" + myGoods.Num.ToString() + "[-]");
            // Red remains the name colour for any goods whose exact type is neither `CardInfo` nor
            // `PetInfoNew`. The comparison is by exact type, so subclasses also keep red.
            Color qualityColor = Color.red;
            if (myGoods.GetType() == typeof(CardInfo))
            {
                qualityColor = COLOR_CARD.GetQualityColor(((CardInfo)myGoods).Quality, ((CardInfo)myGoods).IsJewel, true);
                mLabels["Name"].text = ((CardInfo)myGoods).CNName + (myGoods.Num <= 1 ? string.Empty : "[5FDF34]x" + myGoods.Num.ToString() + "[-]");
            }
            else if (myGoods.GetType() == typeof(PetInfoNew))
            {
                PetInfoNew pet = (PetInfoNew)myGoods;
                qualityColor = pet.QualityColor;
                // Pet names get a fixed suffix before the quantity.
                mLabels["Name"].text = pet.Name_CN + "降临包" + (myGoods.Num <= 1 ? string.Empty : "[5FDF34]x" + myGoods.Num.ToString() + "[-]");
                mSprites["Icon"].SetDimensions(110, 110);
                mSprites["IconBorder"].SetDimensions(105, 105);
                mSprites["Edge"].enabled = false;
            }
            mLabels["Name"].color = qualityColor;

            mLabels["Price1"].text = myGoods.Price1.ToString();
            // A `Limit` of zero or less shows `Price2` unchanged. Otherwise `LimitCnt` is passed
            // as the remaining count, so the tier follows how many have been bought.
            if (myGoods.Limit <= 0)
            {
                mLabels["Price2"].text = myGoods.Price2.ToString();
            }
            else
            {
                mLabels["Price2"].text = GetNeedCost(myGoods.LimitCnt, myGoods.Limit, myGoods.Ratio, myGoods.Price2).ToString();

            }
            mLabels["Price1"].color = COLOR.LightRedColor1;
            mLabels["Price2"].color = COLOR.LightGreenColor1;
            UI.UpdateItemIconSprite(mSprites["Coin1"], "CoinAtlas", myGoods.CurrentCurrenciesType.ToString());
            UI.UpdateItemIconSprite(mSprites["Icon"], myGoods.AtlasName, myGoods.IconName);
            mSprites["IconBorder"].spriteName = myGoods.BorderName;


            //			//设置是否已经购买
            if (myGoods.IsBuy && Panel_ShopSystem.curShop.RefreshType == 2)
            {
                mSprites["State"].alpha = 1f;
                mSprites["Mask"].spriteName = "item_bg";
                mSprites["Mask"].color = stateColor1;
                mSprites["Mask"].alpha = 0.75f;
                mSprites["State"].spriteName = "isBuy";
                UIEventListener.Get(mSprites["Bg"].gameObject).onClick = null;
            }
            else
            {
                mSprites["Mask"].alpha = mSprites["State"].alpha = 0;
                UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnBtnClick;
            }

            // A day or more shows the day count. Less than a day with hours left shows the hours.
            // For example, 0 days and 5 hours uses "PromotionRestTime2" with 5. Under an hour, or
            // a negative span, hides the flag.
            TimeSpan restTime = myGoods.RestTime;
            if (restTime.Days > 0)
            {
                mSprites["Flag"].alpha = 1;
                mLabels["Flag"].text = string.Format(TEXT.LABEL("PromotionRestTime1"), myGoods.RestTime.Days);
            }
            else if (restTime.Days < 1 && restTime.Hours > 0)
            {
                mSprites["Flag"].alpha = 1;
                mLabels["Flag"].text = string.Format(TEXT.LABEL("PromotionRestTime2"), myGoods.RestTime.Hours);
            }
            else
            {
                mSprites["Flag"].alpha = 0;
            }
        }
        else
        {
            // The empty slot uses "item_bg1" as its mask sprite and hides both price widgets.
            mLabels["Name"].alpha = 0;
            mSprites["Price1"].alpha = 0;
            mSprites["Price2"].alpha = 0;
            mSprites["State"].alpha = 1f;
            mSprites["Mask"].spriteName = "item_bg1";
            mSprites["Mask"].color = Color.white;
            mSprites["Mask"].alpha = 0.75f;
            mSprites["State"].spriteName = "empty";
            UISpriteData data = mSprites["State"].atlas.GetSprite("empty");
            UIEventListener.Get(mSprites["Bg"].gameObject).onClick = null;
            if (data != null)
            {
                mSprites["State"].SetDimensions(data.width, data.height);
            }
        }
        // CheckRed runs for null goods too; for the empty slot it leaves the badge off.
        CheckRed();
	}

	/// <summary>
	/// Re-runs `Init` and replaces the green current-price colour with beige when `fullmoney` is
	/// set, or pale red otherwise.
	/// </summary>
	public void Onvalidate(){
		if (myGoods != null) {
			Init (myGoods);
			mLabels ["Price2"].color =myGoods.fullmoney?COLOR.BeigeColor:COLOR.PaleRedColor;
		}
	}

	/// <summary>
	/// The click is wired only for non-null goods. `ConditionID` 2 opens the pet gift panel, and 1,
	/// 4 and 5 open the gift pack panel. Any other ID opens the detail view.
	/// </summary>
	void OnBtnClick( GameObject go ){
		if (myGoods.ConditionID == 2) {
			
			UI.GetPanel<Panel_GiftPackPet>().Init(myGoods);
			UI.GetPanel<Panel_GiftPackPet>().SetVisible (true);
		}
		else if(myGoods.ConditionID == 1){
			UI.GetPanel<Panel_GiftPack>().Init(myGoods);
			UI.GetPanel<Panel_GiftPack>().SetVisible (true);
		}
            else if (myGoods.ConditionID == 4 || myGoods.ConditionID == 5)
            {
                Data data = DataListManager.inst.GetData("Shop_TriggerGift", myGoods.TypeId);
                if (data.GetString("IsPop") == "TRUE") {
                    UI.GetPanel<Panel_GiftPack>().Init(myGoods);
                    UI.GetPanel<Panel_GiftPack>().SetVisible (true);
                }else{
                    UI.GetPanel<Panel_GiftPack>().Init(myGoods);
                    UI.GetPanel<Panel_GiftPack>().SetVisible (true);
                }

            }
		else {	
			Panel_ShopSystem shop= UI.GetPanel<Panel_ShopSystem>();
			shop.ShowGoodsDetail (myGoods);
		}

	}

	void Awake(){
		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
	}
}
