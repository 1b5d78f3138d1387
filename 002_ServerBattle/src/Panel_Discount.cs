/*
 * Drives a four-page discount panel in which each page is a child of PageRoot named "1" to "4".
 * OnAwake builds name-keyed label and sprite lookups and finds PageRoot, so it must run before
 * Init. Init activates only the matching page child and fills it from VIPManager, GiftPackManager
 * and data tables. OnOpen then lays out that page's grids. Reward grids are rebuilt through the
 * static CreateRewardList. Buttons on pages 1, 3 and 4 hide this panel and open the VIP panel in
 * its Normal state.
 */
using UnityEngine;
using System.Collections;
using DataProperty;
using System.Collections.Generic;
using Share;

// 优惠大厅逻辑处理，包括折扣商品显示，以及首冲、月卡界面显示。

public class Panel_Discount : IPanel
{
    /// <summary>
    /// Filled in OnAwake and keyed by element name; indexing a name that is absent throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private Transform pageRoot;
    /// <summary>
    /// The page string last passed to Init; OnOpen reads it to pick which grids to lay out, and
    /// does nothing while it is null or unmatched.
    /// </summary>
    private string curPage;

    public Panel_Discount() { }

    /// <summary> 初始化整体界面 </summary>
    /// <param name="page"> 显示第几页 </param>
    public void Init(string page)
    {
        curPage = page;
        // Children whose name equals page are shown and all others hidden, so an unknown page
        // hides every child and the switch below fills nothing.
        foreach (Transform child in pageRoot)
        {
            if (page == child.name)
                child.gameObject.SetActive(true);
            else
                child.gameObject.SetActive(false);
        }
      
        switch (page)
        {
            case "1":
                ShowPage1();
                break;
            case "2":
                ShowPage2();
                break;
            case "3":
                ShowPage3();
                break;
            case "4":
                ShowPage4();
                break;
        }
    }

    /// <summary>
    /// Lays out the grids of the page chosen by Init. On page 4 it also takes giftPackList index 5
    /// as GiftPack6 and starts DoSVPos with that pack's TargetIdx.
    /// </summary>
    protected override void OnOpen()
    {
        Transform trans;
        switch (curPage)
        {
            case "1":
                trans = pageRoot.Find("1/grid2");
                trans.GetComponent<UIGrid>().Reposition();                    
                trans = pageRoot.Find("1/grid3");
                trans.GetComponent<UIGrid>().Reposition();   
                break;
            case "2":
                trans = pageRoot.Find("2/grid");
                trans.GetComponent<UIGrid>().Reposition();
                break;
            case "3":
                trans = pageRoot.Find("3/grid");
                trans.GetComponent<UIGrid>().Reposition(); 
                break;
            case "4":
                trans = pageRoot.Find("4/ScrollView/grid");
                trans.GetComponent<UIGrid>().Reposition();
                GiftPack6 giftPack6 = (GiftPack6)GiftPackManager.giftPackList[5];
                StartCoroutine(DoSVPos(giftPack6.TargetIdx, trans.GetComponent<UIGrid>()));
                break;
        }
    }
	
	// 显示首冲界面
    private void ShowPage1()
    {
        // RechargeItems index 13 supplies the cost and diamond count shown here, and
        // WeekCardDiamondPerDay fills the second placeholder.
        mLabels["TitleP11"].text = string.Format(TEXT.MESSAGE("FirstRecharge"), VIPManager.Inst.RechargeItems[13].Cost);
        mLabels["TitleP12"].text = string.Format(TEXT.MESSAGE("WeekCardReward"), VIPManager.Inst.RechargeItems[13].Diamond, VIPManager.Inst.WeekCardDiamondPerDay);
        // Row 1 of the FirstRecharge table supplies the total-value and original-price text.
        Data data = DataListManager.inst.GetData("FirstRecharge", 1);
        mLabels["TitleP13Value"].text = data.GetString("TotalValue"); 
        mLabels["OriginCostValue"].text = data.GetString("OriginPrice");

        // grid1 holds a single money item, created on the first call and reused on later calls.
        Transform grid = pageRoot.Find("1/grid1");
        ListItem_ItemNew itemMoney = grid.childCount > 0 ? grid.GetChild(0).GetComponent<ListItem_ItemNew>() : UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
        itemMoney.inPackage = false;
        // The item is initialised on every call, whether it was just created or reused.
        itemMoney.Init(4, 0, false);
        grid.GetComponent<UIGrid>().Reposition();

        grid = pageRoot.Find("1/grid2");
        // grid2 is filled only while it is empty, so the VIP[1] rewards are built once and kept on
        // later calls.
        if (grid.childCount == 0)
        {
            CreateRewardList(grid,VIPManager.Inst.VIP[1].Rewards,true);
            foreach (Transform child in grid)
                ZooUtil.ChangeLayersRecursively(child, "UI");
            grid.GetComponent<UIGrid>().Reposition();
        }

        grid = pageRoot.Find("1/grid3");
        // giftPackList index 0 is cast to GiftPack1; its rewards fill grid3 once, and its State
        // sets the button below.
        GiftPack1 giftPack1 = (GiftPack1)GiftPackManager.giftPackList[0];
        if (grid.childCount == 0)
        {
            CreateRewardList(grid, giftPack1.rewardList, true);
            foreach (Transform child in grid)
                ZooUtil.ChangeLayersRecursively(child, "UI");
            grid.GetComponent<UIGrid>().Reposition();
        }

        // Assigned with = so repeated ShowPage1 calls replace the handler instead of stacking it.
        UIEventListener.Get(mSprites["P1Btn"].gameObject).onClick = OnP1BtnClick;
        // State 0 gives a clickable green button, state 1 a gray button with its collider off, and
        // any other value hides the button.
        if (giftPack1.State == 0)
        {
            mSprites["P1Btn"].collider.enabled = true;
            mSprites["P1Btn"].spriteName = "tip_btn_green";
            mLabels["P1Btn"].effectColor = COLOR.EffColor_Green;
        }
        else if (giftPack1.State == 1)
        {
            mSprites["P1Btn"].collider.enabled = false;
            mSprites["P1Btn"].spriteName = "btn_new_gray";
            mLabels["P1Btn"].effectColor = COLOR.EffColor_Gray;
        }
        else
            mSprites["P1Btn"].gameObject.SetActive(false);
    }
	
