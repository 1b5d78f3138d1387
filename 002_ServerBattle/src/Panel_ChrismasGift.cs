/*
 * Shows one Christmas gift item's icon, name, count and description, and closes when its mask is
 * tapped. OnAwake maps the labels and sprites by child name, and Init then fills them from a
 * CardInfo, so Init needs OnAwake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

/// <summary>
/// The detail of a Christmas gift item: its icon, name, count and description.
/// </summary>
public class Panel_ChrismasGift : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChrismasGift>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }

    public void Init(CardInfo card)
    {
        mLabels["Name"].text = card.Name;
        // A CurrentCount of 3 shows as "x3".
        mLabels["Count"].text = "x" + card.CurrentCount;
        mLabels["Detail"].text = card.Describe;
        UI.UpdateItemIconSprite(mSprites["Icon"], card.AtlasName, card.IconName);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }
}
