/*
 * Shows the family dungeon stages in ascending id order and the number of fights left, and sells
 * extra fights. Init fills the grid by reusing its existing children in position order, creates
 * rows only when there are more stages than children, and hides any rows left over. OnAddClick
 * works out how many purchases remain and what the next one costs. It stores whether the diamonds
 * cover that cost in mIsDiamondEnough, which the confirm callback OnBuyConfirm reads afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of family dungeon stages, each with its state; also buys more
/// fights when none are left.
/// </summary>
public class Panel_FamilyDungeonItem : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid mGrid;
    /// <summary>
    /// Set by OnAddClick when the purchase box opens and read by OnBuyConfirm, so the check uses
    /// the diamond balance at the moment of the click.
    /// </summary>
    private bool mIsDiamondEnough;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyDungeonItem>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnAddClick;
    }

    protected override void OnOpen()
    {
        Init();
    }

    /// <summary>Lays out the stages in order with their state.</summary>
    public void Init()
    {
        // The dictionary keys are copied and sorted so the rows follow stage id order; for
        // example, ids 3, 1, 2 give rows 1, 2, 3.
        List<int> ids = new List<int>(FamilyDungeonManager.Inst.Infos.Keys);
        ids.Sort();
        int index = 0;
        foreach (int id in ids)
        {
            // Reuses the child at the same position, or creates one if the grid is short; with 5
            // children and 3 stages, rows 0 to 2 are reused and 3 to 4 are hidden by the loop
            // below.
            ListItem_FamilyDungeonItem item = index < mGrid.transform.childCount
                ? mGrid.transform.GetChild(index).GetComponent<ListItem_FamilyDungeonItem>()
                : UI.CreateListItem<ListItem_FamilyDungeonItem>(mGrid.transform, Vector3.zero);
            item.gameObject.SetActive(true);
            item.OnInvalidate(PLAYER.GetDungeonInfo(id), index);
            index++;
        }
        // Continues from the index where the stage loop stopped, so only the surplus rows are
        // hidden.
        for (; index < mGrid.transform.childCount; index++)
            mGrid.transform.GetChild(index).gameObject.SetActive(false);
        mGrid.Reposition();
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyDungeonBuyFreq);
        mLabels["Count"].text = PLAYER.Currrencise[CurrenciesType.FamilyDungeon].ToString();
    }

    /// <summary>Buys more fights, for diamonds, while the VIP level allows it.</summary>
    public void OnAddClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyDungeonBuyFreq);
        // Purchases still allowed are the VIP allowance minus the purchases made; for example, an
        // allowance of 5 with 2 bought leaves 3, and 0 or less goes to the second box.
        int buy = PLAYER.CurrentActorInfo.VIPData.GetInt("FamilyDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq];
        int need = 0;
        string text = string.Empty;
        // The price row is looked up by the number of the next purchase (bought + 1); if there is
        // no row, need stays 0 and the text stays empty.
        var cost = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq] + 1);
        if (cost != null)
        {
            need = cost.GetInt("Family");
            text = string.Format(TEXT.MESSAGE("FamilyDungeonBuy"), need);
        }
        mIsDiamondEnough = PLAYER.Currrencise[CurrenciesType.Diamond] >= need;
        // With no purchases left, the player gets the pay box instead of a price.
        if (buy > 0)
            UI.MessageBoxInfo1(text, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", OnBuyConfirm);
        else
            UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack);
    }

    private void OnBuyConfirm(bool isYes)
    {
        if (!isYes)
            return;
        if (mIsDiamondEnough)
            NET.GAME_REQ.Request_FamilyDungeonFreBuy();
        else
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
    }

    private void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
