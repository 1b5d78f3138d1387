/*
 * A Christmas gift exchange row. By position, cardList[0] is the reward and cardList[1] to
 * cardList[3] are the materials, so Init needs at least four entries. Init fills the four slots
 * and colours each material's need count red or green against the player's stock. It shows a red
 * dot only when all three are covered. A click on the Exchange button either opens a material
 * source panel for the first short material or opens Panel_CombineItem with the largest possible
 * batch. The chosen count is converted through cardList[0], and the activity panel is then
 * refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_ChristmasExchange : MonoBehaviour {


    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    List<Share.CardInfo> cardList;

    Transform finalSlot;
    Transform slot1;
    Transform slot2;
    Transform slot3;


	// Use this for initialization
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // Slot transforms are found once and used as parents for the item rows created in Init.
        finalSlot = transform.Find("Cards/FinalSlot");
        slot1 = transform.Find("Cards/Slot1");
        slot2 = transform.Find("Cards/Slot2");
        slot3 = transform.Find("Cards/Slot3");

        UIEventListener.Get(mSprites["Exchange"].gameObject).onClick = OnCombineClick;
    }
    public void Init(List<Share.CardInfo> cardList)
    {
        this.cardList = cardList;
        // Every Init creates new item rows under the slots.
        ListItem_ItemNew finalSlotItem = UI.CreateListItem<ListItem_ItemNew>(finalSlot);
      
        finalSlotItem.inPackage = false;
        // Reward slot; the material slots below pass true as the third argument instead.
        finalSlotItem.Init(cardList[0], false, false, true); ;
        finalSlotItem.ChristmasGiftMode = true;

        ListItem_ItemNew materialSlotItem1 = UI.CreateListItem<ListItem_ItemNew>(slot1);
        materialSlotItem1.inPackage = false;
        materialSlotItem1.Init(cardList[1], false, true, true);

        ListItem_ItemNew materialSlotItem2 = UI.CreateListItem<ListItem_ItemNew>(slot2);
        materialSlotItem2.inPackage = false;
        materialSlotItem2.Init(cardList[2], false, true, true);

        ListItem_ItemNew materialSlotItem3 = UI.CreateListItem<ListItem_ItemNew>(slot3);
        materialSlotItem3.inPackage = false;
        materialSlotItem3.Init(cardList[3], false, true, true);

        // The reward slot shows how many one exchange yields and is not compared with stock.
        mLabels["ItemNum"].text = cardList[0].giftCombineNeedCnt.ToString();
        // Red means the player holds fewer than one exchange needs; equal or more is green.
        if (PLAYER.GetItemNum(cardList[1].ID) < cardList[1].giftCombineNeedCnt)
        {
            mLabels["ItemNum1"].text = COLOR.NRed + cardList[1].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        else
        {
            mLabels["ItemNum1"].text = COLOR.NGreen + cardList[1].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        if (PLAYER.GetItemNum(cardList[2].ID) < cardList[2].giftCombineNeedCnt)
        {
            mLabels["ItemNum2"].text = COLOR.NRed + cardList[2].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        else
        {
            mLabels["ItemNum2"].text = COLOR.NGreen + cardList[2].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        if (PLAYER.GetItemNum(cardList[3].ID) < cardList[3].giftCombineNeedCnt)
        {
            mLabels["ItemNum3"].text = COLOR.NRed + cardList[3].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        else
        {
            mLabels["ItemNum3"].text = COLOR.NGreen + cardList[3].giftCombineNeedCnt.ToString() + COLOR.NEnd;
        }
        mLabels["FinalSlot"].text = cardList[0].Name;
        mLabels["FinalSlot"].color = COLOR_CARD.GetQualityColor(cardList[0].Quality);
        // The red dot needs all three materials covered at once.
        if (PLAYER.GetItemNum(cardList[1].ID) >= cardList[1].giftCombineNeedCnt && PLAYER.GetItemNum(cardList[2].ID) >= cardList[2].giftCombineNeedCnt && PLAYER.GetItemNum(cardList[3].ID) >= cardList[3].giftCombineNeedCnt)
        {
            transform.Find("Sprite_Exchange/red").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Sprite_Exchange/red").gameObject.SetActive(false);
        }
    }

    void OnCombineClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        // Every entry after index 0 is checked in order, and the first shortfall opens its drop
        // sources and ends the click.
        for (int i = 1; i < cardList.Count; i++)
        {
            Share.CardInfo tempCardInfo = cardList[i];
            if (PLAYER.GetItemNum(tempCardInfo.ID) < tempCardInfo.giftCombineNeedCnt)
            {
                Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
                panel.prevPanel = UI.GetPanel<Panel_ChristmasActivity>();
                panel.Init(tempCardInfo.dropInfo);
                panel.SetVisible(true, false , false);
                return;
            }
        }


        Panel_CombineItem panelCombine = UI.GetPanel<Panel_CombineItem>();
        // Reached only when every material covers at least one exchange, so the maximum passed is
        // at least 1.
        panelCombine.init(GetMaximumMaterialNum(), ConfirmCombineCallBack);
        panelCombine.SetVisible(true, false , false);
     
    }

    void ConfirmCombineCallBack(int num)
    {
        // The player's chosen count goes to the reward card's Convert, and OnConvert handles the
        // reply.
        cardList[0].Convert(num, OnConvert);
    }

    int GetMaximumMaterialNum()
    {
        // Whole exchanges each material allows. For example, holding 7, 5 and 9 against needs of
        // 2, 1 and 3 gives 3, 5 and 3, so the result is 3. Each need count must be non-zero, or
        // the integer division throws.
        int maxNum1 = PLAYER.GetItemNum(cardList[1].ID) / cardList[1].giftCombineNeedCnt;
        int maxNum2 = PLAYER.GetItemNum(cardList[2].ID) / cardList[2].giftCombineNeedCnt;
        int maxNum3 = PLAYER.GetItemNum(cardList[3].ID) / cardList[3].giftCombineNeedCnt;
        return System.Math.Min(maxNum1, System.Math.Min(maxNum2, maxNum3));
    }

    void OnConvert(Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_CONVERSION msg)
    {
        Panel_ChristmasActivity panel = UI.GetPanel<Panel_ChristmasActivity>();
        // The activity panel redraws so the rows pick up the new item counts.
        panel.Invalidate();
    }

}
