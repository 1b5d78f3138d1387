/*
 * Shows one of several promotional popup pages, chosen by name under a shared PageRoot, and wires
 * each page's button to open another panel. OnAwake caches the label and sprite dictionaries and
 * pageRoot, so Init must run after it. Init activates the matching page child, stores the page in
 * curPage and fills that page. OnOpen later uses curPage to lay out that page's grids again.
 * Reward icons come from the static CreateRewardList, and each page's click handler closes the
 * popup before showing its target panel or sending its request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UI;
using Share;

public class Panel_Popup : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private Transform pageRoot;

    private string curPage;

    public Panel_Popup()
    {
        
    }

    /// <summary>
    /// Activates only the PageRoot child whose name equals page and hides the rest. If no child has
    /// that name, every page is hidden. A page other than "1" to "4" gets no content and no button
    /// handler.
    /// </summary>
    public void Init(string page)
    {
        curPage = page;
        foreach (Transform child in pageRoot)
        {
            if (page == child.name)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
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
    /// The grids are laid out again once the panel is open. Page "2" is laid out only here, because
    /// ShowPage2 does not reposition its grid.
    /// </summary>
    protected override void OnOpen()
    {
        switch (curPage)
        {
            case "1":
                Transform trans = pageRoot.Find("1/grid2");
                trans.GetComponent<UIGrid>().Reposition();
                trans = pageRoot.Find("1/grid3");
                trans.GetComponent<UIGrid>().Reposition();
                break;
            case "2":
                trans = pageRoot.Find("2/grid");
                trans.GetComponent<UIGrid>().Reposition();
                break;
            case "3":
                break;
            case "4":
                break;
        }
    }
    private void ShowPage1()
    {
        // Both titles come from recharge entry 13: its cost fills the first-recharge text, and its
        // diamonds plus the week card's diamonds per day fill the week card text.
        mLabels["TitleP11"].text = string.Format(TEXT.MESSAGE("FirstRecharge"),VIPManager.Inst.RechargeItems[13].Cost);
        mLabels["TitleP12"].text = string.Format(TEXT.MESSAGE("WeekCardReward"), VIPManager.Inst.RechargeItems[13].Diamond,VIPManager.Inst.WeekCardDiamondPerDay);

        DataProperty.Data chargeData1 = DataProperty.DataListManager.inst.GetData("FirstRecharge", 1);
        mLabels["TitleP13Value"].text = chargeData1.GetString("TotalValue");
        mLabels["OriginCostValue"].text = chargeData1.GetString("OriginPrice");

        // grid1 is cleared and gets a new gift item on every call, so repeated Init calls show one
        // item.
        Transform trans = pageRoot.Find("1/grid1");
        while (trans.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(trans.GetChild(0).gameObject);
        }
        ListItem_ItemNew itemGift = UI.CreateListItem<ListItem_ItemNew>(trans, Vector3.zero,null,null);
        itemGift.inPackage = false;
        itemGift.Init(4, 0, false);
        trans.GetComponent<UIGrid>().Reposition();

        trans = pageRoot.Find("1/grid2");
        // grid2 is filled from the VIP level 1 rewards only while it is empty, so later calls keep
        // the icons built the first time.
        if (trans.childCount == 0)
        {
            CreateRewardList(trans, VIPManager.Inst.VIP[1].Rewards, true);
            foreach (Transform tBox in trans)
            {
                ZooUtil.ChangeLayersRecursively(tBox, "UI");
            }
            trans.GetComponent<UIGrid>().Reposition();
        }
        
        trans = pageRoot.Find("1/grid3");
        // Gift pack 0 is cast to GiftPack1. Its State also drives the button below, so it is read
        // even when grid3 already holds icons.
        GiftPack1 giftPack1 = (GiftPack1)GiftPackManager.giftPackList[0];
        if (trans.childCount == 0)
        {
            CreateRewardList(trans, giftPack1.rewardList, true);
            foreach (Transform tBox in trans)
            {
                ZooUtil.ChangeLayersRecursively(tBox, "UI");
            }
            trans.GetComponent<UIGrid>().Reposition();
        }

        UIEventListener.Get(mSprites["P1Btn"].gameObject).onClick = OnP1BtnClick;
        // State 0 gives a green clickable button. State 1 leaves the button visible but gray, with
        // its collider off. Any other state hides the button.
        if (giftPack1.State == 0)
        {
            mSprites["P1Btn"].collider.enabled = true;
            mSprites["P1Btn"].spriteName = "tip_btn_green";
            mLabels["P1Btn"].effectColor = COLOR.EffColor_Green;
        }
        else if(giftPack1.State==1)
        {
            mSprites["P1Btn"].collider.enabled = false;
            mSprites["P1Btn"].spriteName = "btn_new_gray";
            mLabels["P1Btn"].effectColor = COLOR.EffColor_Gray;
        }
        else
        {
            mSprites["P1Btn"].gameObject.SetActive(false);
        }
    }
    private void OnP1BtnClick(GameObject go)
    {
        SetVisible(false, false, false);
        Panel_VIP vip = UI.GetPanel<Panel_VIP>();
        vip.Init(Panel_VIP.State.Normal);
        vip.SetVisible(true, false, false);
    }
    private void ShowPage2()
    {
        Transform trans = pageRoot.Find("2/grid");
        // Rewards come from the first gift entry of gift pack 2. Its Reward string is split on
        // '|', so a string with two separators builds three reward icons.
        GiftPack3 giftPack3= (GiftPack3)GiftPackManager.giftPackList[2];
        List<PLAYER.RewardInfo> list = new List<PLAYER.RewardInfo>();
        string rewardStr = giftPack3.giftList[0].GetString("Reward");
        string[] array = rewardStr.Split('|');
        foreach (string s in array)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            list.Add(info);
        }
        Panel_Popup.CreateRewardList(trans, list, true);
        foreach (Transform tBox in trans)
        {
            ZooUtil.ChangeLayersRecursively(tBox, "UI");
        }
        UIEventListener.Get(pageRoot.Find("2/Texture").gameObject).onClick = OnBtnClick;
    }
    /// <summary>
    /// Hides the popup and opens the welfare activity panel, setting TargetName to SantoFund before
    /// the panel is shown.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_Popup>(false, false);
        Panel_WelfareActivity wa = UI.GetPanel<Panel_WelfareActivity>();
        wa.TargetName = "SantoFund";
        wa.SetVisible(true, false, false);
    }

    private void ShowPage3()
    {
        UIEventListener.Get(pageRoot.Find("3/Texture").gameObject).onClick = OnBtn3Click;
    }
    private void OnBtn3Click(GameObject go)
    {
        UI.SetVisiblePanel<Panel_Popup>(false, false);
        LuckDraw.Inst.RequestRewardsList(3);
    }

    private void ShowPage4()
    {
        UIEventListener.Get(pageRoot.Find("4/Texture").gameObject).onClick = OnBtn4Click;
    }
    private void OnBtn4Click(GameObject go)
    {
        UI.SetVisiblePanel<Panel_Popup>(false, false);
        Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
        shop.Init(15);
        shop.SetVisible(true, false, false);
    }

    /// <summary>
    /// Coroutine that moves the page 4 scroll view down by targetIndex rows. After a reset and one
    /// frame, it lowers the clip offset by targetIndex rows and sets y to -44.1 plus the same
    /// distance. With targetIndex 3 and cellHeight 80, clipOffset.y drops by 240 and y becomes
    /// 195.9. A small Scroll call after another frame nudges the view. An index of 0 or below
    /// leaves the reset position.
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
            locPos.y = -44.1f;
            locPos.y = locPos.y + targetIndex * grid.cellHeight;
            scroll.localPosition = locPos;
            yield return new WaitForEndOfFrame();
            scroll.GetComponent<UIScrollView>().Scroll(0.01f);
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Rebuilds grid with one ListItem_ItemNew per reward, in list order. isEff adds the
    /// UI_Overstory effect to pet and card icons only, never to plain items.
    /// </summary>
    public static void CreateRewardList(Transform grid, List<PLAYER.RewardInfo> rewardList, bool isEff = true)
    {
        // DestroyImmediate removes each child at once, so childCount falls on every pass and the
        // loop can end.
        while (grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null,null);
            // The grid was emptied first, so child i is the item just created for reward i.
            grid.transform.GetChild(i).gameObject.SetActive(true);
            if (rewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP)
            {
                // Non-equipment IDs are sorted by range. ID 5 is a plain item shown with its
                // count. 45000000, which lies strictly between 40000000 and 50000000, is a pet.
                // 2000 or any other value is a card, with the count set on both the card and the
                // icon. A non-numeric ID makes int.Parse throw.
                int index = int.Parse(rewardList[i].ID);
                if (index < 1000)
                {
                    item.Init(index, ZALVEROUtil.ToInt(rewardList[i].Num), true);
                }
                else if (index > 40000000 && index < 50000000)
                {
                    PetInfo pet = new PetInfo(rewardList[i].DataInfo);
                    item.inPackage = false;
                    item.Init(pet, ZALVEROUtil.ToInt(rewardList[i].Num));
                    if (isEff)
                    {
                        item.setEff(true, "UI_Overstory");
                    }
                }
                else
                {
                    CardInfo card = new CardInfo(rewardList[i].DataInfo);
                    card.CurrentCount = ZALVEROUtil.ToInt(rewardList[i].Num);
                    item.inPackage = false;
                    item.Init(card, false,false,true);
                    item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                    if (isEff)
                    {
                        item.setEff(false, "UI_Overstory");
                    }
                }
            }
            else
            {
                // An equipment ID is first resolved through ParseCardIDByJob and written back into
                // the list entry, then looked up in the Card table. These cards get no count.
                rewardList[i].ID = PLAYER.ParseCardIDByJob(rewardList[i].ID);
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", int.Parse(rewardList[i].ID));
                CardInfo card = new CardInfo(data);
                item.inPackage = false;
                item.Init(card,false,false,true);
                if (isEff)
                {
                    item.setEff(false, "UI_Overstory");
                }
            }
            grid.GetComponent<UIGrid>().Reposition();
        }
    }

    protected override void OnAwake()
    {
        // The label and sprite dictionaries are keyed by strings such as "P1Btn" and "Close",
        // which the other methods index directly.
        UI.AddPanel<Panel_Popup>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        pageRoot = transform.Find("PageRoot");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }
    private void OnClickClose(GameObject go)
    {
        SetVisible(false, false, false);
    }

    protected override void OnInvalidate()
    {
        
    }
}