	// 跳转到VIP界面
    private void OnP1BtnClick(GameObject go)
    {
        // Hides this panel first, then initialises the VIP panel in Normal state and shows it.
        SetVisible(false, false, false);
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true, false, false);
    }

    private void ShowPage2()
    {
        Transform grid = pageRoot.Find("2/grid");
        int count = grid.childCount;
        GiftPack3 giftPack3 = (GiftPack3)GiftPackManager.giftPackList[2];
        giftPack3.Refresh();		// 刷新每日折扣商品，确定商品以及折扣
		
        // Existing children are reused by index and only the missing ones are created; children
        // beyond giftList.Count are not touched here.
        for (int i = 0; i < giftPack3.giftList.Count; ++i)
        {
            ListItem_Discount item = null;
            if (i < count)
                item = grid.transform.GetChild(i).GetComponent<ListItem_Discount>();
            else
                item = UI.CreateListItem<ListItem_Discount>(grid.transform, Vector3.zero);
            item.gameObject.SetActive(true);
            item.Init(giftPack3, i);
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    private void ShowPage3()
    {
        // RechargeItems index 1 supplies the month-card cost, diamond count, total value and
        // original price, and MonthCardDiamondPerDay fills the third title.
        mLabels["TitleP31"].text = string.Format(TEXT.MESSAGE("MonthCardReward1"), VIPManager.Inst.RechargeItems[1].Cost);
        mLabels["TitleP32"].text = string.Format(TEXT.MESSAGE("MonthCardReward2"), VIPManager.Inst.RechargeItems[1].Diamond);
        mLabels["TitleP33"].text = string.Format(TEXT.MESSAGE("MonthCardReward3"), VIPManager.Inst.MonthCardDiamondPerDay);
        mLabels["TitleP34Value"].text = VIPManager.Inst.RechargeItems[1].data.GetString("TotalValue");
        mLabels["TitleP36Value"].text = VIPManager.Inst.RechargeItems[1].data.GetString("OriginPrice");
        // The button text is a yuan sign followed by the cost.
        mLabels["P3Btn"].text = "¥" + VIPManager.Inst.RechargeItems[1].Cost;

        Transform grid = pageRoot.Find("3/grid");
        
        // The reward grid is built only once, while empty.
        if (grid.childCount == 0)
        {
            GiftPack6 giftPack6 = (GiftPack6)GiftPackManager.giftPackList[5];
            int c = giftPack6.AlreadyPay;
            List<PLAYER.RewardInfo> list = new List<PLAYER.RewardInfo>();
            foreach (Data item in giftPack6.giftList)
            {
                // Keeps rows whose Money is above AlreadyPay and at most 30 above it. With
                // AlreadyPay 60, rows with Money 61 to 90 are kept, while rows with 60 or 91 are
                // skipped. Each kept row's Reward string is split on '|', so one row can add
                // several rewards.
                if (item.GetInt("Money") > c && item.GetInt("Money") <= c + 30)
                {
                    string[] rewardStrs = item.GetString("Reward").Split('|');
                    foreach (string rewardStr in rewardStrs)
                    {
                        list.Add(PLAYER.ParseReward(rewardStr));
                    }
                }
            }
            // This grid is not repositioned here; OnOpen repositions 3/grid.
            CreateRewardList(grid, list, true);
            foreach (Transform child in grid)
                ZooUtil.ChangeLayersRecursively(child, "UI");
        }

        UIEventListener.Get(mSprites["P3Btn"].gameObject).onClick = OnP3BtnClick;
    }

    private void OnP3BtnClick(GameObject go)
    {
        SetVisible(false, false, false);
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true, false, false);
    }
	
	/// <summary>
	///  限免专区刷新充值数据
	/// </summary>
    private void ShowPage4()
    {
        GiftPack6 giftPack6 = (GiftPack6)GiftPackManager.giftPackList[5];
        // Refresh runs before TotalValue and giftList are read.
        giftPack6.Refresh();
		
		// 总价
        mLabels["TitleP42"].text = TEXT.MESSAGE("TotalValue") + giftPack6.TotalValue;
        // The Buy button reuses OnP3BtnClick, so it also opens the VIP panel.
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnP3BtnClick;

		// 每个商品
        Transform grid = pageRoot.Find("4/ScrollView/grid");
        int count = grid.childCount;
        int i = 0;
        for (; i < giftPack6.giftList.Count; ++i)
        {
            ListItem_Discount item = null;
            if (i < count)
                item = grid.transform.GetChild(i).GetComponent<ListItem_Discount>();
            else
                item = UI.CreateListItem<ListItem_Discount>(grid.transform, Vector3.zero);
            item.gameObject.SetActive(true);
            item.Init(giftPack6, i);
        }
		
        // Hides children left over from a longer earlier list. With 5 existing children and 3
        // gifts, children 3 and 4 are deactivated.
        for (int j = i; j < count; j++)
        {
            grid.transform.GetChild(j).gameObject.SetActive(false);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
	
	/// <summary>
	///  置顶当前正在进行的优惠商品 
	/// </summary>
    IEnumerator DoSVPos(int targetIndex, UIGrid grid)
    {
        Transform scroll = pageRoot.Find("4/ScrollView");
        scroll.GetComponent<UIScrollView>().ResetPosition();

        yield return new WaitForEndOfFrame();

        if (targetIndex > 0)
        {
            scroll.GetComponent<UIPanel>().clipOffset += -Vector2.up * targetIndex * grid.cellHeight;
            Vector3 locPos = scroll.localPosition;
            // y starts from the fixed value -44.1, so the result does not depend on the current
            // position.
            locPos.y = -44.1f;
            locPos.y = locPos.y + targetIndex * grid.cellHeight;
            scroll.localPosition = locPos;

            yield return new WaitForEndOfFrame();

            scroll.GetComponent<UIScrollView>().Scroll(0.01f);

            yield return new WaitForEndOfFrame();
        }
    }
	
	/// <summary>
	///  创建奖物品列表 
	/// </summary>
    public static void CreateRewardList(Transform grid, List<PLAYER.RewardInfo> rewardList, bool isEff = true)
    {
        // DestroyImmediate lowers childCount at once, which this loop needs to end; the emptied
        // grid also lets GetChild(i) below be the item just created.
        while (grid.childCount > 0)
            DestroyImmediate(grid.GetChild(0).gameObject);

        for (int i = 0; i < rewardList.Count; ++i)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            grid.transform.GetChild(i).gameObject.SetActive(true);
            if (rewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP)
            {
                // int.Parse throws FormatException for a non-numeric ID.
                int id = int.Parse(rewardList[i].ID);
                // IDs below 1000 use the id and count overload. IDs strictly between 40000000 and
                // 50000000 become pets. Anything else becomes a card, so 500 takes the first
                // branch, 45000000 the pet branch, and 1000 or 40000000 the card branch.
                if (id < 1000)
                    item.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num), true);
                else if (id > 40000000 && id < 50000000)
                {
                    PetInfo info = new PetInfo(rewardList[i].DataInfo);
                    item.inPackage = false;
                    item.Init(info, ZALVEROUtil.ToInt(rewardList[i].Num));
                    if (isEff)
                        item.setEff(true, "UI_Overstory");
                }
                else
                {
                    CardInfo info = new CardInfo(rewardList[i].DataInfo);
                    info.CurrentCount = ZALVEROUtil.ToInt(rewardList[i].Num);
                    item.inPackage = false;
                    item.Init(info, false, false, true);
                    item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                    if (isEff)
                        item.setEff(false, "UI_Overstory");
                }
            }
            else
            {		// 装备类型
                // The converted ID is written back into the caller's list entry before the Card
                // table lookup.
                rewardList[i].ID = PLAYER.ParseCardIDByJob(rewardList[i].ID);
                Data data = DataListManager.inst.GetData("Card", int.Parse(rewardList[i].ID));
                CardInfo info = new CardInfo(data);
                item.inPackage = false;
                item.Init(info, false, false, true);
                if (isEff)
                    item.setEff(false, "UI_Overstory");
            }
            grid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Registers the panel, collects labels and sprites by name, finds PageRoot and wires the Close
    /// sprite.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Discount>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        pageRoot = transform.Find("PageRoot");
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }

    private void OnClickClose(GameObject go)
    {
        this.SetVisible(false, false, false);
    }

    protected override void OnInvalidate()
    {
    }
}
