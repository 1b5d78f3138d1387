using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

/// <summary>
/// Alchemy (reinforce) of the item worn in SelectedIndexID: "Left" holds its six reinforce slots
/// (ListItem_EquipReInforceSlot), "Right" the item and the reinforce button, mDetail the detail of
/// the slot a player clicked (filled from MaterialData, NatureData and ReInforceData by the slot),
/// and "Res" the item before (OriginItemID) and after (NewItemID) a reinforce.
/// </summary>
public class Panel_EquipReInforceLeft : IPanel
{
    const int MaxEquipSlot = 6;

    /// <summary>Runs when the panel closes, so the main menu can update its marks.</summary>
    public static event Action CloseEvent;

    public int SelectedIndexID = -1;
    public int OffsetX = -200;
    public int OffsetY = 0;
    public int OffsetXR = 160;
    public int OffsetYR = 0;

    public Transform mDetail;
    public Data MaterialData;
    public Data NatureData;
    public Data ReInforceData;
    public int SlotID = -1;
    public int EquipSlotID = -1;
    public ListItem_EquipReInforceSlot.STATUS Status;
    public int OriginItemID;
    public int NewItemID;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    ListItem_EquipReInforceSlot[] mSlots = new ListItem_EquipReInforceSlot[MaxEquipSlot];
    Transform mRes;
    GameObject mReinforceEff;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipReInforceLeft>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        for (int i = 0; i < MaxEquipSlot; i++)
        {
            mSlots[i] = transform.Find("Left/Slot/ListItem_EquipReInforce" + (i + 1)).GetComponent<ListItem_EquipReInforceSlot>();
        }
        mDetail = transform.Find("Detail");
        mDetail.gameObject.SetActive(false);
        mRes = transform.Find("Res");
        mRes.gameObject.SetActive(false);
        mReinforceEff = transform.Find("Right/Eff_Reinforce").gameObject;
        mReinforceEff.SetActive(false);
        UIEventListener.Get(mSprites["ButtonClose"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["ReInforceBtn"].gameObject).onClick = OnReInforceClick;
        UIEventListener.Get(mSprites["ResClose"].gameObject).onClick = OnResCloseClick;
    }

    protected override void OnOpen()
    {
        Invalidate();
    }

    protected override void OnClose()
    {
        if (CloseEvent != null)
            CloseEvent();
    }

    protected override void OnInvalidate()
    {
        Share.CardInfo card = PLAYER.GetEquippedCard(SelectedIndexID);
        if (card == null)
            return;
        UI.UpdateItemIconSprite(mSprites["EquipIcon"], card.AtlasName, card.IconName);
        mLabels["EquipName"].text = card.Name;
        for (int i = 0; i < MaxEquipSlot; i++)
        {
            mSlots[i].EquipID = card.type_id;
            mSlots[i].EquipSlotID = SelectedIndexID;
            mSlots[i].OnInvalidate();
        }
    }

    /// <summary>Shows the clicked slot: the material it needs and the stat it gives.</summary>
    public void InitDetail()
    {
        if (MaterialData != null)
        {
            UI.UpdateItemIconSprite(mSprites["DetailIcon"], MaterialData.GetString("AtlasName"), MaterialData.GetString("icon"));
            mLabels["DetailMaterial"].text = MaterialData.GetString("ItemName") + " x" + PLAYER.GetItemNum(MaterialData.ID);
        }
        mLabels["DetailNature"].text = NatureData == null ? string.Empty : NatureData.GetString("NameCN");
        mLabels["DetailState"].text = TEXT.LABEL("ReInforceState" + (int)Status);
    }

    /// <summary>The detail pops in with a short scale tween.</summary>
    public void PlayAnim()
    {
        mDetail.localScale = Vector3.one * 0.8f;
        TweenScale.Begin(mDetail.gameObject, 0.15f, Vector3.one);
    }

    public void PlayItemReinforceEFF()
    {
        mReinforceEff.SetActive(false);
        mReinforceEff.SetActive(true);
    }

    /// <summary>Fills the before/after view from OriginItemID and NewItemID.</summary>
    public void InitRes()
    {
        ShowResItem("Origin", OriginItemID);
        ShowResItem("New", NewItemID);
    }

    void ShowResItem(string side, int itemID)
    {
        Data data = DataListManager.inst.GetData("Card", itemID);
        if (data == null)
            return;
        UI.UpdateItemIconSprite(mSprites[side + "Icon"], data.GetString("AtlasName"), data.GetString("icon"));
        mLabels[side + "Name"].text = data.GetString("ItemName");
    }

    /// <summary>Shows the before/after view once the reinforce effect had time to play.</summary>
    public void OpenRes(float delay)
    {
        StartCoroutine(DelayOpenRes(delay));
    }

    IEnumerator DelayOpenRes(float delay)
    {
        yield return new WaitForSeconds(delay);
        mRes.gameObject.SetActive(true);
        Invalidate();
    }

    void OnReInforceClick(GameObject go)
    {
        if (SelectedIndexID < 0 || PLAYER.equipSlots[SelectedIndexID] == 0)
            return;
        NET.GAME_REQ.Request_ItemReInforce(PLAYER.equipSlots[SelectedIndexID]);
    }

    void OnResCloseClick(GameObject go)
    {
        mRes.gameObject.SetActive(false);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }
}
