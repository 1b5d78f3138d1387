/*
 * Shows the player's gold, diamond and physical amounts and handles the add and recover buttons
 * beside them. OnInit must run first, because it caches labels and sprites by child name and wires
 * the buttons. OnInvalidate copies PLAYER.Currrencise into the labels. Buying physical goes
 * through Exchanger.Exchange, and its Ask result is kept in the ask field. This lets
 * MessageBoxCallback check the remaining count and CanBeTrue after the player answers the
 * Panel_BuyCoin box.
 */
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

public class Widget_Resources : MonoBehaviour
{
    Dictionary<string, UILabel> labels;
    Dictionary<string, UISprite> mSprites;
    Ask<PKS_ZC_EXCHANGERESULTLIST> ask;

    public void OnInit()
    {
        labels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["goldAdd"].gameObject).onClick = OnAddGoldBtnClick;
        UIEventListener.Get(mSprites["diamondAdd"].gameObject).onClick = OnAddDiamondBtnClick;
        UIEventListener.Get(mSprites["physicalAdd"].gameObject).onClick = OnAddPhysicalBtnClick;
        UIEventListener.Get(mSprites["physicalRecover"].gameObject).onClick = OnRecoverPhysicalBtnClick;
    }

    private void OnAddGoldBtnClick(GameObject go)
    {
        Panel_BuyCoin buyCoin = UI.GetPanel<Panel_BuyCoin>();
        Panel_Arena arenaPanel = UI.GetPanelExist<Panel_Arena>();
        // When the arena panel is showing, the buy panel is put two depth steps above it so it
        // draws on top.
        if (arenaPanel && arenaPanel.IsVisible())
        {
            buyCoin.SetDepth(arenaPanel.GetComponent<UIPanel>().depth + 2);
        }
        buyCoin.Init();
        buyCoin.SetVisible(true);
    }
	
	private void OnAddDiamondBtnClick(GameObject go)
    {

    }
	
	private void OnAddPhysicalBtnClick(GameObject go)
    {
        // ask.args is read by position. Index 0 fills the ShopCanBuyCnt count in the title and,
        // when above zero, enables buying. Indexes 2 and 3 are cast to int and passed as the
        // current and buy amounts.
        ask = Exchanger.Exchange(CurrenciesType.Physical);

        string title = TEXT.LABEL("buy") + TEXT.LABEL("Physical") + string.Format(TEXT.LABEL("ShopCanBuyCnt"), ask.args[0]);
        string btnTxt = TEXT.LABEL("ShopConvert") + TEXT.LABEL("Physical");

        int curAmount = (int)ask.args[2];
        int buyAmount = (int)ask.args[3];

        Panel_BuyCoin bc = UI.GetPanel<Panel_BuyCoin>();

        Panel_Arena arenaPanel = UI.GetPanelExist<Panel_Arena>();
        if (arenaPanel && arenaPanel.IsVisible())
        {
            bc.SetDepth(arenaPanel.GetComponent<UIPanel>().depth + 2);
        }
        // The ask field stays set after this call, so the callback reads the same Ask that built
        // the box.
        bc.OpenBoxInfo(title, btnTxt, "diamond", "Physical", curAmount, buyAmount, 0 < (int)ask.args[0], MessageBoxCallback);
    }

    private void OnRecoverPhysicalBtnClick(GameObject go)
    {
        Panel_PlayerInfoSimple info = UI.GetPanel<Panel_PlayerInfoSimple>();
        info.ShowPhysicalRecover();
    }
	
	/// <summary>
	/// Nothing happens on "no" or when args[0] is not positive. Otherwise CanBeTrue decides between
	/// a success box followed by ask.callback, and a yes/no box with the BuyDiamond text.
	/// </summary>
	void MessageBoxCallback(bool isYes)
	{
        if (isYes)
        {
            if (0 < (int)ask.args[0])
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

    private void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {

        }
    }
	
    public void OnUpdate()
    {

    }


    /// <summary>
    /// Each currency defaults to 0 when PLAYER.Currrencise has no entry for it. The physical amount
    /// goes to the "slot" label, and the recover display on Panel_PlayerInfoSimple is refreshed at
    /// the same time.
    /// </summary>
    public void OnInvalidate()
    {
        int gold = 0;
        if (PLAYER.Currrencise.ContainKey(CurrenciesType.GOLD))
            gold = PLAYER.Currrencise[CurrenciesType.GOLD];

        int diamond = 0;
        if (PLAYER.Currrencise.ContainKey(CurrenciesType.Diamond))
            diamond = PLAYER.Currrencise[CurrenciesType.Diamond];

		int physical = 0;
        if (PLAYER.Currrencise.ContainKey(CurrenciesType.Physical))
            physical = PLAYER.Currrencise[CurrenciesType.Physical];
		
        labels["gold"].text = UI.CoinFormat(gold);
        labels["diamond"].text = UI.CoinFormat(diamond);
		labels["slot"].text = UI.CoinFormat(physical);

        Panel_PlayerInfoSimple info = UI.GetPanel<Panel_PlayerInfoSimple>();
        info.Invalidate_PhysicalRecover();
    }
}
