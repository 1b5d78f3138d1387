/*
 * Init throws away the card item from any earlier call and builds a new one, then fills the name,
 * the description, a stats text and the combination text from the same card. The panel is closed
 * by a click on the mask.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detail of a monster card: the card (ListItem_OgreCard, drawn in the given style), its stats
/// and buffs, and the combination it belongs to.
/// </summary>
public class Panel_OgreDetail : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Transform mCardRoot;
    ListItem_OgreCard mCard;

    public void Init(IMonsterCard_ItemInfo card, int type)
    {
        // Destroying the old item keeps one card under mCardRoot across repeated Init calls.
        if (mCard != null)
            Destroy(mCard.gameObject);
        mCard = UI.CreateListItem<ListItem_OgreCard>(mCardRoot, Vector3.zero);
        mCard.Init(card, type);

        mLabels["Name"].text = card.Name;
        mLabels["Desc"].text = card.Description;
        List<string> lines = new List<string>();
        foreach (IMonsterProperty prop in card.Property)
        {
            // A property named Attack with value 12 gives the line "Attack +12".
            lines.Add(prop.Name + " +" + prop.Value);
        }
        foreach (IMonsterBuff buff in card.Buff)
        {
            lines.Add(buff.Description);
        }
        // Property lines come before buff lines; a card with neither leaves the label empty.
        mLabels["Props"].text = string.Join("\n", lines.ToArray());
        mLabels["Combin"].text = card.CombinDescription;
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_OgreDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mCardRoot = transform.Find("Card");
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
}
