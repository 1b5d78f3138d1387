/*
 * Counts the filled slots of MonsterCardControl.equipedList each time the panel opens and writes
 * two labels from that count; the click handlers only show another panel or hide this one. OnAwake
 * must run first, since it registers the panel, fills the label and sprite dictionaries and wires
 * the four buttons by key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster card hall: opens the card hand book (where hunting starts), the cards worn
/// (Panel_Agreement) or the monster list, and shows how many cards the player holds.
/// </summary>
public class Panel_MonsterCardMain : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    protected override void OnOpen()
    {
        int worn = 0;
        // A null slot is an empty slot: slots [A, null, B] give worn = 2.
        foreach (IMonsterCard_ItemInfo card in MonsterCardControl.equipedList)
        {
            if (card != null)
                worn++;
        }
        // Worn cards are added to the dictionary count: 5 entries in monsterCardDic and 2 worn
        // cards show "7".
        mLabels["CardCount"].text = (MonsterCardControl.monsterCardDic.Count + worn).ToString();
        // With 2 cards worn and EnabledCount 4 this shows "2/4".
        mLabels["Worn"].text = worn + "/" + MonsterCardControl.EnabledCount;
    }

    void OnHandBookClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_HandBook>(true);
    }

    void OnAgreementClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_Agreement>(true);
    }

    void OnMonsterListClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_MonsterList>(true);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MonsterCardMain>(this);
        // Indexing these dictionaries with a key that is not present, such as "HandBook", throws
        // KeyNotFoundException.
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["HandBook"].gameObject).onClick = OnHandBookClick;
        UIEventListener.Get(mSprites["Agreement"].gameObject).onClick = OnAgreementClick;
        UIEventListener.Get(mSprites["MonsterList"].gameObject).onClick = OnMonsterListClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
