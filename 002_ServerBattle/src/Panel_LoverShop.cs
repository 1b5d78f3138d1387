/*
 * Runs a two-tab shop in which each tab maps to a shop object held by PLAYER. Choosing a tab calls
 * SetShop and then Init, which clears the item grid, shows a wait indicator and asks the shop to
 * open with OnRefresh as its callback. OnRefresh releases the wait, lays out the grid by shop ID,
 * creates item rows and repositions them at the end of the frame. While the panel is open,
 * currency updates from PLAYER.RefreshCurrenciesTask refresh the coin label and each row's price
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class Panel_LoverShop : IPanel
{
    /// <summary>
    /// OnOpen uses these values as indexes into mToggles, so Fashion must be the first toggle found
    /// under the panel and Tools the second.
    /// </summary>
    public enum ShopType
    {
        Fashion,
        Tools
    }
    #region 成员变量

    private ShopType mType;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Shop mCurShop;
    UITexture mTexture;
    UIGrid curGrid;
    UIToggle[] mToggles;
    #endregion

    #region 属性
    public IShop Shop
    {
        get { return mCurShop; }
    }
    #endregion

    /// <summary>
    /// Shown again when this panel is closed.
    /// </summary>
    public IPanel mPreviousPanel;

    #region 重写函数
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_LoverShop>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTexture = transform.Find("Texture").GetComponent<UITexture>();
        mTexture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/npc_lihui/soulclergy_b", typeof(Material)) as Material;
        curGrid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        mLabels["Title"].text = TEXT.LABEL("WeddingShopTitle");
        mToggles = transform.GetComponentsInChildren<UIToggle>();
        UIEventListener.Get(mSprites["close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["AddCoin"].gameObject).onClick = OnAddClick;

        SetShowPosition(new Vector2(100, 0));
    }

    public void SetShop(ShopType type)
    {
        mType = type;
        if (mType == ShopType.Fashion)//服装店
            mCurShop = PLAYER.Lover1Shop;
        else if (mType == ShopType.Tools)//道具店
            mCurShop = PLAYER.Lover2Shop;
        // Also stored in the static Panel_ShopSystem.curShop.
        Panel_ShopSystem.curShop = mCurShop;
    }
   
    public void OnTogValueChanged()
    {
        // The selected tab hides its Tog1 label and a deselected tab shows it again; only a
        // selection switches the shop and rebuilds the list.
        if (UIToggle.current.value)
        {
            (UIToggle.current.transform.Find("Tog1").GetComponent<UILabel>()).enabled = false;
            string name = UIToggle.current.transform.gameObject.name;
            if (name.Contains("Tab1"))
                SetShop(ShopType.Fashion);
            else if (name.Contains("Tab2"))
                SetShop(ShopType.Tools);

            Init();
        }
        else
            (UIToggle.current.transform.Find("Tog1").GetComponent<UILabel>()).enabled = true;
    }
    void OnCloseClick(GameObject go)
    {
         SOUND.PlaySound(SOUND_PATH.BtnClick1);

        SetVisible(false, false);
        if (mPreviousPanel != null)
            mPreviousPanel.SetVisible(true, false);
        if (UI.IsPanelVisible<Panel_Resources>())
             UI.SetVisiblePanel<Panel_Resources>(false, false);

         //恢复Toggle的默认状态，下次再进来看见的就不是上一次的状态
         foreach (UIToggle tog in mToggles)
         {
             // A toggle in a group cannot be switched off unless optionCanBeNone is true, so it is
             // enabled only for the reset; OnOpen later selects the tab for mType.
             tog.optionCanBeNone = true;
             tog.value = false;
             tog.optionCanBeNone = false;
         }
    }
    void OnAddClick(GameObject go)
    {
        // Routes the add-currency button by shop ID: 10 to 12 open the fashion purchase panel, 1
        // and 15 the VIP panel, and any other shop the material source panel for its coin, with
        // this panel set as the one to return to.
        if (mCurShop.ID >= 10 && mCurShop.ID <= 12)
        {
            Panel_FashionBuy panel = UI.GetPanel<Panel_FashionBuy>();
            panel.SetVisible(true, false);
        }
        else if(mCurShop.ID == 1 || mCurShop.ID == 15)
        {
            Panel_VIP panel = UI.GetPanel<Panel_VIP>();
            panel.Init(Panel_VIP.State.Normal);
            panel.SetVisible(true, false);
        }
        else
        {
            Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
            panel.prevPanel = this;
            panel.Init(mCurShop.CoinDropInfo);
            panel.SetVisible(true, false);
        }
    }
    protected override void OnOpen()
    {
        mToggles[(int)mType].value = true;
        // Removing before adding keeps a single subscription when the panel is opened repeatedly.
        PLAYER.RefreshCurrenciesTask -= OnRefreshPrice;
        PLAYER.RefreshCurrenciesTask += OnRefreshPrice;
    }
    public void Refresh()
    {
        Init();
    }
    void Init()
    {
        UI.UpdateItemIconSprite(mSprites["Coin"], "CoinAtlas", mCurShop.CurrentCurrenciesType.ToString());
        //防止重新购物刷新的时候其他类型的钱还在读取
        mLabels["Coin"].text = UI.CoinFormat(mCurShop.CurrentCoinCount);
        ClearGrid();
        // The indicator stays up until the shop calls OnRefresh, which releases it.
        UI.Wait(true);
        mCurShop.Open(OnRefresh);
    }
    /// <summary>
    /// 将grid下所有物体销毁
    /// </summary>
    void ClearGrid()
    {
        while (curGrid.transform.childCount > 0)
        {
            // DestroyImmediate removes the child at once, so childCount falls on each pass;
            // deferred destruction would leave the count unchanged and the loop would not end.
            DestroyImmediate(curGrid.transform.GetChild(0).gameObject);
        }
    }
    protected override void OnInvalidate()
    {
        OnRefreshPrice();
    }
    /// <summary>
    /// 刷新各种货币
    /// </summary>
    public void OnRefreshPrice()
    {
        mLabels["Coin"].text = UI.CoinFormat(mCurShop.CurrentCoinCount);
        // Shop 15 fills the grid with ListItem_Shop15 rows, so its rows are not revalidated here.
        if (mCurShop != null && mCurShop.ID != 15)
            foreach (Transform go in curGrid.transform)
            {
                ListItem_Shop script = go.GetComponent<ListItem_Shop>();
                script.Onvalidate();
            }
    }
    void InitGrid()
    {
         
    }

    public void OnRefresh()
    {
        UI.ReleaseWait();
        // The wait is released before this check, so a shop that answers after the panel was
        // hidden leaves no indicator behind.
        if (!gameObject.activeSelf)//面板已经隐藏，停止加载
            return;
        int i = 0;
        if (mCurShop.ID == 15)//情人语录
        {
            curGrid.pivot = UIWidget.Pivot.TopLeft;
            curGrid.cellWidth = 235;
            int totalCount = mCurShop.Goods.Count >= 6 ? mCurShop.Goods.Count : 6;
            // maxPerLine is half the slot count rounded up, with at least six slots: 4 goods give
            // 3 per line and 7 give 4.
            curGrid.maxPerLine = totalCount % 2 != 0 ? totalCount / 2 + 1 : totalCount / 2;
            curGrid.transform.localPosition = new Vector3(-380, 110, 0);
        }
        else if (mCurShop.ID <= 6 || mCurShop.ID >= 13)
        {
            // In this branch only cell width and line length change; pivot and position stay as
            // the grid last had them.
            curGrid.cellWidth = 235;
            int totalCount = mCurShop.Goods.Count >= 6 ? mCurShop.Goods.Count : 6;
            curGrid.maxPerLine = totalCount % 2 != 0 ? totalCount / 2 + 1 : totalCount / 2;
        }
        else
        {
            curGrid.pivot = UIWidget.Pivot.Center;
            curGrid.cellWidth = 245;
            curGrid.maxPerLine = 3;
            curGrid.transform.localPosition = new Vector3(26.76f, 0, 0);
        }
        if (mCurShop.ID != 15)//情人语录没态度所以有特别类型
        {
            for (; i < mCurShop.Goods.Count; ++i)
            {
                ListItem_Shop item = UI.CreateListItem<ListItem_Shop>(curGrid.transform, Vector3.zero);
                item.Init(mCurShop.Goods[i]);
            }
            // Ordinary shops are padded with empty rows, initialised with null, up to six slots.
            for (; i < 6; ++i)
            {
                ListItem_Shop item = UI.CreateListItem<ListItem_Shop>(curGrid.transform, Vector3.zero);
                item.Init(null);
            }
            OnRefreshPrice();
        }
        else
        {
            for (; i < mCurShop.Goods.Count; ++i)
            {
                ListItem_Shop15 item = UI.CreateListItem<ListItem_Shop15>(curGrid.transform, Vector3.zero);
                item.Init(mCurShop.Goods[i]);
            }
            mLabels["Coin"].text = UI.CoinFormat(mCurShop.CurrentCoinCount);
        }
        StartCoroutine(DoGridPos());
    }

    IEnumerator DoGridPos()
    {
        // After the end of the frame in which the rows were created, the scroll view's clip offset
        // and position are reset and the grid is laid out again.
        yield return new WaitForEndOfFrame();
        curGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        curGrid.transform.parent.localPosition = new Vector3(-14, 23, 0);
        curGrid.Reposition();
        // With more than one row, the view centres on the second child.
        if (curGrid.transform.childCount > 1)
        {
            curGrid.GetComponent<UICenterOnChild>().CenterOn(curGrid.transform.GetChild(1));
        }
    }
#endregion
}
