/*
 * Shows the reinforcement screen for one equipped item. SelectedIndexID picks an entry in
 * PLAYER.equipSlots, and that instance ID is resolved through PLAYER.invenInvisible to a type ID.
 * Each refresh shows that type's Card data and CardReinforce price, then passes the type ID and
 * slot index to the six slot list items and redraws them. The reinforce button sends the equipped
 * instance ID to the server.
 */
using UnityEngine;
using Share;
using DataProperty;
using System.Collections.Generic;

// 重铸
public class Panel_EquipReInforce : IPanel
{
    /// <summary>
    /// Must be a valid index into PLAYER.equipSlots before opening, because OnInvalidate and the
    /// reinforce request both read that entry directly.
    /// </summary>
    public int SelectedIndexID = -1;
    private const int MaxEquipSlot = 6;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private ListItem_EquipReInforceSlot[] mSlots = new ListItem_EquipReInforceSlot[MaxEquipSlot];

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipReInforce>( this );
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        for (int i = 0; i < MaxEquipSlot; i++)
        {
            // Expects six children under Slot, named ListItem_EquipReInforce1 to
            // ListItem_EquipReInforce6, matching MaxEquipSlot.
            mSlots[i] = transform.FindChild("Slot").FindChild("ListItem_EquipReInforce" + (i + 1)).GetComponent<ListItem_EquipReInforceSlot>();
        }
        UIEventListener.Get(mSprites["ButtonClose"].gameObject).onClick += OnCloseClick;
        UIEventListener.Get(mSprites["ReInforceBtn"].gameObject).onClick += OnReInforceClick;
    }
    protected override void OnOpen()
    {
        Invalidate();
    }
    private void OnCloseClick( GameObject go )
    {
        SetVisible(false);
    }
    private void OnReInforceClick(GameObject go)
    {
        NET.GAME_REQ.Request_ItemReInforce(PLAYER.equipSlots[SelectedIndexID]);
    }

    protected override void OnInvalidate()
    {
        int id = PLAYER.invenInvisible[PLAYER.equipSlots[SelectedIndexID]].type_id;
        UpdateEquipInfo(id);
        for (int i =0; i < MaxEquipSlot; i++)
        {
            mSlots[i].EquipID = id;
            mSlots[i].EquipSlotID = SelectedIndexID;
            mSlots[i].OnInvalidate();
        }
    }
    private void UpdateEquipInfo(int id)
    {
        Data data = DataListManager.inst.GetData("Card", id);
        // Without a Card row, the name, icon, grade and description keep their previous values,
        // while the cost below is still read.
        if (data != null)
        {
            UI.UpdateItemIconSprite(mSprites["Equip"], data.GetString("AtlasName"), data.GetString("icon"));
            mLabels["Equip"].text = data.GetString("ItemName");
            mLabels["GradeVal"].text = data.GetInt("Quality").ToString();
            mLabels["EquipDesVal"].text = data.GetString("Description");
        }
        //装备的费用信息存储在reinforce的prize中
        Data data2 = DataListManager.inst.GetData("CardReinforce", id);
        mLabels["CostVal"].text = data2.GetInt("ReinforcePrice").ToString();
    }
}
