/*
 * Shows one reward line of a mail. With type 1, Init draws a card or pet icon with a quality
 * border and an "x" count. With type 0, it draws a currency: id 1 appears as text alone, and other
 * ids appear as a CoinAtlas sprite named by the id. Awake must find the child widgets first.
 */
using UnityEngine;
using DataProperty;
using Share;

public class ListItem_EmailReward : MonoBehaviour {
    UISprite icon;
    UISprite border;
    UILabel label;
    UILabel cnt;
	// Use this for initialization
	public void Init ( int type , int id , int count )
    {
        if (type == 1)
        {
            border.enabled = true;
            cnt.enabled = true;
            label.enabled = false;
            // The Card table is tried first, and the Pet table is used when no card has this id.
            // The card path sets the border to 82x82, and the pet path enlarges it to 100x100.
            Data info = DataListManager.inst.GetData("Card", id);
			CardInfo card = new CardInfo(info);
            if(info == null)
			{
				info = DataListManager.inst.GetData("Pet", id);
				PetInfo petinfo = new PetInfo(info);
				UpdateBorder(petinfo);
				UI.UpdateItemIconSprite(icon, info.GetString("AtlasName"), info.GetString("IconName"));
                border.SetDimensions(100, 100);
            }
			else
			{
	            UpdateBorder(card);
	            UI.UpdateItemIconSprite(icon, info.GetString("AtlasName"), info.GetString("icon"));
	            border.SetDimensions(82, 82);
			}
			
			icon.SetDimensions(82, 82);
            cnt.text = "x" + count;
        }

        else if (type == 0)
        {
            cnt.enabled = false;
            if (id == 1)
            {
                icon.enabled = false;
                // With the icon hidden, the label is moved 50 units left and shows the coin name
                // plus the amount, such as +500.
                label.transform.localPosition -= Vector3.right * 50;
                label.text = COLOR.NSkillInventoryBlue + TEXT.LABEL("Coin1") + "[-]" + COLOR.NCostYellow + " +" + count + "[-]";
            }
            else
            {
                string tempAtlas = "CoinAtlas";
                // Currency ids other than 1 use the id as the sprite name in CoinAtlas, so id 2
                // shows sprite "2" at 25x25.
                UI.UpdateItemIconSprite(icon, tempAtlas, id.ToString());
                icon.SetDimensions(25, 25);
                label.text = COLOR.NCostYellow + " +" + count + COLOR.NEnd;
            }
        }
	}

    /// <summary>
    /// Null gives the plain white border; otherwise PLAYER.UpdateItemEdge styles the border from
    /// the item. The PetInfo overload below does the same.
    /// </summary>
    void UpdateBorder(CardInfo info)
    {
        if (info == null)
        {
            border.spriteName = "white";
        }
        else
        {
			PLAYER.UpdateItemEdge(border,info);
        }
    }
	void UpdateBorder(PetInfo info)
	{
		if (info == null)
        {
            border.spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(border, info);
        }
	}

    void Awake()
    {
        icon = transform.Find("Sprite_Icon").GetComponent<UISprite>();
        border = transform.Find("Sprite_Border").GetComponent<UISprite>();
        label = transform.Find("Label_Text").GetComponent<UILabel>();
        cnt = icon.transform.Find("Label_Cnt").GetComponent<UILabel>();
    }
}
