/*
 * Shows one purchasable recharge offer and starts its purchase when tapped. Init picks the tab
 * colour, the description argument and the headline label from the item's Tag and Type. Type 1, 13
 * and 14 are treated as cards. On a click, OnItemClick uses the same Tag and Type split to either
 * call VIPManager.PayForProduct or open Panel_VIP's message panel. InitWidget is guarded, so Init
 * works whether or not Awake has already run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_VIPItem : MonoBehaviour
{
    public RechargeItem Info
    {
        get
        {
            return mItem;
        }
    }

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    RechargeItem mItem;

    string msg;

    void Awake()
    {
        // The row stays hidden until Init supplies an item and activates it.
        gameObject.SetActive(false);
        InitWidget();
    }

    void InitWidget()
    {
        // The label dictionary is the marker that the lookups are already done, so repeated calls
        // do not rebuild them or add the click handler twice.
        if (mLabels != null) return;
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(transform.FindChild("bg").gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject obj)
    {
        // Tag 0 rows are the card offers. Each card buys only while its counter or state is still
        // zero; otherwise the VIP panel shows a message for the item instead.
        if (mItem.Tag == 0)
        {
            if (mItem.Type == 1)
            {
                if (PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq] == 0)
                {
                    VIPManager.Inst.PayForProduct(mItem.Type.ToString(), mItem.Name, mItem.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond],
                                                 string.Empty, 0, 0, 1, "Diamond", 10);
                }
                else
                {
                    Panel_VIP ui = UI.GetPanel<Panel_VIP>();
                    ui.ShowMsgPanel(mItem);
                }

            }
            else if (mItem.Type == 13)
            {
                if (PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq] == 0)
                {
                    VIPManager.Inst.PayForProduct(mItem.Type.ToString(), mItem.Name.ToString(), mItem.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond],
                        string.Empty, 0, 0, 1, "Diamond", 10);
                }
                else
                {
                    Panel_VIP ui = UI.GetPanel<Panel_VIP>();
                    ui.ShowMsgPanel(mItem);
                }
            }
            else if (mItem.Type == 14)
            {
                // The reward request goes out before entry 2 of the "Permanent" gift's state list
                // is read, so the state checked is whatever the list holds right after that call.
                GiftPack7 gift = (GiftPack7)GiftPackManager.GetGiftByName("Permanent");
                gift.GetReward(gift.giftList[2].ID);
                if (gift.stateList[2] == 0)
                {
                    VIPManager.Inst.PayForProduct(mItem.Type.ToString(), mItem.Name.ToString(), mItem.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond],
                       string.Empty, 0, 0, 1, "Diamond", 10);
                }
                else
                {
                    Panel_VIP ui = UI.GetPanel<Panel_VIP>();
                    ui.ShowMsgPanel(mItem);
                }
            }
        }
        else if (mItem.Tag == 1)
        {
            // Tag 1 offers always go straight to payment. Tag 2 and other tags do nothing on
            // click.
            VIPManager.Inst.PayForProduct(mItem.Type.ToString(), mItem.Name.ToString(), mItem.Cost, PLAYER.PayServerID.ToString(), PLAYER.Currrencise[CurrenciesType.Diamond],
                                    string.Empty, 0, 0, 1, "Diamond", 10);
        }
    }

    public void Init(RechargeItem item)
    {
        gameObject.SetActive(true);
        mItem = item;
        InitWidget();
        // The Tag decides the tab sprite and what value fills the description format. For example,
        // a Type 1 card inserts MonthCardDiamondPerDay into the item's Dec text.
        if (item.Tag == 0)
        {
            if (item.Type == 1)
            {
                mSprites["Tip"].spriteName = "tab_blue";
                mLabels["Desc"].text = string.Format(mItem.Dec, VIPManager.Inst.MonthCardDiamondPerDay);
            }
            else if (item.Type == 13)
            {
                mSprites["Tip"].spriteName = "tab_blue";
                mLabels["Desc"].text = string.Format(mItem.Dec, VIPManager.Inst.WeekCardDiamondPerDay);
            }
            else if(item.Type == 14)
            {
                mSprites["Tip"].spriteName = "tab_blue";
                mLabels["Desc"].text = string.Format(mItem.Dec, VIPManager.Inst.PermanentCardDiamondPerDay);
            }
        }
        else if (item.Tag == 1)
        {
            mSprites["Tip"].spriteName = "tab_red";
            msg = mItem.Type + "  " + mItem.Charged + "  " + mItem.Ext + "  " + mItem.LimitExt;
            // Once the item has been charged, the tip is hidden and the description uses Ext;
            // before that, the tip shows and LimitExt is used.
            if (mItem.Charged)
            {
                mSprites["Tip"].gameObject.SetActive(false);
                mLabels["Desc"].text = string.Format(mItem.Dec, mItem.Ext);
            }
            else
            {
                mSprites["Tip"].gameObject.SetActive(true);
                mLabels["Desc"].text = string.Format(mItem.Dec, mItem.LimitExt);
            }
        }
        else if (item.Tag == 2)
        {
            // Only Tag 2 rows overwrite the Tip label text, here with the recommended-value
            // caption.
            mLabels["Tip"].text = TEXT.LABEL("RecommandValue");
            mSprites["Tip"].spriteName = "tab_green";
            mLabels["Desc"].text = string.Format(mItem.Dec, mItem.Ext);
        }

        // Card types get a card name as the headline. Any other type shows its diamond amount
        // through the DiamondValue format.
        if (item.Type == 1)
        {
            mLabels["Diamond"].text = TEXT.LABEL("MonthlyCard");
        }
        else if (item.Type == 13)
        {
            mLabels["Diamond"].text = TEXT.LABEL("WeekCard");
        }
        else if(item.Type == 14)
        {
            mLabels["Diamond"].text = TEXT.LABEL("PermanentCard");
        }
        else
        {
            mLabels["Diamond"].text = string.Format(TEXT.LABEL("DiamondValue"), mItem.Diamond);
        }

        // The price is shown as "$" followed by the Dollar value as-is, for example "$4.99".
        mLabels["Cost"].text = string.Concat("$", mItem.Dollar);
        mSprites["Icon"].spriteName = mItem.Icon;
        mSprites["Icon"].MakePixelPerfect();
    }
}
