/*
 * Shows one goods item in a popup and hands it on to the owning shop panel. Init must run once
 * before Open; it stores the parent and collects the widgets. Open fills the fields, Buy hides the
 * popup and asks the parent for the purchase detail, and Mask asks the parent to close.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Preview of a shop goods before buying it: its icon, name, description and price; Buy goes on
/// to the purchase detail, the mask closes the preview.
/// </summary>
public class Panel_ShopPreview : MonoBehaviour
{
    private Panel_ShopChildren parentPanel;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private IGoods myGoods;

    public void Init(Panel_ShopChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        // The object is switched on only while its widgets are collected. It then stays hidden
        // until Open.
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        gameObject.SetActive(false);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyBtnClick;
    }

    public void Open(IGoods goods)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        myGoods = goods;
        gameObject.SetActive(true);
        mLabels["Name"].text = goods.Name;
        UI.UpdateItemIconSprite(mSprites["Icon"], goods.AtlasName, goods.IconName);
        mLabels["Detail"].text = goods.Describe;
        // The currency icon is the sprite in CoinAtlas named after the currency type's enum name.
        UI.UpdateItemIconSprite(mSprites["Coin"], "CoinAtlas", goods.CurrentCurrenciesType.ToString());
        mLabels["Cost"].text = goods.Price.ToString();
        mLabels["Cost"].color = goods.fullmoney == false ? COLOR.PaleRedColor : COLOR.BeigeConstColor;
    }

    private void OnBuyBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
        // Hands over the goods stored by the latest Open.
        parentPanel.OpenDetail(myGoods);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        parentPanel.Close();
    }
}
