/*
 * Fills one package grid cell from a card, setting its icon, equipped marker, stack count and red
 * dot. Init fetches the child elements itself on every call, so it needs no earlier setup. The red
 * dot shows when the card's quest is complete in the player's fashion quest list. Clicking the
 * icon plays a sound, opens the package detail panel and then fires the shared guide callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using Message.Server.Game.Protocol.ZC;

public class ListItem_Items : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every cell: whatever Done holds runs on the next icon click of any
    /// cell.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    public CardInfo mItems;

    public void Init(CardInfo m)
    {
        mItems = m;
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Icon"].gameObject).onClick = OnClickIcon;
        UI.UpdateItemIconSprite(mSprites["Icon"], m.AtlasName, m.IconName);
        UI.UpdateItemIconSprite(mSprites["Equip"], m.AtlasName, "isEquip");
        UI.UpdateItemIconSprite(mSprites["Event"], m.AtlasName, "main_img_reddot");
        // Raw materials get the piece frame and background; everything else gets the normal ones.
        if (m.Type == (int)GS_ZC_NOTIFY_INVEN_CHANGE.INVEN_MATERIAL && m.ItemType == (int)CARD_TYPE.RAW_MATERIAL)
        {
            UI.UpdateItemIconSprite(mSprites["Edge"], m.AtlasName, "edge_piece");
            UI.UpdateItemIconSprite(mSprites["Bg"], m.AtlasName, "edge_piece_bg");
        }
        else
        {
            UI.UpdateItemIconSprite(mSprites["Edge"], m.AtlasName, "edge");
            UI.UpdateItemIconSprite(mSprites["Bg"], m.AtlasName, "edge_bg");
        }

        if (m.Type == (int)GS_ZC_NOTIFY_INVEN_CHANGE.INVEN_MATERIAL && m.ItemType == (int)CARD_TYPE.RING)
        {
            mLabels["Num"].transform.localPosition = new Vector3(32, -63);
        }

        // A pile of 1 shows no count; a pile of 4 shows x4.
        mLabels["Num"].text = m.pileNum == 1?"":"x" + m.pileNum.ToString();
        if (m.IsEquipped)
        {
            mSprites["Equip"].enabled = true;
        }
        else
        {
            mSprites["Equip"].enabled = false;
        }

        bool showYellow = false;
        // Stops at the first matching completed quest; with no match the dot is turned off.
        foreach (PKS_ZC_QUEST quest in PLAYER.fashionQuestList)
        {
            if (m.questID == quest.quest_id && quest.is_complete)
            {
                mSprites["Event"].enabled = true;
                showYellow = true;
                break;
            }
        }

        if (!showYellow)
            mSprites["Event"].enabled = false;

    }

    private void OnClickIcon(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.SetVisiblePanel<Panel_PackageDetail>(true).InitDetail(mItems);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }
}
