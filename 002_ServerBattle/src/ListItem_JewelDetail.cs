/*
 * Shows one jewel that can be inlaid into an equipment card. Clicking it asks the equipment to
 * fill its first free hole. Awake caches the element maps that Init reads, and Init does nothing
 * for a null jewel. The hole index is also stored on the equipment operation panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

public class ListItem_JewelDetail : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every row: whatever Done holds runs on the next successful icon click.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private CardInfo mEquip;
    private CardInfo mJewel;


    public void Init(CardInfo equip, CardInfo jewel)
    {
        if (jewel != null)
        {
            mEquip = equip;
            mJewel = jewel;

            mLabels["Name"].text = jewel.Name;
            mLabels["Name"].color = COLOR_CARD.GetJewelGradeColor(jewel.Quality, false);
            mLabels["Prop"].text = jewel.JewelPropAddition;
            mLabels["Prop"].color = mLabels["Name"].color;
            mLabels["Count"].text = jewel.CurrentCount.ToString();

            UI.UpdateItemIconSprite(mSprites["Icon"], jewel.AtlasName, jewel.IconName);
            UIEventListener.Get(mSprites["Icon"].gameObject).onClick = OnIconClick;

            UpdateBg();
        }
    }

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
    }

    private void UpdateBg()
    {
        if (mJewel == null)
        {
            mSprites["IconBg"].spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["IconBg"], mJewel);
        }
    }

    private void OnIconClick(GameObject go)
    {
        bool half = false;
        // -1 means no free hole, so the click does nothing at all.
        int idx = mEquip.GetEmptyHole(out half);
        if (idx != -1)
        {
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
            SOUND.PlaySound("Sound/system/forge_loop");
            mEquip.Assembly(mJewel, half, idx, OnAssembly);

            // Half holes are indexed after the full jewel list: idx 1 with 3 jewels in jewelList
            // gives 4.
            int scrollIndex = idx;
            if (half)
            {
                scrollIndex += mEquip.jewelList.Count;
            }
            UI.GetPanel<Panel_EquipOperation>().JewelScrollIndex = scrollIndex;
        }

    }

    private void OnAssembly(Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_MOSAIC msg)
    {
        if (msg.Result == 0)
        {
        }
    }
}
