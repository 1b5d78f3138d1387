/*
 * Fills one coin-exchange row from an exchange result message, with the diamond cost, the coin
 * value and a multiplier mark; EnableDrag toggles the background collider.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class ListItem_BuyCoin : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void Init(PKS_ZC_EXCHANGERESULT msg)
    {
        mLabels["Diamond"].text = TEXT.LABEL("") + "  " + msg.diamondcount;
        mLabels["Coin"].text = TEXT.LABEL("") + "  " + msg.value;

        // The mark sprite is named from the multiplier, for example times 3 gives "3T". It is
        // hidden (alpha 0) at times 1 or less.
        mSprites["Mark"].spriteName = string.Empty + msg.times + "T";
        mSprites["Mark"].alpha = msg.times <= 1 ? 0 : 1;
    }

    public void EnableDrag(bool isEnable)
    {
        mSprites["Bg"].collider.enabled = isEnable;
    }
}
