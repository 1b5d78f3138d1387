/*
 * Shows one equipment slot in the equip guide and marks whether that slot still needs work. Awake
 * caches the widgets by name. Init stores the card and guide info and, only for the "equip"
 * parent, fills the tip text for the guide's measure (refine, star, jewel or baptize). It turns on
 * the arrow when the card's value is below the current threshold. An empty slot (null card) shows
 * the slot type name from its index instead of an icon. UpdateBorder supplies the border look and
 * GetMinJewelLevel the lowest jewel level.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

/// <summary>
/// 装备攻略条目
/// </summary>
public class ListItem_StrongerEquip : MonoBehaviour 
{    
    #region ** Components **
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;
    #endregion

    #region Attributes
    CardInfo mCardInfo;
    StrongerItemInfo mInfo;
    public CardInfo CardInfo 
    {
        get 
        {
            return mCardInfo;
        }
    }
    #endregion

    #region Methods

    public void Init(CardInfo cardInfo, StrongerItemInfo info, int index)
    {
        mCardInfo = cardInfo;
        mInfo = info;
        if (mInfo.Parent.Name=="equip")
        {
            if (mCardInfo != null)
            {
                mLabels["Name"].text = string.Empty;
                mSprites["Border"].enabled = true;
                // The threshold is Min by default and in NonePass, and Perfect in MinPass. With
                // Min 3 and Perfect 5 in MinPass, a card at refine 4 shows the arrow.
                int m = mInfo.Min;
                if (info.Status == StrongerItemInfo.State.MinPass)
                {
                    m = mInfo.Perfect;
                }
                else if (info.Status == StrongerItemInfo.State.NonePass)
                {
                    m = mInfo.Min;
                }
                if (mInfo.Name == "EquipRefine")
                {
                    mLabels["Tip"].text = COLOR_CARD.NQualityColor(1) + TEXT.LABEL("jinglian") + "+" + mCardInfo.RefineLevel + "[-]";
                    if (mCardInfo.RefineLevel < m)
                    {
                        mSprites["Arrow"].enabled = true;
                    }
                    else
                    {
                        mSprites["Arrow"].enabled = false;
                    }
                }
                else if (mInfo.Name == "EquipStar")
                {
                    // Groups stars in steps of eight for the color. Stars 1 to 8 give i 0 and
                    // quality color 1; star 9 gives i 1 and color 2.
                    int i = (mCardInfo.Star-1)/8;
                    mLabels["Tip"].text = COLOR_CARD.NQualityColor(i+1) + COLOR_CARD.GetEquipStarStr(mCardInfo.Star);
                    if (mCardInfo.Star < m)
                    {
                        mSprites["Arrow"].enabled = true;
                    }
                    else
                    {
                        mSprites["Arrow"].enabled = false;
                    }
                }
                else if (mInfo.Name == "EquipJewel")
                {
                    // Compares the weakest socketed jewel, so a single low jewel is enough to
                    // raise the arrow.
                    int level = GetMinJewelLevel(mCardInfo);
                    mLabels["Tip"].text = COLOR_CARD.NQualityColor(1) + string.Format(TEXT.LABEL("baoshi"), level) + "[-]";
                    if (level < m)
                    {
                        mSprites["Arrow"].enabled = true;
                    }
                    else
                    {
                        mSprites["Arrow"].enabled = false;
                    }
                }
                else if (mInfo.Name == "EquipBaptize")
                {
                    mLabels["Tip"].text = COLOR_CARD.NQualityColor(1) + TEXT.LABEL("Baptize") + "+" + mCardInfo.baptizeList.Count + "[-]";
                    if (mCardInfo.baptizeList.Count < m)
                    {
                        mSprites["Arrow"].enabled = true;
                    }
                    else
                    {
                        mSprites["Arrow"].enabled = false;
                    }
                }
                // A fully passed guide never shows the arrow, whatever the card's values.
                if (info.Status == StrongerItemInfo.State.PerfectPass)
                {
                    mSprites["Arrow"].enabled = false;
                }
                UpdateBorder(mCardInfo);
                UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);
            }
            else
            {
                // An empty slot clears the icon, tip and border, and
                // COLOR_CARD.GetEquipType(index) names the slot by its position.
                mSprites["Arrow"].enabled = false;

                mLabels["Tip"].text = string.Empty;
                mSprites["Border"].enabled = false;
                mSprites["Icon"].spriteName = string.Empty;
                mLabels["Name"].text = COLOR_CARD.GetEquipType(index);
            }
            // Outline styling is applied in both card branches, but only for the equip parent.
            mLabels["Tip"].effectStyle = UILabel.Effect.Outline;
            mLabels["Tip"].effectColor = new Color(63/255f,48/255f,37/255f);
        }
    }
    /// <summary>
    /// Returns the lowest JewelLevel across the non-null entries of jewelList and jewelVIPList.
    /// Levels 3 and 5 plus a VIP jewel at 2 give 2. With no jewels, the MaxValue sentinel becomes
    /// 0.
    /// </summary>
    private int GetMinJewelLevel(CardInfo card)
    {
        int level = System.Int32.MaxValue;

        foreach (CardInfo child in card.jewelList)
        {
            if (child != null)
                if(child.JewelLevel < level)
                {
                    level = child.JewelLevel;
                }
        }
        foreach (CardInfo child in card.jewelVIPList)
        {
            if (child != null)
                if(child.JewelLevel < level)
                {
                    level = child.JewelLevel;
                }
        }
        if (level == System.Int32.MaxValue)
            level = 0;
        return level;

    }

    #endregion

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

     /// <summary>
     /// A null card gets a plain "white" border with the background shown. ItemType 10, 11 or 12
     /// hides both border and background. Any other item gets its edge from PLAYER.UpdateItemEdge.
     /// </summary>
     private void UpdateBorder(CardInfo info)
    {
        if (null == info)
        {
            mSprites["Bg"].enabled = true;
            mSprites["Border"].enabled = true;
            mSprites["Border"].spriteName = "white";
            return;
        }
        if (info.ItemType == 10 || info.ItemType == 11 || info.ItemType == 12)
        {
            mSprites["Border"].enabled = false;
            mSprites["Bg"].enabled = false;
        }
        else
        {
            mSprites["Bg"].enabled = true;
            mSprites["Border"].enabled = true;
            PLAYER.UpdateItemEdge(mSprites["Border"], info);
        }
    }
}
