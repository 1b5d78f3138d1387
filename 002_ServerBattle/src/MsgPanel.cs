/*
 * Shows a popup for a recharge card item set through Init, with text and an OK button that depend
 * on the item's Type (1, 13 or 14) and on the "Permanent" gift pack's state. Awake caches the
 * named labels and sprites and binds both OK and Mask to close. Start hides the object, and every
 * later enable runs Refresh, so Init must be called before the object is activated. Refresh may
 * rebind OK to a reward handler, which claims the matching gift entry, or to a renewal handler,
 * which starts a payment for the RechargeItems entry with the same key; all handlers then hide the
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Share;

public class MsgPanel : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UILabel mBtnLabel;
    /// <summary>
    /// Set only by Init; while it is null, Refresh leaves every label and binding as it was.
    /// </summary>
    private RechargeItem myItem;

    public void Init( RechargeItem item )
    {
        myItem = item;
    }

	// Use this for initialization
	void Awake ()
    {
        mLabels = transform.GetUIElement<UILabel>();
        mSprites = transform.GetUIElement<UISprite>();

        // Mask always keeps the close handler, so tapping outside the popup never claims or pays
        // even when Refresh has rebound OK.
        UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnClickOk;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickOk;

        // The button text is a child label named "Label" under the OK sprite, so Refresh can
        // change the caption per state.
        mBtnLabel = mSprites["OK"].transform.FindChild("Label").GetComponent<UILabel>();
    }
	
	void Start () 
    {
        // Start runs after the first Awake and OnEnable, so the popup starts hidden; a later
        // SetActive(true) fires OnEnable, which calls Refresh.
        gameObject.SetActive( false );
	}

    void Refresh()
    {
        if (myItem == null)
            return;
        
        // The caption and the OK handler go back to plain close first, because the popup is reused
        // and an earlier Refresh may have left "BtnObtain"/"Pay" and a reward or renewal handler
        // bound.
        mBtnLabel.text = TEXT.LABEL("OK");
        UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnClickOk;

        switch (myItem.Type)
        {
            // Type 1 reads stateList[1] and DiamondObtainFreq; its reward handler claims
            // giftList[1], so the state index and the reward index must stay the same.
            case 1:
                GiftPack7 gift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
                mLabels["Text1"].text = string.Format(TEXT.LABEL("MonthCardMsg1"), VIPManager.Inst.MonthCardDiamondPerDay);
                // The remaining count is shown against a fixed total of 30; case 13 uses the same
                // label with 7.
                mLabels["Text2"].text = string.Format(TEXT.LABEL("MonthCardRestDay"), PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq], 30);
                mLabels["Text3"].text = string.Format(TEXT.MESSAGE("CardTip"), VIPManager.Inst.MonthCardNotifyDays);
                // State 1 offers the claim button. If the remaining count is also at or below the
                // notify threshold (e.g. 3 ≤ 5), the tip is swapped for the renew-after-claim
                // text.
                if (gift.stateList[1] == 1)
                {
                    mBtnLabel.text = TEXT.LABEL("BtnObtain");
                    UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnMonthRewardClick;
                    if(PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq] <= VIPManager.Inst.MonthCardNotifyDays)
                    {
                        mLabels["Text3"].text = string.Format(TEXT.LABEL("RenewalAfterObtain"));
                    }
                }
                else if (gift.stateList[1] == 2
                    && PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq] <= VIPManager.Inst.MonthCardNotifyDays)
                {
                    mBtnLabel.text = TEXT.LABEL("Pay");
                    UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnMonthRenewalClick;
                    mLabels["Text3"].text = string.Empty;
                }
                break;
            // Same flow as case 1, but it uses stateList[0], WeekDiamondObtainFreq, the week
            // thresholds and giftList[0].
            case 13:
                GiftPack7 weekGift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
                mLabels["Text1"].text = string.Format(TEXT.LABEL("WeekCardMsg1"), VIPManager.Inst.WeekCardDiamondPerDay);
                mLabels["Text2"].text = string.Format(TEXT.LABEL("MonthCardRestDay"), PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq], 7);
                mLabels["Text3"].text = string.Format(TEXT.MESSAGE("CardTip"), VIPManager.Inst.WeekCardNotifyDays);
                if (weekGift.stateList[0] == 1)
                {
                    mBtnLabel.text = TEXT.LABEL("BtnObtain");
                    UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnWeekRewardClick;
                    if (PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq] <= VIPManager.Inst.WeekCardNotifyDays)
                    {
                        mLabels["Text3"].text = string.Format(TEXT.LABEL("RenewalAfterObtain"));
                    }
                }
                else if (weekGift.stateList[0] == 2
                    && PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq] <= VIPManager.Inst.WeekCardNotifyDays)
                {
                    mBtnLabel.text = TEXT.LABEL("Pay");
                    UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnWeekRenewalClick;
                    mLabels["Text3"].text = string.Empty;
                }
                break;
            // Type 14 has no remaining-count line and no renewal path: it uses stateList[2] and
            // only state 1 turns OK into the claim button for giftList[2].
            case 14:
                GiftPack7 foreverGift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
                mLabels["Text1"].text = string.Format(TEXT.LABEL("ForeverCardMsg1"), VIPManager.Inst.PermanentCardDiamondPerDay);
                mLabels["Text2"].text = string.Empty;
                mLabels["Text3"].text = string.Empty;
                if (foreverGift.stateList[2] == 1)
                {
                    mBtnLabel.text = TEXT.LABEL("BtnObtain");
                    UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnForeverRewardClick;
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the content on every activation, so the text reflects the gift state and currencies
    /// at the moment the popup opens.
    /// </summary>
    void OnEnable()
    {
        Refresh();
    }

    void OnClickOk( GameObject go )
    {
        gameObject.SetActive(false);
    }

    void OnMonthRewardClick( GameObject go )
    {
        GiftPack7 gift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
        // The index must match the stateList index checked in case 1; a different index would
        // claim a different gift entry than the one shown.
        gift.GetReward(gift.giftList[1].ID);

        gameObject.SetActive(false);
    }

    void OnWeekRewardClick(GameObject go)
    {
        GiftPack7 gift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
        gift.GetReward(gift.giftList[0].ID);

        gameObject.SetActive(false);
    }

    void OnForeverRewardClick( GameObject go )
    {
        GiftPack7 gift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
        gift.GetReward(gift.giftList[2].ID);

        gameObject.SetActive(false);
    }

    void OnMonthRenewalClick( GameObject go )
    {
        // Key 1 matches the Type handled by case 1. The current diamond balance is passed with the
        // request, and the popup hides once the call returns.
        RechargeItem item = VIPManager.Inst.RechargeItems[1];
        VIPManager.Inst.PayForProduct( item.Type.ToString(), item.Type.ToString(), item.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond], string.Empty, 0, 0, 1, "Diamond", 10);
        gameObject.SetActive(false);
    }

    void OnWeekRenewalClick(GameObject go)
    {
        // Key 13 matches the Type handled by case 13. Apart from the product looked up, the
        // arguments are the same as in the month renewal.
        RechargeItem item = VIPManager.Inst.RechargeItems[13];
        VIPManager.Inst.PayForProduct(item.Type.ToString(), item.Type.ToString(), item.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond], string.Empty, 0, 0, 1, "Diamond", 10);
        gameObject.SetActive(false);
    }
}
