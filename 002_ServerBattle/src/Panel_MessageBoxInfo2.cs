/*
 * Shows a two-state purchase prompt that is reused rather than destroyed. Init activates the
 * object and fills either the coin group, with two icons and prices, or the VIP group, with fixed
 * messages. Either answer deactivates the object after calling the bound callback. Widgets are
 * read from the dictionaries UI.GetUIElement returns, indexed by the names below, so an absent
 * name throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_MessageBoxInfo2 : MonoBehaviour
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    GameObject coinGroup;
    GameObject VIPGroup;

    MessageCallback_YesNo m_callback_yesno = null;

    public void Init(string message, string message1, string icon1, string icon2, int price1, int price2, bool isCanBuy)
    { 
        this.gameObject.SetActive(true);

        coinGroup = transform.Find("CoinGroup").gameObject;
        VIPGroup = transform.Find("VIPGroup").gameObject;

        coinGroup.SetActive(true);
        VIPGroup.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mLabels["Message"].text =  message;
        mLabels["Message1"].text = message1;
        
        // When buying is possible, each price label takes its icon's colour for both the text and
        // the outline, and the Yes label reads the OK text.
        if (isCanBuy)
        {
            mSprites["Coin1"].spriteName = icon1;            
            mSprites["Coin2"].spriteName = icon2;
            mSprites["Arrow"].spriteName = GetArrowImg(icon2);
            mLabels["Price1"].text = price1.ToString();
            mLabels["Price1"].color = GetIconColor(icon1);
            mLabels["Price1"].effectColor = GetIconColor(icon1);
            mLabels["Price2"].text = price2.ToString();
            mLabels["Price2"].color = GetIconColor(icon2);
            mLabels["Price2"].effectColor = GetIconColor(icon2);

            UISpriteData iconAtlas = mSprites["Coin1"].atlas.GetSprite(icon1);
            iconAtlas = mSprites["Coin2"].atlas.GetSprite(icon2);

            mLabels["Yes"].text = TEXT.LABEL("OK");          
        }      
        else
        {          
            // Otherwise the VIP group gets fixed messages, and the Yes label's UI_Label component
            // is disabled before its text is set directly.
            mLabels["Msg1"].text = TEXT.LABEL("BuyCntUseUp");
            mLabels["Msg2"].text = TEXT.LABEL("GetMoreBuyCnt");

            UI_Label label =  mLabels["Yes"].GetComponent<UI_Label>();
            label.enabled = false;

            mLabels["Yes"].text = TEXT.LABEL("CheckAuthority");        
        }       
        
        // Both groups were switched on at the start. Only one stays visible: the coin group when
        // isCanBuy is true, otherwise the VIP group.
        coinGroup.SetActive(isCanBuy);
        VIPGroup.SetActive(!isCanBuy);
    }

    /// <summary>
    /// "Virtue" gives "arrow3"; "IQ" and every other name give "arrow1".
    /// </summary>
    private string GetArrowImg(string icon)
    {
        switch (icon)
        {
            case "Virtue":
                return "arrow3";

            case "IQ":
                return "arrow1";
        }

        return "arrow1";
    }

    /// <summary>
    /// Names are matched exactly, and unlisted ones get the default coin colour.
    /// </summary>
    private Color GetIconColor(string icon)
    {
        switch(icon)
        {
            case "Glod":
                return COLOR.Coin_GlodColor;

            case "diamond":
                return COLOR.Coin_diamondColor;

            case "fashion":
                return COLOR.Coin_FashionColor;

            case "Physical":
                return COLOR.Coin_PhysicalColor;

            case "Virtue":
                return COLOR.Coin_VirtueColor;

            case "IQ":
                return COLOR.Coin_IqColor;
        }

        return COLOR.Coin_DefaultColor;
    }

    public void BindCallback(MessageCallback_YesNo callback)
    {
        this.m_callback_yesno = callback;
    }

    /// <summary>
    /// Deactivates instead of destroying, so a later Init can fill the same instance again.
    /// </summary>
    public void OnYes()
    {
        if (m_callback_yesno != null)
        {
            m_callback_yesno.Invoke(true);
        }        
        this.gameObject.SetActive(false);
    }

    public void OnNo()
    {
        if (m_callback_yesno != null)
        {
            m_callback_yesno.Invoke(false);
        }
        this.gameObject.SetActive(false);
    }
}
