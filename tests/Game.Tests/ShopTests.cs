/*
 * Drives the town's shop, recharge, welfare, mail, activity and stronger panels the way a player
 * would, and checks the client state they leave behind. ShopTests runs without a server: xUnit
 * builds a new instance for each test, so the constructor puts a fresh character in town and
 * Dispose returns to the login afterwards. Its steps touch buttons through Click and feed the
 * zone's answers through GameHost.Reply, inside Run, which also steps frames and fails on a logged
 * exception. ShopServerTests runs against the loopback server through GameHost.OnServer and polls
 * with FramesUntil. It edits the server's character under a lock on its World, then uses Relog so
 * the next entry brings the change. PLAYER, the managers and the UI panels are shared singletons,
 * so state a test leaves stays unless something resets it.
 */
using System;
using Engine.Foundation;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// The town's shop, recharge and reward jobs, from the town menu's own buttons: the replies that
// the zone server sends are fed to NET's own handlers by their message id.
public class ShopTests : IDisposable
{
    /// <summary>
    /// Runs before every test, so each test starts from a new character in town with main quest 1
    /// and 40 activity points already handled by the client.
    /// </summary>
    public ShopTests()
    {
        InTown();
    }

    // Back to the login, as the disconnect box does, for the tests that follow.
    public void Dispose()
    {
        Singleton<GameManager>.inst.ClearSaveInfo();
        Singleton<GameManager>.inst.ChangeScene("Login");
        // Thirty frames give the Login scene time to load before the next test's constructor
        // enters the town again.
        GameHost.Frames(30);
    }

    // A new character in town, with the quest list and the activity points the zone sends on entering.
    static void InTown()
    {
        GameHost.NewCharacterEntersTheTown(6, 31, "Shopper", 10);
        // The activity value travels inside the quest list reply, so one message sets both the
        // main quest and the journal's 40 points.
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST { ActicityValue = new PKS_ZC_ACTIVITY_VALUE { Num = 40 } };
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        // The frames let the reply's handler and the panels it touches update before any test
        // starts clicking.
        GameHost.Frames(30);
    }

    /// <summary>
    /// Looked up through UI.GetPanel on every read rather than cached, so it always returns the HUD
    /// panel's current function widget.
    /// </summary>
    static Widget_Function Menu
    {
        get { return UI.GetPanel<Panel_PlayerInfoSimple>().function; }
    }

    // Touches the button that the component's script knows by this key.
    internal static void Click(Component root, string key)
    {
        // The sprite found under root by its key is the object whose UIEventListener carries the
        // panel's handler.
        GameObject button = UI.GetUIElement<UISprite>(root.transform)[key].gameObject;
        // Invoking onClick directly runs the handler at once, within the caller's frame, with no
        // input event; any reply the handler waits for must then be fed by the test.
        UIEventListener.Get(button).onClick(button);
    }

    // Runs the job and a few frames with the console captured (Debug.LogException writes to its
    // error stream), and fails on an exception in the log.
    static string Run(Action job)
    {
        // The job and the frames after it run while the log is captured, so exceptions raised in
        // later frame updates are caught too.
        string log = GameHost.Logged(() =>
        {
            job();
            // Five frames give panels opened by a click or a reply their updates before the caller
            // asserts on them.
            GameHost.Frames(5);
        });
        // The log is the failure message, so a failing test prints what was logged; the match is a
        // plain substring, so any line containing the word fails the test.
        Assert.False(log.Contains("Exception"), log);
        // The log is returned so a test can also check what the client wrote, as the welfare test
        // does with the purchase's product price and id.
        return log;
    }

