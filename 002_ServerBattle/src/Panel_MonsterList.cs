/*
 * Rebuilds the monster list from the "Monster" data table on each open and hands monsters to the
 * cards on the positive side, cycling through the list. GetPrevMonsterData and GetNextMonsterData
 * look a monster up by id and step one place around the list, wrapping at both ends. A left or
 * right click moves every card at once and sets mMoving, which blocks further turns until
 * CardTweenFinish clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using Share;

/// <summary>
/// The monsters that drop cards, as a ring of cards (ListItem_MonsterCard) turned with the left
/// and right buttons: the rows of the Monster table that name a card icon, in table order. A card
/// that wraps takes the monster before or after its new neighbour.
/// </summary>
public class Panel_MonsterList : IPanel
{
    Dictionary<string, UISprite> mSprites;
    List<MonsterInfo> mMonsters = new List<MonsterInfo>();
    ListItem_MonsterCard[] mCards;
    /// <summary>
    /// Set by a turn and cleared only in CardTweenFinish, so the arrows do nothing until that is
    /// called.
    /// </summary>
    bool mMoving;

    protected override void OnOpen()
    {
        // Cleared first so that reopening the panel does not add the table rows twice.
        mMonsters.Clear();
        DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("Monster");
        if (list != null)
        {
            foreach (KeyValuePair<uint, DataProperty.Data> row in list)
            {
                MonsterInfo info = new MonsterInfo(row.Value);
                // Rows whose icon name is null or empty are left out of the ring.
                if (!string.IsNullOrEmpty(info.icon_name))
                    mMonsters.Add(info);
            }
        }
        int index = 0;
        foreach (ListItem_MonsterCard card in mCards)
        {
            if (card.IsNegativeSide)
                continue;
            // With 3 monsters and 5 positive cards, the cards get monsters 0, 1, 2, 0, 1; with no
            // monsters each card gets null.
            card.Init(mMonsters.Count > 0 ? mMonsters[index % mMonsters.Count] : null);
            index++;
        }
    }

    int IndexOf(MonsterInfo info)
    {
        // Compares ids, not references, and returns -1 when no monster has that id.
        return mMonsters.FindIndex(m => m.id == info.id);
    }

    public MonsterInfo GetPrevMonsterData(MonsterInfo info)
    {
        int index = IndexOf(info);
        // Adding Count before the modulo keeps the index non-negative: index 0 of 4 monsters gives
        // (0 - 1 + 4) % 4 = 3, the last one. An unknown monster returns null.
        return index < 0 ? null : mMonsters[(index - 1 + mMonsters.Count) % mMonsters.Count];
    }

    public MonsterInfo GetNextMonsterData(MonsterInfo info)
    {
        int index = IndexOf(info);
        // Index 3 of 4 monsters gives (3 + 1) % 4 = 0, wrapping to the first.
        return index < 0 ? null : mMonsters[(index + 1) % mMonsters.Count];
    }

    public void CardTweenFinish()
    {
        mMoving = false;
    }

    void OnLeftClick(GameObject go)
    {
        if (mMoving)
            return;
        // Set before the cards move, so a second click during the tween is ignored.
        mMoving = true;
        foreach (ListItem_MonsterCard card in mCards)
        {
            card.GoLeft();
        }
    }

    void OnRightClick(GameObject go)
    {
        if (mMoving)
            return;
        mMoving = true;
        foreach (ListItem_MonsterCard card in mCards)
        {
            card.GoRight();
        }
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MonsterList>(this);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // The true argument also collects cards on inactive children.
        mCards = GetComponentsInChildren<ListItem_MonsterCard>(true);
        UIEventListener.Get(mSprites["Left"].gameObject).onClick = OnLeftClick;
        UIEventListener.Get(mSprites["Right"].gameObject).onClick = OnRightClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
