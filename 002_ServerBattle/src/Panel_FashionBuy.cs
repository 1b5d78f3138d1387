/*
 * On opening, asks Exchanger for the fashion coin exchange and shows its arguments 1 and 2 as the
 * price and the coins gained. Buy runs the exchange callback, and its reply calls OnOpen again so
 * the labels show the next offer. If Exchanger returns null, the labels keep their old text and
 * Buy does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Buys fashion coins for diamonds (Exchanger): the price and the coins gained, one purchase a
/// click.
/// </summary>
public class Panel_FashionBuy : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Ask<PKS_ZC_EXCHANGERESULTLIST> mAsk;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FashionBuy>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen()
    {
        mAsk = Exchanger.Exchange(CurrenciesType.FashionCoin);
        if (mAsk == null)
            return;
        mLabels["Price"].text = mAsk.args[1].ToString();
        mLabels["Gain"].text = mAsk.args[2].ToString();
    }

    private void OnBuyClick(GameObject go)
    {
        if (mAsk == null)
            return;
        // When CanBeTrue is false, the exchange is not attempted and the pay box is offered.
        if (mAsk.CanBeTrue)
            mAsk.callback(true, msg => OnOpen());
        else
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
    }

    private void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
