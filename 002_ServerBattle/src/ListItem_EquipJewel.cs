/*
 * Drives one row of an equipment jewel list: it shows a socketed jewel with its name, property,
 * grade color and icon, or an empty or locked slot. Init fills or clears the row, and SetTipText
 * or SetBuyHoleTipText can then switch it to a lock display. Clicking the icon asks the equipment
 * to remove the jewel at mIndex. On a buy row, a click checks diamonds, asks for confirmation and
 * calls Punch with the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_EquipJewel : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Share.CardInfo mEquip;
    private Share.CardInfo mJewel;
    /// <summary>
    /// Slot index used for Punch and Disassembly; the purchase cost is looked up at mIndex + 1.
    /// </summary>
    private int mIndex;
    private bool mIsVIPHole;
    private int diamond;

    public void Init(Share.CardInfo equip, Share.CardInfo jewel, int index, bool isVIPHole, int totalSlotIndex = -1)
    {
        mEquip = equip;
        if (jewel != null)
        {
            mJewel = jewel;
            mIndex = index;
            mIsVIPHole = isVIPHole;
            mLabels["Name"].text = jewel.Name;
            mLabels["Name"].color = COLOR_CARD.GetJewelGradeColor(jewel.Quality, true);
            mLabels["Prop"].text = jewel.JewelPropAddition;
            mLabels["Prop"].color = mLabels["Name"].color;

            mLabels["Text"].text = string.Empty;
            mSprites["Diamond"].enabled = false;

            UI.UpdateItemIconSprite(mSprites["Icon"], jewel.AtlasName, jewel.IconName);
            UIEventListener.Get(mSprites["Icon"].gameObject).onClick = OnIconClick;

            // Plays a short burst on the icon when this slot's total index matches the operation
            // panel's scroll index. A value of -1 turns this off, and the effect is destroyed
            // after 1.5 seconds.
            if(UI.GetPanel<Panel_EquipOperation>().JewelScrollIndex == totalSlotIndex && totalSlotIndex != -1)
            {
                GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/equip_xiangqian_Bomb", mSprites["Icon"].transform);
                effect.transform.localPosition = new Vector3(70, 0, 0);
                effect.transform.localScale = Vector3.one;
                Destroy(effect, 1.5f);
            }
        }
        else
        {
            // An empty slot clears all text and hides the icon and the diamond.
            mIndex = index;
            mLabels["Name"].text = string.Empty;
            mLabels["Prop"].text = string.Empty;
            mLabels["Text"].text = string.Empty;
            mSprites["Icon"].enabled = false;
            mSprites["Diamond"].enabled = false;
        }
        UpdateBg();
    }

    public void SetTipText(string text)
    {
        mSprites["Icon"].enabled = true;
        mSprites["Icon"].spriteName = "lock";
        mSprites["Icon"].SetDimensions(42, 47);
        mLabels["Text"].text = text;
        mSprites["Diamond"].enabled = false;
        // Disabling the collider stops clicks on the lock icon.
        mSprites["Icon"].transform.collider.enabled = false;
    }

    public void SetBuyHoleTipText()
    {
        mSprites["Icon"].enabled = true;
        mSprites["Icon"].spriteName = "lock";
        mSprites["Icon"].SetDimensions(42, 47);
        mSprites["Icon"].transform.collider.enabled = false;
        UIEventListener.Get(this.gameObject).onClick = OnPunchClick;
        diamond = mEquip.CostByHoleIdx(mIndex + 1);
        // The message splits on '_' into the text before and after the diamond icon.
        string[] textList = TEXT.MESSAGE("VIPHolePrice").Split('_');

        //设置文字
        string space = "        ";          //占位符
        Vector2 spaceSize = NGUIText.CalculatePrintedSize(space);
        mLabels["Text"].text = "[3f3b38]"+textList[0] + diamond + "[-]";
        // The diamond x position is the printed width of the first part plus half the spacer,
        // offset by the label's position. The spacer is then appended so the icon sits in that
        // gap.
        Vector3 dmPos = NGUIText.CalculatePrintedSize(mLabels["Text"].text) + spaceSize * 0.5f + (Vector2)mLabels["Text"].transform.localPosition;
        mSprites["Diamond"].enabled = true;

        //设置钻石
        mSprites["Diamond"].transform.localPosition = Vector3.right * dmPos.x;
        mLabels["Text"].text += "[3f3b38]" + space + textList[1] + "[-]";
    }

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    private void UpdateBg()
    {
        if (mJewel == null)
            mSprites["IconBg"].spriteName = "white";
        else
            PLAYER.UpdateItemEdge(mSprites["IconBg"], mJewel);
    }

    private void OnPunchClick(GameObject go)
    {
        string msg = string.Format(TEXT.MESSAGE("BuyVIPHole"), diamond);
        // The purchase is refused with a message when the player's diamonds are below the slot
        // cost.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] < diamond)
        {
            UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"), 99, default(Color), 400);
        }
        else
        {
            UI.MessageBoxInfo1(msg, "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallback, null);
        }
    }

    private void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            mEquip.Punch(mIndex, OnPunch);
        }
    }

    private void OnPunch(Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_PUNCH msg)
    {
        if (msg.Result == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("JewelPunSuccess"), 99, default(Color), 400);
        }
    }

    private void OnIconClick(GameObject go)
    {
        SOUND.PlaySound("Sound/system/pickup");
        mEquip.Disassembly(mIsVIPHole, mIndex, OnDisassembly);
    }

    private void OnDisassembly(Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_EXCISE msg)
    {
        if (msg.Result == 0)
        {
        }
    }
}