    internal static bool MessageBoxShows(string text)
    {
        // Inactive boxes are searched as well (the true argument), but only one active in the
        // hierarchy whose message label equals the text exactly counts.
        foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(true))
            if (box.gameObject.activeInHierarchy && box.transform.Find("Label_Message").GetComponent<UILabel>().text == text)
                return true;
        return false;
    }

    /// <summary>
    /// Unlike MessageBoxShows it does not check whether the toast is active, so a toast that has
    /// faded but still holds the text also matches.
    /// </summary>
    internal static bool ToastShows(string text)
    {
        foreach (Panel_DungeonToast toast in UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true))
            if (toast.transform.Find("Label_Description").GetComponent<UILabel>().text == text)
                return true;
        return false;
    }

    static void SetGold(int gold)
    {
        // Writes the client's own count with no server message, so only checks made on the client,
        // such as the shop detail's gold check, see the new value.
        PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] = gold;
    }

    static void SetDiamonds(int diamonds)
    {
        PLAYER.CurrentActorInfo.currencies[CurrenciesType.Diamond] = diamonds;
    }

    // Opens the General Store from the menu, with goods 1 and 2 on sale.
    static Panel_ShopSystem OpenStore()
    {
        // Type 1 is the store that PLAYER.Shoplist[1] holds after the reply; its refreshCost of 20
        // is what the first refresh prompt asks for before the refresh test's reply raises it.
        PKS_ZC_OPEN_SHOP open = new PKS_ZC_OPEN_SHOP { shop_type = 1, nextRefreshTime = "2026-12-14 00:00:00", refreshCost = 20 };
        open.goods.Add(1);
        open.goods.Add(2);
        Run(() =>
        {
            Click(Menu, "Shop");
            // One frame between the click and the reply lets the shop panel open before its goods
            // arrive.
            GameHost.Frames(1);
            GameHost.Reply(open);
        });
        // Read after Run's frames, so the panel already holds the two goods.
        return UI.GetPanel<Panel_ShopSystem>();
    }

    [Fact]
    public void TheShopOpensWithItsGoodsSellsOneRefusesMoreThanTheGoldPaysAndRefreshesForDiamonds()
    {
        Panel_ShopSystem shop = OpenStore();
        // The two goods, then empty cells up to the grid's six.
        ListItem_Shop[] goods = shop.GetComponentsInChildren<ListItem_Shop>();
        Assert.Equal(6, goods.Length);
        Assert.Equal(2, PLAYER.Shoplist[1].Goods.Count);
        // Prices follow the order of the reply's goods: 100 for goods 1 and 50 for goods 2.
        Assert.Equal("100", UI.GetUIElement<UILabel>(goods[0].transform)["Price"].text);
        Assert.Equal("50", UI.GetUIElement<UILabel>(goods[1].transform)["Price"].text);

        // Gold for one of the first goods (100 gold), not for two.
        SetGold(150);
        // Searched with inactive objects included, since the detail stays hidden until a goods' Bg
        // is touched.
        Panel_ShopDetail detail = UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true);
        Run(() =>
        {
            Click(goods[0], "Bg");
            // Touching the goods opens its detail at a count of 1; Btn+ would make 2 lots at 100
            // each, 200 gold against the 150 set, so the toast appears and the count label stays
            // at 1.
            Click(detail, "Btn+");
        });
        Assert.True(ToastShows(TEXT.MESSAGE("CoinNotEnough")));
        Assert.Equal("1", detail.transform.Find("Label_BuyCnt").GetComponent<UILabel>().text);

        // Read before the reply, so the assertion measures only the 5 that itemsadd brings,
        // whatever the new character already holds.
        int before = PLAYER.GetItemNum(2001);
        PKS_CC_CARD_BUY bought = new PKS_CC_CARD_BUY { result = PKS_CC_CARD_BUY.RESULT.RESULT_OK, shopid = 1, card_type_id = 1, num = 1 };
        // The item count rises by this entry's pileNum of 5; the reply's num of 1 is the lot
        // bought, not the items gained.
        bought.itemsadd.Add(new PKS_ZC_ITEM { uid = 77200, type_id = 2001, pileNum = 5, equip_index = -1 });
        Run(() =>
        {
            Click(detail, "Buy");
            GameHost.Reply(bought);
        });
        Assert.Equal(before + 5, PLAYER.GetItemNum(2001));

        // The paid refresh: asked, confirmed, and the new goods come.
        SetDiamonds(50);
        // The refresh's answer carries only goods 2 and a cost of 40, so the list's first goods
        // becomes type 2 and the next refresh is priced at 40.
        PKS_ZC_OPEN_SHOP refreshed = new PKS_ZC_OPEN_SHOP { shop_type = 1, nextRefreshTime = "2026-12-14 00:00:00", refreshCost = 40 };
        refreshed.goods.Add(2);
        Run(() =>
        {
            Click(shop, "Refresh");
            // Without the true argument only active boxes are found, which here is the refresh's
            // cost prompt; OnYes confirms it as the player would.
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>())
                box.OnYes();
            GameHost.Reply(refreshed);
        });
        Assert.Equal(2, PLAYER.Shoplist[1].Goods[0].TypeId);
        // The test expects Refresh's first argument to be the cost from the latest reply, 40, not
        // the 20 of the opening one.
        Assert.Equal(40, (int)PLAYER.Shoplist[1].Refresh().args[0]);

        Run(() => Click(shop, "Close"));
        // Close must hide the whole shop, not only its detail.
        Assert.False(shop.IsVisible());
    }

    // A lot refused as over the goods' limit hides the detail; the next goods' detail counts up
    // from the 1 it shows.
    [Fact]
    public void TheNextGoodsDetailCountsUpFromOneAfterALotIsRefusedAsFull()
    {
        ListItem_Shop[] goods = OpenStore().GetComponentsInChildren<ListItem_Shop>();
        Panel_ShopDetail detail = UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true);
        UILabel count = detail.transform.Find("Label_BuyCnt").GetComponent<UILabel>();
        SetGold(1000);
        Run(() =>
        {
            Click(goods[0], "Bg");
            // Two Btn+ raise the count from 1 to 3; 1000 gold covers 3 lots at 100, so no toast
            // stops the count.
            Click(detail, "Btn+");
            Click(detail, "Btn+");
            Click(detail, "Buy");
            // FAILED_BUY_FULL answers the lot of 3 as over the goods' limit.
            GameHost.Reply(new PKS_CC_CARD_BUY { result = PKS_CC_CARD_BUY.RESULT.FAILED_BUY_FULL, shopid = 1, card_type_id = 1, num = 3 });
        });
        // activeSelf checks the detail's own flag, which the refused lot turns off.
        Assert.False(detail.gameObject.activeSelf);
        Run(() =>
        {
            Click(goods[1], "Bg");
            Click(detail, "Btn+");
        });
        // The second goods' detail must begin at 1, so one Btn+ shows 2; a count carried over from
        // the refused lot would show another number.
        Assert.Equal("2", count.text);
        // Mask closes the detail so nothing of it stays open.
        Run(() => Click(detail, "Mask"));
    }

    // A gift shop goods priced by its Ratio tiers (at the tier of one and a half times its Price2):
    // its detail's cost, counted up and back down to one, is still that tier's price.
    [Fact]
    public void AGiftShopGoodsDetailKeepsItsTierPriceAsItsCountChanges()
    {
        // The loaded table's text is kept so the finally block can parse it again unchanged.
        TextAsset table = (TextAsset)Resources.Load("XML/ShopGoods");
        // Row 99 is inserted before the table's closing tag, so the parse sees every original row
        // plus this one.
        DataProperty.DataListManager.inst.Parse("XML/ShopGoods", table.text.Replace("</ShopGoods>",
            "<row id=\"99\" ItemsID=\"2001\" Price=\"20\" Price1=\"20\" Price2=\"10\" Currency=\"4\" Num=\"1\" Max=\"5\" Limit=\"5\" VIPLevel=\"0\" TruggerType=\"0\" Ratio=\"3:1|10:1.5\" FamilyLevel=\"\"/></ShopGoods>"));
        try
        {
            Panel_ShopSystem shop = OpenStore();
            // Type 15 is the shop behind the Toggle_ShopID15 tab; its reply lists only row 99.
            PKS_ZC_OPEN_SHOP gifts = new PKS_ZC_OPEN_SHOP { shop_type = 15, nextRefreshTime = "2026-12-14 00:00:00" };
            gifts.goods.Add(99);
            Run(() =>
            {
                // Setting the toggle's value fires the tab change; the reply then fills that tab.
                shop.transform.Find("TabGroup/Toggle_ShopID15").GetComponent<UIToggle>().value = true;
                GameHost.Reply(gifts);
            });
            SetDiamonds(100);
            Panel_ShopDetail detail = UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true);
            UILabel cost = UI.GetUIElement<UILabel>(detail.transform)["Cost2"];
            Run(() => Click(shop.GetComponentInChildren<ListItem_Shop15>(), "Bg"));
            // Price2 of 10 times the 1.5 of the Ratio's second tier gives 15, the cost expected
            // here at a count of 1.
            Assert.Equal("15", cost.text);
            Run(() =>
            {
                Click(detail, "Btn+");
                Click(detail, "Btn-");
            });
            // After one Btn+ and one Btn-, the count is back at 1 and the cost must still be 15.
            Assert.Equal("15", cost.text);
            Run(() => Click(detail, "Mask"));
        }
        finally
        {
            // Runs even when an assertion fails, so later tests never see row 99.
            DataProperty.DataListManager.inst.Parse("XML/ShopGoods", table.text);
        }
    }

    [Fact]
    public void ARechargeReplyRaisesTheVipLevelAndTheLevelsGiftIsClaimed()
    {
        // The VIP button opens the panel; the recharge reply's accumulated 100 must bring the
        // client's VIP level to 2.
        Run(() =>
        {
            Click(Menu, "VIP");
            GameHost.Reply(new PKS_ZC_VIP_RECHARGE { accumulate_total = 100 });
        });
        Assert.Equal(2, VIPManager.Inst.VIPLevel);

        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        VIPPreview preview = panel.GetComponentInChildren<VIPPreview>(true);
        Run(() =>
        {
            // OnPowerClick is called with no sender, then Init fills the preview before its Obtain
            // button is touched.
            panel.OnPowerClick(null);
            preview.Init();
            Click(preview, "Obtain");
            GameHost.Reply(new PKS_ZC_GET_VIP_REWARD { Result = PKS_ZC_GET_VIP_REWARD.RESULT.SUCCESS });
        });
        // Only level 2's gift is marked as taken; level 1's stays unclaimed, so the claim went to
        // the current level alone.
        Assert.True(VIPManager.Inst.VIP[2].Obtain);
        Assert.False(VIPManager.Inst.VIP[1].Obtain);
    }

    [Fact]
    public void TheGiftPacksListAndTheFirstRechargeGiftIsClaimed()
    {
        // The recharge state after the first recharge: its gift waits.
        Run(() => GameHost.Reply(new PKS_ZC_VIP_RECHARGE { firstRechage = 0 }));
        // Ten tabs are counted with inactive ones included, so hidden tabs count as well.
        Run(() => Click(Menu, "Recharge"));
        Panel_WelfareActivity panel = UI.GetPanel<Panel_WelfareActivity>();
        Assert.True(panel.IsVisible());
        Assert.Equal(10, panel.GetComponentsInChildren<ListItem_WelfareActivityTog>(true).Length);

        // The current pack must be this same instance, so the state the reply sets is seen on the
        // object the test holds.
        GiftPack1 first = (GiftPack1)GiftPackManager.GetGiftByName("FirReward");
        Assert.Same(first, GiftPackManager.curGiftPack);
        Run(() =>
        {
            Click(panel, "Gift1Pay");
            GameHost.Reply(new PKS_ZC_GET_FIRST_REWARD { Result = 0 });
        });
        // A reply with Result 0 is the answer that sets the pack to StateGot.
        Assert.Equal(GiftPackBase.StateGot, first.State);
    }

    // The santo fund's row buys for its row's own price, and the growth fund's buy for its own, each going to the
    // purchase, which answers unpaid. Each tab turns the others off and shows its own page and bottom texts; the first
    // tab again shows the first page's pay button and no other tab's bottom text.
    [Fact]
    public void TheWelfareTabsShowTheirOwnPagesAndTheFundsBuysAreAnsweredUnpaid()
    {
        Run(() => GameHost.Reply(new PKS_ZC_VIP_RECHARGE()));
        Run(() => Click(Menu, "Recharge"));
        Panel_WelfareActivity panel = UI.GetPanel<Panel_WelfareActivity>();
        // The tabs are the grid's children named 1, 2 and 3: the first page, the growth fund and
        // the santo fund.
        UIToggle first = panel.transform.Find("ScrollView1/grid/1").GetComponent<UIToggle>();
        UIToggle fund = panel.transform.Find("ScrollView1/grid/2").GetComponent<UIToggle>();
        UIToggle santo = panel.transform.Find("ScrollView1/grid/3").GetComponent<UIToggle>();
        GameObject gift1Pay = UI.GetUIElement<UISprite>(panel.transform)["Gift1Pay"].gameObject;
        GameObject fundText = UI.GetUIElement<UILabel>(panel.transform)["Text1"].gameObject;
        // Text1, the fund's bottom text, is hidden while the first tab is on.
        Assert.False(fundText.activeInHierarchy);

        Run(() => santo.value = true);
        Assert.True(UI.GetUIElement<UILabel>(panel.transform)["Text21"].gameObject.activeInHierarchy);
        Assert.False(fundText.activeInHierarchy);
        ListItem_WelfareActivity row = panel.transform.Find("PageOther/ScrollView2/gift3").GetComponentInChildren<ListItem_WelfareActivity>();
        // Run returns the log, in which the purchase writes its product price and id; the santo
        // row must ask for price 6 and product 10.
        Assert.Contains("Product_Price 6 Product_Id 10 ", Run(() => Click(row, "Btn")));
        // With no payment behind it, the purchase ends in the PayCommitFailed toast.
        Assert.True(ToastShows(TEXT.MESSAGE("PayCommitFailed")));

        Run(() => fund.value = true);
        Assert.False(first.value || santo.value || gift1Pay.activeInHierarchy);
        Assert.True(fundText.activeInHierarchy);
        // The growth fund's own pay button asks for price 98 and product 9.
        Assert.Contains("Product_Price 98 Product_Id 9 ", Run(() => Click(panel, "Gift2Pay")));

        Run(() => first.value = true);
        Assert.False(fund.value || UI.GetUIElement<UISprite>(panel.transform)["Gift2Pay"].gameObject.activeInHierarchy);
        Assert.False(fundText.activeInHierarchy);
        // Gift1Pay shows again only once the first tab is back on.
        Assert.True(gift1Pay.activeInHierarchy);
    }

    // The journal's next chest shows only its own rewards: a chest of one reward after one of two hides the second
    // slot with its count.
    [Fact]
    public void TheJournalsNextChestShowsOnlyItsOwnRewardsCounts()
    {
        // BoxState holds one entry for the first chest at 60 points, so GetReward has a chest to
        // claim.
        Run(() => GameHost.Reply(new PKS_ZC_ACTIVITY_VALUE { Num = 60, BoxState = { 1 } }));
        Run(() => Click(Menu, "Journal"));
        Panel_Activity journal = UI.GetPanel<Panel_Activity>();
        UILabel secondCount = UI.GetUIElement<UILabel>(journal.transform)["CurRewardCnt1"];
        // Before the claim the chest shown has two rewards, so the second count is active.
        Assert.True(secondCount.gameObject.activeInHierarchy);
        Run(() =>
        {
            Click(journal, "GetReward");
            GameHost.Reply(new PKS_ZC_GET_ACTIVITY_REWARD { Type = PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.Box });
        });
        // The next chest's single reward shows x30 in the first slot, and the second slot hides.
        Assert.Equal("x30", UI.GetUIElement<UILabel>(journal.transform)["CurRewardCnt0"].text);
        Assert.False(secondCount.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheWelfareRewardsListAndTheFirstDayIsClaimed()
    {
        // The welfare reply sets every part of the page data; FirstSeven's MaxDay of 1 makes day
        // one claimable.
        Run(() => GameHost.Reply(new PKS_ZC_WELFARE
        {
            ChristmasSeven = new PKS_ZC_CHRISTMAS_SEVEN_DAILY(),
            FirstSeven = new PKS_ZC_FIRST_SEVEN_DAILY { MaxDay = 1 },
            GoddessPool = new PKS_ZC_GODDESS_POOL { State = "1|0||" },
            Level = new PKS_ZC_LEVEL_REWARD(),
            Online = new PKS_ZC_ONLINE_REWARD { Day = 1, GetTime = "2026-12-13 08:00:00" },
            RedPacketWall = new PKS_ZC_REDPACKET_WALL(),
            Signing = new PKS_ZC_SIGNING_DAILY { Month = 12 },
        }));
        Run(() => Click(Menu, "welfare"));
        Panel_Welfare panel = UI.GetPanel<Panel_Welfare>();
        ListItem_Welfare[] days = panel.GetComponentsInChildren<ListItem_Welfare>();
        // One row for each of the seven days.
        Assert.Equal(7, days.Length);

        Run(() =>
        {
            Click(days[0], "Btn");
            GameHost.Reply(new PKS_ZC_FIRST_SEVEN_DAILY { MaxDay = 1, ReceiveDay = 1 });
        });
        Assert.Equal(0, PLAYER.reward7DaysList[0].State);
        // After day one is received, the test expects state 0 for day one and 2 for day two.
        Assert.Equal(2, PLAYER.reward7DaysList[1].State);
    }

    // On a 1920x1080 screen (the width of the high display quality), a gold reward a little below
    // the screen's centre opens its tip upward, toward the centre.
    [Fact]
    public void ARewardsTipOpensTowardTheCentreOfAFullHdScreen()
    {
        Run(() => GameHost.Reply(new PKS_ZC_WELFARE
        {
            ChristmasSeven = new PKS_ZC_CHRISTMAS_SEVEN_DAILY(),
            FirstSeven = new PKS_ZC_FIRST_SEVEN_DAILY { MaxDay = 1 },
            GoddessPool = new PKS_ZC_GODDESS_POOL(),
            Level = new PKS_ZC_LEVEL_REWARD(),
            Online = new PKS_ZC_ONLINE_REWARD { Day = 1, GetTime = "2026-12-13 08:00:00" },
            RedPacketWall = new PKS_ZC_REDPACKET_WALL(),
            Signing = new PKS_ZC_SIGNING_DAILY { Month = 12 },
        }));
        Run(() => Click(Menu, "welfare"));
        // The size is saved so the finally block restores it even if an assertion fails.
        int width = Screen.width, height = Screen.height;
        Screen.SetResolution(1920, 1080, true);
        try
        {
            // The third item reward in the list is the gold one.
            ListItem_ItemNew gold = UI.GetPanel<Panel_Welfare>().GetComponentsInChildren<ListItem_ItemNew>()[2];
            Camera camera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
            // Unity's screen y counts up from the bottom, so 360 to 540 on a 1080 screen is the
            // band just below the centre at 540; this keeps the test on the upward case.
            Assert.InRange(camera.WorldToScreenPoint(gold.transform.position).y, 360f, 540f);
            Run(() => gold.GetComponent<UIToggle>().value = true);
            Panel_ResourceDetail tip = UI.GetPanel<Panel_ResourceDetail>();
            Assert.True(tip.IsVisible());
            // A BottomRight pivot puts the background above and to the left of its anchor, so the
            // tip opens upward.
            Assert.Equal(UIWidget.Pivot.BottomRight, UI.GetUIElement<UISprite>(tip.transform)["Bg"].pivot);
            Run(() => Click(tip, "Mask"));
        }
        finally
        {
            // Restores the saved size so later tests keep the original layout.
            Screen.SetResolution(width, height, true);
        }
    }

    [Fact]
    public void TheOnlineGiftIsClaimedFromTheHudOnceItsWaitIsOverAndTheNextWaitRuns()
    {
        // The time synced as the zone does on entry; online since eleven minutes (OnlineReward day 1's first gift waits ten).
        PKS_ZC_SEND sync = new PKS_ZC_SEND { commandID = 1001, now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        // The same timestamp is also the command's first string argument.
        sync.argsString.Add(sync.now);
        Run(() => GameHost.Reply(sync));
        // Read back from the client, so the online start below is measured on the same clock the
        // client uses.
        DateTime now = Singleton<GameManager>.inst.GetNow();
        Run(() => GameHost.Reply(new PKS_ZC_WELFARE
        {
            ChristmasSeven = new PKS_ZC_CHRISTMAS_SEVEN_DAILY(),
            FirstSeven = new PKS_ZC_FIRST_SEVEN_DAILY(),
            GoddessPool = new PKS_ZC_GODDESS_POOL(),
            Level = new PKS_ZC_LEVEL_REWARD(),
            Online = new PKS_ZC_ONLINE_REWARD { Day = 1, GetTime = now.AddMinutes(-11).ToString("yyyy-MM-dd HH:mm:ss") },
            RedPacketWall = new PKS_ZC_REDPACKET_WALL(),
            Signing = new PKS_ZC_SIGNING_DAILY { Month = 12 },
        }));
        Widget_Action_new hud = UI.GetPanel<Panel_PlayerInfoSimple>().action;
        // InitWelfare is called by hand so the HUD icon and its label reflect the reply now.
        Run(() => hud.InitWelfare());
        GameObject icon = hud.transform.Find("Sprite_Welfare").gameObject;
        Assert.True(icon.activeSelf);
        Assert.Equal(TEXT.LABEL(5117), icon.transform.Find("Label_WelfareTime").GetComponent<UILabel>().text);

        Panel_Welfare panel = UI.GetPanel<Panel_Welfare>();
        Run(() =>
        {
            // Touching the HUD icon opens the welfare panel; two frames let it build its rows
            // before the first row's Btn is touched.
            UIEventListener.Get(icon).onClick(icon);
            GameHost.Frames(2);
            Click(panel.GetComponentsInChildren<ListItem_Welfare>()[0], "Btn");
            // The claim works on PLAYER.curWelfareOnline, which must be the first gift's own entry
            // while its request is in flight.
            Assert.Same(PLAYER.rewardOnlineList[0], PLAYER.curWelfareOnline);
            // ReceiveTime 1 with GetTime set to now restarts the wait from the moment of the
            // claim.
            GameHost.Reply(new PKS_ZC_ONLINE_REWARD { Day = 1, ReceiveTime = 1, GetTime = now.ToString("yyyy-MM-dd HH:mm:ss") });
        });
        Assert.Equal(0, PLAYER.rewardOnlineList[0].State);
        Assert.Equal(1, PLAYER.rewardOnlineList[1].State);
        // The next wait is counted from the reply's GetTime; a 20-minute wait minus the seconds
        // since now was read leaves 19 to 20 minutes.
        Assert.InRange(PLAYER.RestOnlineTime.TotalMinutes, 19, 20);
        Run(() => Click(panel, "Close"));
    }

    [Fact]
    public void TheSignInPageOpensOnTodaysDayAndItsTouchSignsIn()
    {
        // MaxDay 1 in Signing makes day one the day to sign.
        Run(() => GameHost.Reply(new PKS_ZC_WELFARE
        {
            ChristmasSeven = new PKS_ZC_CHRISTMAS_SEVEN_DAILY(),
            FirstSeven = new PKS_ZC_FIRST_SEVEN_DAILY(),
            GoddessPool = new PKS_ZC_GODDESS_POOL(),
            Level = new PKS_ZC_LEVEL_REWARD(),
            Online = new PKS_ZC_ONLINE_REWARD { Day = 1, GetTime = "2026-12-13 08:00:00" },
            RedPacketWall = new PKS_ZC_REDPACKET_WALL(),
            Signing = new PKS_ZC_SIGNING_DAILY { Month = 12, MaxDay = 1 },
        }));
        Run(() => Click(Menu, "welfare"));
        Panel_Welfare panel = UI.GetPanel<Panel_Welfare>();
        // Tab2 is the sign-in page.
        Run(() => panel.transform.Find("TabGroup/Tab2").GetComponent<UIToggle>().value = true);
        ListItem_Welfare1 today = panel.GetComponentsInChildren<ListItem_Welfare1>()[0];
        Run(() =>
        {
            // The day's own object is touched, not a child button; curSign must point at day one
            // until the reply comes.
            UIEventListener.Get(today.gameObject).onClick(today.gameObject);
            Assert.Same(PLAYER.rewardSignList[0], PLAYER.curSign);
            GameHost.Reply(new PKS_ZC_SIGNING_DAILY { Month = 12, MaxDay = 1, ReceiveDay = 1 });
        });
        // The reply clears curSign and sets day one to state 0.
        Assert.Null(PLAYER.curSign);
        Assert.Equal(0, PLAYER.rewardSignList[0].State);
        Run(() => Click(panel, "Close"));
    }

    [Fact]
    public void ALuckDrawOpensWithItsRewardsAndADrawTakesItsTickets()
    {
        // A draw's cost comes out of NormalAccumulate: 250 before and 150 after one draw, so one
        // normal draw takes 100.
        VIPManager.Inst.NormalAccumulate = 250;
        PKS_ZC_TURNTABLE_HISTORY history = new PKS_ZC_TURNTABLE_HISTORY { Group = LuckDraw.Normal };
        history.Infos.Add(new PKS_ZC_TURNTABLE_ITEM { Id = 2, Name = "Ann" });
        Run(() =>
        {
            Click(Menu, "LuckyDraw");
            GameHost.Reply(history);
        });
        Assert.True(UI.IsPanelVisible<Panel_LuckyDraw>());
        // The two rewards come from the client's own tables; the history reply adds only its
        // single message, found in MsgNormalList.
        Assert.Equal(2, LuckDraw.Inst.NormalList.Count);
        Assert.Equal("Ann", Assert.Single(LuckDraw.Inst.MsgNormalList.Values).PlayerName);

        Run(() =>
        {
            Click(UI.GetPanel<Panel_LuckyDraw>(), "Start");
            // Result OK for the Normal group is what takes the draw's cost.
            GameHost.Reply(new PKS_ZC_GET_TURNTABLE_REWARD { Result = PKS_ZC_GET_TURNTABLE_REWARD.RESULT.OK, Group = LuckDraw.Normal, Id = 1 });
        });
        Assert.Equal(150, VIPManager.Inst.NormalAccumulate);
    }

    [Fact]
    public void MailIsListedReadAndItsAttachmentTaken()
    {
        PKS_ZC_EMAIL_OPENE_BOX box = new PKS_ZC_EMAIL_OPENE_BOX();
        // The first mail is unread and the second already read, so reading the first changes its
        // state.
        box.Emails.Add(new PKS_ZC_EMAIL_ITEM { Uid = 501, Type = 1, Title = "Welcome", SenderName = "GM", SendTime = "2026-12-13 08:00:00" });
        box.Emails.Add(new PKS_ZC_EMAIL_ITEM { Uid = 502, Type = 0, Title = "News", SenderName = "GM", SendTime = "2026-12-12 08:00:00", IsRead = true });
        Run(() =>
        {
            Click(Menu, "Mail");
            GameHost.Reply(box);
        });
        Panel_Email panel = UI.GetPanel<Panel_Email>();
        ListItem_Email[] mails = panel.GetComponentsInChildren<ListItem_Email>();
        Assert.Equal(2, mails.Length);

        PKS_ZC_EMAIL_READ read = new PKS_ZC_EMAIL_READ { Content = "Here is a gift." };
        read.ResRewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = 1, Number = 500 });
        Run(() =>
        {
            // The row's bg child carries the click; the read reply then marks the mail read and
            // fills the detail.
            GameObject bg = mails[0].transform.Find("bg").gameObject;
            UIEventListener.Get(bg).onClick(bg);
            GameHost.Reply(read);
        });
        // emailList[0] is the mail just opened.
        IEmail mail = EmailManager.emailList[0];
        Assert.True(mail.IsRead);
        Assert.Equal("Here is a gift.", UI.GetUIElement<UILabel>(panel.transform)["Detail"].text);
        // The coin of the attachment by its name (Currencies 1, experience).
        Assert.Contains("Experience[-]" + COLOR.NCostYellow + " +500", panel.GetComponentInChildren<ListItem_EmailReward>().transform.Find("Label_Text").GetComponent<UILabel>().text);

        Run(() =>
        {
            // FuncBtn takes the attachment; RES_SUCC marks the mail as received.
            Click(panel, "FuncBtn");
            GameHost.Reply(new PKS_ZC_ATTACHMENT_PICKUP { Result = PKS_ZC_ATTACHMENT_PICKUP.Results.RES_SUCC });
        });
        Assert.True(mail.IsReceive);
    }

    [Fact]
    public void OfflineExpIsClaimedFreeAndThePaidClaimWantsTheVipsDiamonds()
    {
        Run(() =>
        {
            // rewardCount 3 is the number of pieces the paid claim prices; the thirty frames let
            // the offline panel open from this reply alone.
            GameHost.Reply(new PKS_ZC_OFFLINE_REWARD_INFO { rewardCount = 3, totalOfflineMinuntes = 180, offlineMinutes = 60 });
            GameHost.Frames(30);
        });
        Panel_OfflineExp panel = UI.GetPanel<Panel_OfflineExp>();
        Assert.True(panel.IsVisible());
        // Three pieces at the VIP level's price each.
        int price = 3 * PLAYER.CurrentActorInfo.VIPData.GetInt("OfflineRewardDiamond");
        // A positive price is needed, or the shortfall set below could not fall under it.
        Assert.True(price > 0);
        Assert.Equal(price.ToString(), panel.transform.Find("Label_Diamond").GetComponent<UILabel>().text);

        // One diamond short, so DiamondBtn shows NOTENOUGH_DIAMOND as a message box instead of
        // sending the claim.
        SetDiamonds(price - 1);
        Run(() => Click(panel, "DiamondBtn"));
        Assert.True(MessageBoxShows(TEXT.MESSAGE("NOTENOUGH_DIAMOND")));

        Run(() =>
        {
            Click(panel, "FreeBtn");
            // The free claim's answer with result 1 closes the panel.
            GameHost.Reply(new PKS_ZC_GET_OFFLINE_REWARD { result = 1 });
        });
        Assert.False(panel.IsVisible());
    }

    [Fact]
    public void TheActivitiesListByTab()
    {
        Run(() => Click(Menu, "Activity"));
        Panel_ActivityEntry panel = UI.GetPanel<Panel_ActivityEntry>();
        ListItem_ActivityEntry[] daily = panel.GetComponentsInChildren<ListItem_ActivityEntry>();
        // The daily tab, on by default, lists two activities.
        Assert.Equal(2, daily.Length);
        Assert.Equal("Treasure Hunt", daily[0].transform.Find("Label_Name").GetComponent<UILabel>().text);

        // Tab 2 lists the timed activities.
        Run(() => panel.transform.Find("TabGroup/2").GetComponent<UIToggle>().value = true);
        ListItem_ActivityEntry[] timed = panel.GetComponentsInChildren<ListItem_ActivityEntry>();
        Assert.Equal("Camp Building", timed[0].transform.Find("Label_Name").GetComponent<UILabel>().text);
    }

    // The holiday tab lists each activity of a holiday (Activity Tab 3) under its heading, by its
    // own row.
    [Fact]
    public void TheHolidayTabListsItsActivityUnderItsHoliday()
    {
        Run(() => Click(Menu, "Activity"));
        Panel_ActivityEntry panel = UI.GetPanel<Panel_ActivityEntry>();
        // Tab 3 lists the holiday's activities; exactly one is expected.
        Run(() => panel.transform.Find("TabGroup/3").GetComponent<UIToggle>().value = true);
        ListItem_ActivityEntry feast = Assert.Single(panel.GetComponentsInChildren<ListItem_ActivityEntry>());
        Assert.Equal("Winter Feast", feast.transform.Find("Label_Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheStrongerPetConditionOpensItsPageWhoseGoFeedsTheWeakestPet()
    {
        // A new character's (created today) with its pet out.
        string today = Singleton<GameManager>.inst.GetNow().ToString("yyyy-MM-dd HH:mm:ss");
        // All four times are the client's own now, read just above.
        PKS_ZC_PET_LIST pets = new PKS_ZC_PET_LIST { PcCreateTime = today, LegendPetState = "0|" + today, FruitTime = today, CrystalTime = today };
        pets.Pets.Add(new PKS_ZC_PET { Uid = 85101, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = 0, Strengthen = new PKS_ZC_PET.StrengthenInfo() });
        Run(() => GameHost.Reply(pets));
        Run(() => Click(Menu, "Stronger"));
        Panel_Stronger stronger = UI.GetPanel<Panel_Stronger>();
        // Index 3 is the pet page under Pages/pet.
        Run(() => stronger.SetIndex(3));
        ListItem_StrongerCondition condition = stronger.transform.Find("Pages/pet").GetComponentInChildren<ListItem_StrongerCondition>();
        Panel_StrongerPet page = UI.GetPanel<Panel_StrongerPet>();
        Run(() =>
        {
            GameObject bg = condition.transform.Find("Sprite_Bg").gameObject;
            // The condition's Sprite_Bg opens the stronger pet page.
            UIEventListener.Get(bg).onClick(bg);
        });
        Assert.True(page.IsVisible());
        // The first row's tip reads Lv1, the level of the only pet in the list.
        Assert.Equal("Lv1", page.transform.Find("Grid").GetChild(0).Find("Label_Tip").GetComponent<UILabel>().text);

        Run(() => Click(page, "Go"));
        Assert.True(UI.IsPanelVisible<Panel_PetLevel>());
        // Go opens the pet level panel and closes the page.
        Assert.False(page.IsVisible());
        // Hidden by hand, so the panel Go opened does not stay visible.
        UI.GetPanel<Panel_PetLevel>().SetVisible(false);
    }

    [Fact]
    public void StrongerOpensOnItsFirstPageAndItsWaysShowOnTheirPage()
    {
        Run(() => Click(Menu, "Stronger"));
        Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
        // The equip page is the one showing when the panel opens.
        Assert.True(panel.transform.Find("Pages/equip").gameObject.activeSelf);

        // Index 4 hides the equip page and shows the ways page.
        Run(() => panel.SetIndex(4));
        Assert.False(panel.transform.Find("Pages/equip").gameObject.activeSelf);
        ListItem_StrongerGoTo[] ways = panel.GetComponentsInChildren<ListItem_StrongerGoTo>();
        // Three ways are listed, the first of them about dungeons.
        Assert.Equal(3, ways.Length);
        Assert.Equal("Clear dungeons for experience", ways[0].transform.Find("Label_Dec").GetComponent<UILabel>().text);
    }
}

// The jobs over loopback against the game server stand-in: a new character claims its first day's
// reward and buys in the shop and in the Diamond Store's tab with it.
public class ShopServerTests
{
    /// <summary>
    /// Works the same as ShopTests.Click: the sprite found under root by its key, with its onClick
    /// invoked at once.
    /// </summary>
    static void Click(Component root, string key)
    {
        GameObject button = UI.GetUIElement<UISprite>(root.transform)[key].gameObject;
        UIEventListener.Get(button).onClick(button);
    }

    [Fact]
    public void TheFirstDaysRewardPaysForALotInTheShopAndOneInTheDiamondStoresTab()
    {
        // The ready check also waits for the gift packs and all seven first-day rewards, since the
        // body starts on the welfare page.
        string log = GameHost.Logged(() => GameHost.OnServer("buyer", "Buyer",
            () => PLAYER.CurrentActor != null && !PLAYER.MapTransforming && GiftPackManager.IsInited && PLAYER.reward7DaysList.Count == 7,
            () =>
            {
                Widget_Function menu = UI.GetPanel<Panel_PlayerInfoSimple>().function;

                // The first day's reward (FirstSevenDailyReward 1: 1000 gold, 10 diamonds).
                Click(menu, "welfare");
                Panel_Welfare welfare = UI.GetPanel<Panel_Welfare>();
                GameHost.Frames(2); // it opens on the sign-in page that the entry asked for
                // Tab1 is turned on by hand, then FramesUntil waits until its rows exist.
                welfare.transform.Find("TabGroup/Tab1").GetComponent<UIToggle>().value = true;
                Assert.True(GameHost.FramesUntil(() => welfare.GetComponentsInChildren<ListItem_Welfare>().Length > 0));
                Click(welfare.GetComponentsInChildren<ListItem_Welfare>()[0], "Btn");
                // With the reward's 1000 gold, an exact 1000 means the character had no gold
                // before it.
                Assert.True(GameHost.FramesUntil(() => PLAYER.Currrencise[CurrenciesType.GOLD] == 1000));
                Assert.Equal(0, PLAYER.reward7DaysList[0].State);
                Click(welfare, "Close");

                // A lot of the General Store's first goods (ShopGoods 1: 5 Ruby Chips for 100 gold).
                Click(menu, "Shop");
                Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                // The server's store lists four goods; the check also waits until the panel has
                // built its rows.
                Assert.True(GameHost.FramesUntil(() => PLAYER.Shoplist[1].Goods.Count == 4 && shop.GetComponentsInChildren<ListItem_Shop>().Length > 0));
                Click(shop.GetComponentsInChildren<ListItem_Shop>()[0], "Bg");
                Click(UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true), "Buy");
                // 1000 minus the lot's 100 leaves 900 gold, along with the lot's 5 items.
                Assert.True(GameHost.FramesUntil(() => PLAYER.GetItemNum(2001) == 5 && PLAYER.Currrencise[CurrenciesType.GOLD] == 900));

                // The Diamond Store's button, then its Gem Store tab (Shop 4: a Sapphire for 10 diamonds).
                GameObject diamondStore = shop.transform.Find("BtmGrid/3").gameObject;
                UIEventListener.Get(diamondStore).onClick(diamondStore);
                // One frame lets the store switch before its tab is turned on.
                GameHost.Frames(1);
                shop.transform.Find("TabGroup/Toggle_ShopID4").GetComponent<UIToggle>().value = true;
                // The server's shop 4 lists two goods.
                Assert.True(GameHost.FramesUntil(() => PLAYER.Shoplist[4].Goods.Count == 2));
                Click(shop.GetComponentsInChildren<ListItem_Shop>()[0], "Bg");
                Click(UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true), "Buy");
                // The first day's 10 diamonds minus the 10 paid leaves 0.
                Assert.True(GameHost.FramesUntil(() => PLAYER.GetItemNum(2002) == 1 && PLAYER.Currrencise[CurrenciesType.Diamond] == 0));
                Click(UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true), "Mask");
                Click(shop, "Close");
            }));
        Assert.DoesNotContain("Exception", log);
    }

    // In WelfareConfig's holiday window, by a test's synced time: the wall's count rises with a
    // packet opened; then, behind the purchase (VIP 1, set on the stand-in's character) and with 24
    // packets open, its reset is paid and answered, and the wall is closed again.
    [Fact]
    public void TheRedPacketWallCountsItsPacketsAndIsReset()
    {
        // The wall holds 28 packets, the same 28 the history label counts against.
        Func<bool> inTown = () => PLAYER.CurrentActor != null && !PLAYER.MapTransforming && RedPackManager.packDic.Count == 28
            && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null;
        string log = GameHost.Logged(() => GameHost.OnServer("packer", "Packer", inTown, () =>
        {
            UILabel history = OpenTheWall();
            Assert.Equal("0/28", history.text);
            ListItem_RedPack packet = UI.GetPanel<Panel_ChristmasActivity>().GetComponentsInChildren<ListItem_RedPack>()[0];
            UIEventListener.Get(packet.gameObject).onClick(packet.gameObject);
            // The expected box text is the open prompt with the coin label removed and the Free
            // label as its argument, as the first packet costs nothing.
            string free = string.Format(TEXT.MESSAGE("RedPackOpenConfirm").Replace(TEXT.LABEL("Coin4"), string.Empty), TEXT.LABEL("Free"));
            Assert.True(ShopTests.MessageBoxShows(free));
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>())
                box.OnYes();
            Assert.True(GameHost.FramesUntil(() => history.text == "1/28"));
            // After the free packet the next one costs 20.
            Assert.Equal(20, RedPackManager.OpenNextPackCost);

            GameServer.World world = GameHost.Server.World;
            GameServer.Character me = world.Find(0, "Packer");
            // The lock on world keeps this edit whole while the server also uses the character;
            // the client sees the change only on its next entry.
            lock (world)
            {
                me.VipExp = 10;
                me.Currencies[(int)CurrenciesType.Diamond] = 100;
                // Entries 2 to 24, 23 in all, join the one already opened, giving the 24 that
                // RedPacketsEver states.
                for (int i = 2; i <= 24; i++)
                    me.RedPackets += "|" + i + ":1";
                me.RedPacketsEver = 24;
            }
            // In again, for the entry's VIP and wall.
            UI.GetPanel<Panel_ChristmasActivity>().SetVisible(false);
            // Waits until the new entry brings the 24 opened packets.
            Relog(() => inTown() && RedPackManager.openCntHistory == 24);

            history = OpenTheWall();
            Assert.Equal("24/28", history.text);
            // Reset is on the wall's own panel, inside page 4.
            Click(UI.GetPanel<Panel_ChristmasActivity>().transform.Find("Pages/Page4/RedPackWall").GetComponent<Panel_RedPackWall>(), "Reset");
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>())
                box.OnYes();
            // The reset empties the history back to 0/28 and takes all 100 diamonds set on the
            // server.
            Assert.True(GameHost.FramesUntil(() => history.text == "0/28" && PLAYER.Currrencise[CurrenciesType.Diamond] == 0));
        }));
        Assert.False(log.Contains("Exception"), log);
        // The server itself logs the reset, which shows the request reached it.
        Assert.Contains("Packer resets the red packet wall", log);
    }

    static bool InTown()
    {
        // The same check as the wall test's, without the packet count.
        return PLAYER.CurrentActor != null && !PLAYER.MapTransforming && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null;
    }

    // Back to the barracks and in again, from the option panel's change of character, until inTown
    // holds.
    static void Relog(Func<bool> inTown)
    {
        // Changing character and confirming the quit leads back to the barracks.
        UI.GetPanel<Panel_Option>().OnReplaceChar();
        UI.GetPanel<Panel_QuitToBarrack>().OnButton_Quit();
        // The wait needs both the barracks panel and its active start button before touching it.
        Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_Barracks>() && UI.GetPanel<Panel_Barracks>().transform.Find("Btn_Start").gameObject.activeSelf));
        GameObject start = UI.GetPanel<Panel_Barracks>().transform.Find("Btn_Start").gameObject;
        UIEventListener.Get(start).onClick(start);
        // Fails the test if the given check never holds within FramesUntil's wait.
        Assert.True(GameHost.FramesUntil(inTown));
    }

    // The HUD's gift slot: the gift mount (PetConfig LegendMounts) is refused on the day the
    // character was made; with the stand-in's character behind the mount's claim (taken a day
    // before), in again, the gift pet (LegendPets) is given.
    [Fact]
    public void TheGiftMountIsRefusedOnTheCreationDayAndTheGiftPetGivenTheDayAfterTheMount()
    {
        string log = GameHost.Logged(() => GameHost.OnServer("rider", "Rider", InTown, () =>
        {
            Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "Mount");
            // On the day the character was made, the mount claim ends in this toast.
            Assert.True(GameHost.FramesUntil(() => ShopTests.ToastShows("Time not reach")));
            Assert.NotEqual(PLAYER.GiftMountMode.Got, PLAYER.GiftMountGot);

            GameServer.World world = GameHost.Server.World;
            GameServer.Character me = world.Find(0, "Rider");
            // Moving the creation back a day makes the mount claimable.
            lock (world)
                me.Created = me.Created.AddDays(-1);
            Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "Mount");
            // The given mount is pet 50000003.
            Assert.True(GameHost.FramesUntil(() => PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GetPetById(50000003).IsHave));
            UI.GetPanel<Panel_PetPreviewNew>().SetVisible(false);
            lock (world)
                me.LegendMountTaken = me.LegendMountTaken.AddDays(-1);
            Relog(() => InTown() && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Unlock);
            // The mount stays claimed across the new entry.
            Assert.Equal(PLAYER.GiftMountMode.Got, PLAYER.GiftMountGot);
            Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "Mount");
            // The gift pet, 40000002, must be in the pet list.
            Assert.True(GameHost.FramesUntil(() => PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got && PLAYER.m_pet_list.Exists(pet => pet.ID == 40000002)));
        }));
        Assert.False(log.Contains("Exception"), log);
    }

    // A change of character with a goods' detail open, then in again: the shop's panels, gone with
    // the town, are no longer told of the currencies.
    [Fact]
    public void AChangeOfCharacterWithAGoodsDetailOpenAndBackInThrowsNothing()
    {
        string log = GameHost.Logged(() => GameHost.OnServer("leaver", "Leaver", InTown, () =>
        {
            Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "Shop");
            Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
            Assert.True(GameHost.FramesUntil(() => shop.GetComponentsInChildren<ListItem_Shop>().Length > 0));
            // The goods' detail is left open on purpose before the change of character.
            Click(shop.GetComponentsInChildren<ListItem_Shop>()[0], "Bg");
            // Relog's own assertions and Logged's capture catch anything the shop's panels throw
            // during the change.
            Relog(InTown);
        }));
        Assert.False(log.Contains("Exception"), log);
    }

    // The town menu's holiday button, its wall tab, with the synced time in the holiday window.
    static UILabel OpenTheWall()
    {
        // ServerTime is one day after the holiday start in WelfareConfig row 1, and GameSyncTime
        // is now, so the client's clock reads inside the window.
        RefreshTimer.inst.ServerTime = DateTime.Parse(DataProperty.DataListManager.inst.GetData("WelfareConfig", 1).GetString("ChristmasStart")).AddDays(1);
        RefreshTimer.inst.GameSyncTime = DateTime.Now;
        Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "ChristmasActivity");
        Panel_ChristmasActivity holiday = UI.GetPanel<Panel_ChristmasActivity>();
        // One frame lets the panel open before its tab is turned on.
        GameHost.Frames(1);
        holiday.transform.Find("TabGroup/Tab4").GetComponent<UIToggle>().value = true;
        // Two frames let the wall page build its label before it is returned.
        GameHost.Frames(2);
        return holiday.transform.Find("Pages/Page4/RedPackWall/Label_History").GetComponent<UILabel>();
    }
}
