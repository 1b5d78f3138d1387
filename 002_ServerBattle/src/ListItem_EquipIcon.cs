/*
 * Shows one equipment or fashion card icon. OnInvalidate stores the card and hides both sprites
 * when it is null. Otherwise it classifies the card type and redraws. Equipment also shows an
 * event marker when PLAYER.CheckCardEvent reports one for its type_id.
 */
using UnityEngine;
using System.Collections.Generic;

using Share;

public class ListItem_EquipIcon : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private CardInfo mCardInfo;


    /// <summary>
    /// Only the Equip and Fashion card types change this. Any other type keeps the previous value,
    /// which starts as Equip.
    /// </summary>
    private IconType mType;

    private enum IconType
    {
        Equip,
        Fashion
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    /// <summary>
    /// Setting this only stores the card; nothing is redrawn until OnInvalidate.
    /// </summary>
    public CardInfo CardInfo 
    {
        get { return mCardInfo; } 
        set { mCardInfo = value; }
    }

    void UpdateCardType()
    {
        if (mCardInfo.Type == (uint)Share.CardTypes.Equip)
        {
            mType = IconType.Equip;
        }
        else if (mCardInfo.Type == (uint)Share.CardTypes.Fashion)
        {
            mType = IconType.Fashion;
        }
    }
    
    void UpdateImage()
    {
        if (mType == IconType.Equip)
        {
            UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);
            if (PLAYER.CheckCardEvent(mCardInfo.type_id))
            {
                mSprites["Event"].gameObject.SetActive(true);
                UI.UpdateItemIconSprite(mSprites["Event"], mCardInfo.AtlasName, "event");
            }
            else
            {
                mSprites["Event"].gameObject.SetActive(false);
            }
            mSprites["Icon"].gameObject.SetActive(true);
        }
        else
        {
            // Every non-Equip value, Fashion included, takes this path and never shows the event
            // marker.
            mSprites["Event"].gameObject.SetActive(false);
            mSprites["Icon"].gameObject.SetActive(true);
            UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);
        }
    }

    public void OnInvalidate(CardInfo info)
    {
        mCardInfo = info;
        if (mCardInfo == null)
        {
            mSprites["Icon"].gameObject.SetActive(false);
            mSprites["Event"].gameObject.SetActive(false);
            return;
        }
        UpdateCardType();
        UpdateImage();
        
    }
}
