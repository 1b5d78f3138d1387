/*
 * Lists the player's pets and shows three equip slots. Each slot can be locked, empty or occupied,
 * depending on a per-slot check and on the pet at the same position in PLAYER.m_pet_list. OnOpen
 * and OnInvalidate both rebuild the slots and the list. Clicking a slot sends a fight toggle for
 * that pet, and its reply calls Invalidate to redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;
using Util;

public class Panel_PetSelect : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UITable table;

    public Panel_PetSelect()
    { 
    }
    #region Property
    #endregion

    #region Method
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetSelect>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // The table is found by hierarchy path, so renaming "Scroll View/Table" breaks this
        // lookup.
        table = transform.Find("Scroll View/Table").GetComponent<UITable>();

        UIEventListener.Get(mSprites["Exit"].gameObject).onClick = OnClickExit;
        // All three slot icons share one handler, which tells them apart by the digit at the end
        // of the object name.
        UIEventListener.Get(mSprites["Icon1"].gameObject).onClick = OnClickIcon;
        UIEventListener.Get(mSprites["Icon2"].gameObject).onClick = OnClickIcon;
        UIEventListener.Get(mSprites["Icon3"].gameObject).onClick = OnClickIcon;
    }

    protected override void OnOpen()
    {
        UpdateSelPet();
        UpdateItems();
    }

    protected override void OnInvalidate()
    {
        UpdateItems();
        UpdateSelPet();
    }

    /// <summary>
    /// 更新列表
    /// </summary>
    void UpdateItems()
    {
        ClearTable();

        foreach (PetInfoNew p in PLAYER.m_pet_list)
        {
            ListItem_PetItem item = UI.CreateListItem<ListItem_PetItem>(table.transform, Vector3.zero);
            item.Init(p, 0);
        }

        table.Reposition();
    }

    void ClearTable()
    {
        while (table.transform.childCount > 0)
        {
            // Immediate destruction drops childCount within the loop so it can finish.
            UnityEngine.Object.DestroyImmediate(table.transform.GetChild(0).gameObject);
        }
    }

    void UpdateSelPet()
    {
        // 第一个位置
        bool isOpen = Verification.Verify(75, PLAYER.CurrentActor);
        PetInfoNew info = PLAYER.m_pet_list.Count <= 0 ? null : PLAYER.m_pet_list[0];
        CheckOpen(isOpen, mSprites["Icon1"], mSprites["Border1"], mLabels["Unlock1"], 0, info);

        // 第二个位置
        isOpen = Verification.Verify(76, PLAYER.CurrentActor);
        info = PLAYER.m_pet_list.Count <= 1 ? null : PLAYER.m_pet_list[1];
        CheckOpen(isOpen, mSprites["Icon2"], mSprites["Border2"], mLabels["Unlock2"], 1, info);            

        // 第三个位置
        isOpen = Verification.Verify(77, PLAYER.CurrentActor);
        info = PLAYER.m_pet_list.Count <= 2 ? null : PLAYER.m_pet_list[2];
        CheckOpen(isOpen, mSprites["Icon3"], mSprites["Border3"], mLabels["Unlock3"], 2, info);
    }

    /// <summary>
    /// An open slot shows the icon and quality border only for a pet marked IsEquip; otherwise
    /// every widget is hidden. A locked slot shows the unlock text with the level for equipIdx.
    /// Each branch also sets the icon collider, so only an occupied slot takes clicks.
    /// </summary>
    void CheckOpen(bool isOpen, UISprite icon, UISprite border, UILabel label, int equipIdx, PetInfoNew petInfo = null)
    {
        if (isOpen)
        {
            if (petInfo != null && petInfo.IsEquip)
            {
                icon.enabled = true;
                icon.collider.enabled = true;
                UI.UpdateItemIconSprite(icon, petInfo.AtlasName, petInfo.IconName);
                border.enabled = true;
                border.spriteName = petInfo.QualityBorder;
                label.enabled = false;
            }
            else
            {
                icon.enabled = false;
                icon.collider.enabled = false;
                border.enabled = false;
                label.enabled = false;
            }
        }
        else
        {
            string txt = string.Format(TEXT.LABEL("PetUnLock"), PLAYER.GetPetSlotUnlockLevel(equipIdx));
            icon.enabled = false;
            icon.collider.enabled = false;
            border.enabled = false;
            label.enabled = true;
            label.text = txt;
        }
    }

    void OnClickIcon(GameObject go)
    {
        // "Icon2" gives '2', then 2 - 1 = 1, which is the list index. The Count check ignores
        // slots with no pet behind them.
        int idx = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1)) - 1;
        if (PLAYER.m_pet_list.Count > idx)
        {
            PLAYER.m_pet_list[idx].Fighting(false, OnFighting);
        }
    }

    void OnFighting(PKS_ZC_PET_FIGHTING msg)
    {
        Invalidate();
    }

    void OnClickExit(GameObject go)
    {
        SetVisible(false);
    }
    #endregion
}
