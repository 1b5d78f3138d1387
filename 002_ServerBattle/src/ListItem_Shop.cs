/*
 * Draws one shop slot from an `IGoods`, or an empty slot when given null. `Awake` collects the
 * child labels and sprites into string-keyed dictionaries that `Init` depends on. For real goods,
 * `Init` sets the name, quality colour, price, coin and icon, and either a bought overlay or a
 * click that opens the goods detail view.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

public class ListItem_Shop : MonoBehaviour {
	private IGoods myGoods;
	private Dictionary<string,UILabel> mLabels;
	private Dictionary<string,UISprite> mSprites;

	Color stateColor1 = new Color (0.21f,0.21f,0.21f,1f);
	Color textColor1 = new Color (0.4f,0.38f,0.36f,1f);

	public void Init(IGoods myGoods=null){
		this.myGoods = myGoods;
		if (myGoods != null) {
			Color qualityColor=Color.white;
			//设置背景
			mSprites ["IconBorder"].alpha = 1;
			mSprites["Edge"].alpha=1;
			// IDs above 40000000 are cast to `PetInfoNew` and all others to `CardInfo`. Either
			// cast throws if the runtime type differs.
			if (myGoods.ID > 40000000) {
				PetInfoNew pet=(PetInfoNew)myGoods;
				qualityColor=pet.QualityColor;
				// The quantity suffix appears only when `Num` is above 1. For example, `Num` 3
				// appends "[5FDF34]x3[-]", which is the count wrapped in colour markup.
				mLabels ["Name"].text = pet.Name_CN + (myGoods.Num<=1?string.Empty:"[5FDF34]x" + myGoods.Num.ToString () + "[-]");
				mSprites["Icon"].SetDimensions(120,120);
				mSprites["IconBorder"].SetDimensions(94,94);
				mSprites["Edge"].enabled=false;
			} else {
				qualityColor = COLOR_CARD.GetQualityColor(((CardInfo)myGoods).Quality,((CardInfo)myGoods).IsJewel,true);
				mLabels ["Name"].text = myGoods.Name+(myGoods.Num<=1?string.Empty:"[5FDF34]x" + myGoods.Num.ToString () + "[-]");
			}
			mLabels["Name"].color=qualityColor;

			//设置价格
			mLabels ["Price"].text = myGoods.Price.ToString ();
			mLabels ["Price"].color = new Color (1,1,1);

			UI.UpdateItemIconSprite(mSprites["Coin"],"CoinAtlas",myGoods.CurrentCurrenciesType.ToString());

			//设置物品图标
			UI.UpdateItemIconSprite(mSprites["Icon"],myGoods.AtlasName,myGoods.IconName);
			mSprites["IconBorder"].spriteName = myGoods.BorderName;


//			//设置是否已经购买
			if (myGoods.IsBuy&&Panel_ShopSystem.curShop.RefreshType==2) {
				mLabels["Price"].color = new Color (1,1,1);
				mSprites ["State"].alpha = 1f;
				mSprites ["Mask"].spriteName = "item_bg";
				mSprites ["Mask"].color = stateColor1;
				mSprites ["Mask"].alpha = 0.75f;
				mSprites ["State"].spriteName = "isBuy";
				UIEventListener.Get (mSprites ["Bg"].gameObject).onClick = null;
			} else {	
				mSprites ["Mask"].alpha = mSprites ["State"].alpha = 0;
				UIEventListener.Get (mSprites ["Bg"].gameObject).onClick = OnBtnClick;
			}
		} else {
			// The empty slot hides its widgets and shows the "empty" state sprite, resized to that
			// sprite's atlas size when the atlas has it.
			mLabels ["Name"].alpha = 0;
			mSprites ["Price"].alpha = 0;
			mSprites ["IconBorder"].alpha = 0;
			mSprites["Edge"].alpha=0;

			mSprites ["State"].alpha = 1f;

			mSprites ["Mask"].spriteName = "item_bg2";
			mSprites ["Mask"].color = Color.white;
			mSprites ["Mask"].alpha = 0.75f;
			mSprites ["State"].spriteName = "empty";

			UISpriteData data = mSprites ["State"].atlas.GetSprite ("empty");
			UIEventListener.Get (mSprites ["Bg"].gameObject).onClick = null;
			if (data != null) {
				mSprites ["State"].SetDimensions (data.width, data.height);
			}
		}
	}
	/// <summary>
	/// Re-runs `Init` with the stored goods and resets the price to white. It does nothing for an
	/// empty slot.
	/// </summary>
	public void Onvalidate(){
		if (myGoods != null) {
			Init (myGoods);
			mLabels ["Price"].color = new Color (1,1,1);
		}
	}

	void OnBtnClick( GameObject go ){
		Panel_ShopSystem shop= UI.GetPanel<Panel_ShopSystem>();
		shop.ShowGoodsDetail (myGoods);
	}

	void Awake(){
		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
	}
}
