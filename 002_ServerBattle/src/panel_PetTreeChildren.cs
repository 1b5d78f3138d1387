/*
 * Hosts seven pet sub-panels found by name under this panel, each given this host through Init.
 * Each Open method makes the host visible when needed, then forwards its arguments to one
 * sub-panel; OpenMatBuy forwards without changing the host's visibility. CheckPetPanel reports
 * whether the getter, hatch, bookshelf, preview, combine-book or description sub-panel is active.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;
using Util;

public class Panel_PetTreeChildren : IPanel 
{
    Panel_PetGet getPetPanel;
    Panel_PetHatch petHatchPanel;  
    Panel_PetBookShelf bookShelfPanel;
    Panel_PetDescription desPanel;
    Panel_PetCombineBook combineBookPanel;
    Panel_PetMatBuy buyMatPanel;
    Panel_PetPreview previewPanel;

    public Panel_PetTreeChildren()
    {
    }
    #region Method

    public void OpenGetPetPanel(IPetInfo petInfo, Vector3 pos)
    {
        if (!IsVisible())
            SetVisible(true);

        getPetPanel.Open(petInfo, pos);
    }

    /// <summary>
    /// Refreshes the getter sub-panel's material, aptitude, money and button state in place,
    /// without reopening it.
    /// </summary>
    public void RefreshGetPetPanel()
    {
        // 材料
        getPetPanel.RefreshMaterial();
        // 悟性
        getPetPanel.RefreshVirtue();
        // 金钱
        getPetPanel.RefreshCoin();
        // btn 状态
        getPetPanel.RefreshGetBtn();
    }

    public void OpenPetHatch(IPetInfo prevPet, IPetInfo curPet, ListItem_PetHuanHua petHhItem)
    {
        if (!IsVisible())
            SetVisible(true);

        petHatchPanel.Open(prevPet, curPet, petHhItem );
    }

    public void OpenBookshelf(Dictionary<int, IAbiltyBook> bookDic)
    {
        if (!IsVisible())
            SetVisible(true);

        bookShelfPanel.Open(bookDic);
    }

    public void OpenCombineBook(IAbiltyBook book, ListItem_PetNodeBook selectedBookTCom)
    {
        if (!IsVisible())
            SetVisible(true);

        combineBookPanel.Open(book, selectedBookTCom);
    }

    public void OpenDescription(string title, string content)
    {
        if (!IsVisible())
            SetVisible(true);

        desPanel.Open(title, content);
    }

    public void OpenPreview(IPetInfo petInfo)
    {
        if (!IsVisible())
            SetVisible(true);

        previewPanel.Open(petInfo);
    }

    public void OpenMatBuy(IGoods goods, int needCount)
    {
        buyMatPanel.Open(goods, needCount);
    }

    // 孵化界面需要数据更新
    public void UpdateHatchPanel()
    {
        // 材料
        petHatchPanel.UpdateMaterial();
    }

    #endregion
    #region Property
    /// <summary>
    /// Reads the UIPanel depth each time it is accessed.
    /// </summary>
    public int Depth { get { return GetComponent<UIPanel>().depth; } }
    #endregion

    /// <summary>
    /// Each sub-panel is found by its child name, so a rename in the hierarchy breaks the lookup
    /// here.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetTreeChildren>(this);

        getPetPanel = transform.Find("Panel_PetGet").GetComponent<Panel_PetGet>();
        getPetPanel.Init(this);

        petHatchPanel = transform.Find("Panel_PetHatch").GetComponent<Panel_PetHatch>();
        petHatchPanel.Init(this);

        bookShelfPanel = transform.Find("Panel_PetBookShelf").GetComponent<Panel_PetBookShelf>();
        bookShelfPanel.Init(this);

        combineBookPanel = transform.Find("Panel_PetCombineBook").GetComponent<Panel_PetCombineBook>();
        combineBookPanel.Init(this);

        desPanel = transform.Find("Panel_PetDescription").GetComponent<Panel_PetDescription>();
        desPanel.Init(this);

        previewPanel = transform.Find("Panel_PetPreview").GetComponent<Panel_PetPreview>();
        previewPanel.Init(this);

        buyMatPanel = transform.Find("Panel_PetMatBuy").GetComponent<Panel_PetMatBuy>();
        buyMatPanel.Init(this);
    }

    /// <summary>
    /// 子界面是否打开
    /// </summary>
    /// <returns></returns>
    public bool CheckPetPanel()
    {
        // The material purchase sub-panel is not part of this check.
        if (getPetPanel.gameObject.activeSelf || petHatchPanel.gameObject.activeSelf || bookShelfPanel.gameObject.activeSelf || previewPanel.gameObject.activeSelf || combineBookPanel.gameObject.activeSelf || desPanel.gameObject.activeSelf)
            return true;
        return false;
    }
}
