using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detail tip of a currency reward: its icon, name and description from the Currencies table
/// (the item's resID), placed to the side the direction points at; a click anywhere closes it.
/// </summary>
public class Panel_ResourceDetail : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public void Init(ListItem_ItemNew item, Vector2 direction)
    {
        int id = item.resID;
        UI.UpdateItemIconSprite(mSprites["Icon"], Coin.QueryCoinAtlas(id), Coin.QueryCoinIcon(id));
        mLabels["Name"].text = Coin.QueryCoinNameCN(id);
        mLabels["Desc"].text = TEXT.LABEL("CurrencyDesc" + id);
        UIWidget bg = mSprites["Bg"];
        bg.pivot = direction.x >= 0
            ? (direction.y >= 0 ? UIWidget.Pivot.BottomLeft : UIWidget.Pivot.TopLeft)
            : (direction.y >= 0 ? UIWidget.Pivot.BottomRight : UIWidget.Pivot.TopRight);
    }

    void OnMaskClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ResourceDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
    }
}
