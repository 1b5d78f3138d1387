/*
 * Init caches the labels and sprites and wires the buttons, leaving the dialog hidden. Open keeps
 * the book and the tree node it came from, shows the dialog and fills it through Invalidate. A
 * combine click checks the materials again and hands OnCombine to INeedMaterial.Combine; when that
 * callback runs, the node is refreshed and the dialog is hidden. Book, Combine and Close read the
 * same book field, so Open must come before them.
 */
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Dialog that makes an ability book from its materials, hosted by Panel_PetTreeChildren; Init
/// must run before Open. The book selected on the tree is refreshed after a successful combine.
/// </summary>
public class Panel_PetCombineBook : MonoBehaviour
{
    private Panel_PetTreeChildren parentPanel;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private IAbiltyBook book;
    private ListItem_PetNodeBook selectedBookTCom;

    public void Open(IAbiltyBook book, ListItem_PetNodeBook selectedBookTCom)
    {
        this.book = book;
        this.selectedBookTCom = selectedBookTCom;
        gameObject.SetActive(true);
        Invalidate();
    }

    void Invalidate()
    {
        INeedMaterial need = book.Book;
        // When the Card table has no row for BookID, the name and icon keep whatever they showed
        // before.
        DataProperty.Data bookData = DataProperty.DataListManager.inst.GetData("Card", book.BookID);
        if (bookData != null)
        {
            mLabels["Name"].text = bookData.GetString("ItemName");
            UI.UpdateItemIconSprite(mSprites["Icon"], bookData.GetString("AtlasName"), bookData.GetString("icon"));
        }
        // Holding 3 of 5 materials shows "3/5"; with no material data the label is empty.
        mLabels["Count"].text = need == null ? string.Empty : need.CurrentCount + "/" + need.NeedCount;
        bool canCombine = need != null && need.CanCombine;
        // Only the button's look changes; a gray button can still be clicked.
        mSprites["Combine"].spriteName = canCombine ? "Btn_Green" : "Btn_Gray";
    }

    public void Init(Panel_PetTreeChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnCombineBtnClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;
    }

    private void OnCombineBtnClick(GameObject go)
    {
        INeedMaterial need = book.Book;
        // Checked again here because the gray button still raises the click.
        if (need == null || !need.CanCombine)
        {
            // The message is shown three depth steps above the host panel.
            UI.FloatingBox(TEXT.MESSAGE("MaterialNotEnough"), parentPanel.Depth + 3);
            return;
        }
        // The dialog stays open until the answer reaches OnCombine.
        need.Combine(OnCombine);
    }

    private void OnCombine(PKS_ZC_ITEM_COMBIN msg)
    {
        // Open accepts a null node; then the dialog is only hidden.
        if (selectedBookTCom != null)
            selectedBookTCom.Invalidate();
        gameObject.SetActive(false);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
