/*
 * Caches the child label and sprite lookups when the object wakes. OnAvalidate then steps through
 * fetching the item info and updating the icon, owned count, required level and description,
 * always in that fixed order.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_DungeonItemInfo : MonoBehaviour
{

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;


    public int ResourceID = 0;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void OnAvalidate()
    {
        GetItemInfo();
        UpdateIcon();
        UpdateOwnNum();
        UpdateReqLevel();
        UpdateDescription();
    }

    private void GetItemInfo()
    {
    }

    private void UpdateIcon()
    {

    }

    private void UpdateOwnNum()
    {

    }

    private void UpdateReqLevel()
    {

    }

    private void UpdateDescription()
    {

    }
}
