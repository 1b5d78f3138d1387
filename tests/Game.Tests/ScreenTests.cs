using System;
using Engine.Foundation;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// The screens of the jobs opened as a user opens them (the panels' own buttons and handlers, the
// server's replies fed to NET), with the placeholders standing for their prefabs: each lookup the
// screen makes is answered, and no exception reaches the log.
public class ScreenTests
{
    static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
    }

    // An account with no character opens the create screen, one with a character the barracks.
    static void Login(params int[] uids)
    {
        GameHost.Login("Ivo", 60, uids);
    }

    // The character enters the town with gold and its first main quest; returns the HUD.
    static Panel_PlayerInfoSimple EnterTown()
    {
        Login(31);
        Click(UI.GetPanel<Panel_Barracks>().transform.Find("Btn_Start").gameObject);
        PKS_ZC_Currencies money = new PKS_ZC_Currencies();
        money.list.Add(new PKS_ZC_Coin { type = 3, value = 1000 });
        PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = 6, uid = 31, name = "Ivo", jobID = "JianShi", level = 60, zoneID = 1, posX = 10, posY = 10 };
        GameHost.Reply(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1, myself = new PKS_ZC_CHAR_ALL_INFO { info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST(), currencies = money } });
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        // The loading screen goes a second after the town is loaded.
        GameHost.Frames(60);
        return UI.GetPanel<Panel_PlayerInfoSimple>();
    }

    // Back to the login, as the disconnect box does.
    static void LeaveTown()
    {
        UI.CloseAllPanel(false);
        Singleton<GameManager>.inst.ClearSaveInfo();
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
    }

    static UIToggle Tab(IPanel panel, string path)
    {
        return panel.transform.Find(path).GetComponent<UIToggle>();
    }

    static void NoException(string log)
    {
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void TheCreateScreenSwitchesToTheFemaleJobsAndRollsTheDice()
    {
        Barracks barracks = null;
        string log = GameHost.Logged(() =>
        {
            Login();
            barracks = UI.GetPanel<Panel_CreateCharacter>().GetComponent<Barracks>();
            Click(Array.Find(barracks.btnList, b => b.name == "BtnFeMale"));
            Click(Array.Find(barracks.btnList, b => b.name == "Shazi"));
            GameHost.Frames(10);
        });
        NoException(log);
        Assert.Equal(1f, barracks.sexCheck_icon[1].alpha);
        Assert.Equal(0f, barracks.sexCheck_icon[0].alpha);
        ListItem_Job[] jobs = barracks.baseJobGrid.GetComponentsInChildren<ListItem_Job>();
        Assert.Equal(JobChangingManager.BaseJobFList.Count, jobs.Length);
        Assert.All(jobs, job => Assert.Equal(2, job.MyInfo.Gender));
        // The dice turns and comes to rest.
        Assert.Equal("button_shaizi", barracks.Sz.spriteName);
    }

    [Fact]
    public void TheTabbedScreensOpenFromTheirButtonsOnTheirFirstTab()
    {
        string log = GameHost.Logged(() =>
        {
            Panel_PlayerInfoSimple hud = EnterTown();
            try
            {
                // The mailbox selects its notice tab, which asks for the mails.
                Click(hud.function.transform.Find("Sprite_Mail").gameObject);
                GameHost.Frames(1);
                Panel_Email mail = UI.GetPanel<Panel_Email>();
                Assert.True(mail.IsVisible());
                Assert.True(Tab(mail, "TabGroup/Tab1").value);
                Assert.False(mail.transform.Find("Sprite_Tab1").GetComponent<UISprite>().enabled);

                // The pets open on the page of the tab chosen for them.
                Click(hud.action.transform.Find("Sprite_Pet").gameObject);
                GameHost.Frames(1);
                GameHost.Frames(2);
                Panel_Pet pets = UI.GetPanel<Panel_Pet>();
                Assert.True(pets.IsVisible());
                int tab = Array.FindIndex(pets.transform.Find("TabGroup").GetComponentsInChildren<UIToggle>(), t => t.value);
                Assert.True(tab >= 0);
                for (int i = 0; i < 4; i++)
                    Assert.Equal(i == tab, pets.transform.Find("PageGroup").GetChild(i).gameObject.activeSelf);

                // The world boss screen selects its first level group.
                Click(hud.worldBoss.transform.Find("Sprite_Boss").gameObject);
                GameHost.Frames(1);
                Panel_WorldBoss boss = UI.GetPanel<Panel_WorldBoss>();
                Assert.True(boss.IsVisible());
                UIToggle first = boss.transform.Find("tabGroup").GetChild(0).GetComponent<UIToggle>();
                Assert.True(first.value);
                Assert.False(first.transform.Find("Background/tab").GetComponent<UILabel>().enabled);

                // The camp's rank list asks for the ranks of the camp its first tab names.
                Panel_CampCelebrity celebrity = UI.GetPanel<Panel_CampCelebrity>();
                celebrity.SetVisible(true);
                GameHost.Frames(1);
                Click(celebrity.transform.Find("Sprite_Rank").gameObject);
                GameHost.Frames(1);
                Assert.True(UI.GetPanel<Panel_RankList>().IsVisible());
                Assert.True(Tab(UI.GetPanel<Panel_RankList>(), "TabGroup/1").value);
                Assert.Equal(1, CampManager.curCampId);
                GameHost.Frames(5);
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }

    [Fact]
    public void TheShopShowsItsClerkItsGoodsAndTheirDetail()
    {
        string log = GameHost.Logged(() =>
        {
            Panel_PlayerInfoSimple hud = EnterTown();
            try
            {
                Click(hud.function.transform.Find("Sprite_Shop").gameObject);
                GameHost.Frames(1);
                Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                Assert.True(shop.IsVisible());
                PKS_ZC_OPEN_SHOP open = new PKS_ZC_OPEN_SHOP { shop_type = 1, nextRefreshTime = "2026-01-02 00:00:00", refreshCost = 20 };
                open.goods.Add(1);
                GameHost.Reply(open);
                GameHost.Frames(3);

                // The goods and the empty places after them.
                ListItem_Shop[] items = shop.GetComponentsInChildren<ListItem_Shop>();
                Assert.True(items.Length > 1);
                Assert.Equal("empty", items[items.Length - 1].transform.Find("Sprite_State").GetComponent<UISprite>().spriteName);

                // The detail of the goods counts one more with its "+" button.
                Click(items[0].transform.Find("Sprite_Bg").gameObject);
                Transform detail = UI.GetPanel<Panel_ShopChildren>().transform.Find("Panel_ShopDetail");
                Assert.True(detail.gameObject.activeInHierarchy);
                Click(detail.Find("Sprite_Btn+").gameObject);
                Assert.Equal("2", detail.Find("Label_BuyCnt").GetComponent<UILabel>().text);
                Assert.Equal("200", detail.Find("Label_Cost").GetComponent<UILabel>().text);
                GameHost.Frames(5);
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }

    [Fact]
    public void TheMountScreenShowsTheStatsOfTheFirstMount()
    {
        string log = GameHost.Logged(() =>
        {
            Panel_PlayerInfoSimple hud = EnterTown();
            try
            {
                Click(hud.action.transform.Find("Sprite_Mount").gameObject);
                GameHost.Frames(1);
                Panel_MountNew mounts = UI.GetPanel<Panel_MountNew>();
                Assert.True(mounts.IsVisible());
                // The first mount stat's numbered label ("Prop2" + index).
                Assert.NotEqual(string.Empty, mounts.transform.Find("Label_Prop21").GetComponent<UILabel>().text);
                GameHost.Frames(5);
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }

    // Entering the world with a sword and an armour in the bag offers both, one at a time: the
    // sword's countdown (its Time, 5 s) asks to wear it, and the server's answer moves on to the
    // armour.
    [Fact]
    public void TheFastEquipMovesOnOnceWhenTheCountdownEquips()
    {
        string log = GameHost.Logged(() =>
        {
            EnterTown();
            try
            {
                PKS_ZC_ENTER_WORLD world = new PKS_ZC_ENTER_WORLD { MountStrengthen = new PKS_ZC_PET_MOUNTS_STRENGTHEN() };
                world.items_list.Add(new PKS_ZC_ITEM { uid = 88001, type_id = 1001, pileNum = 1, equip_index = -1 });
                world.items_list.Add(new PKS_ZC_ITEM { uid = 88002, type_id = 1002, pileNum = 1, equip_index = -1 });
                GameHost.Reply(world);
                Panel_EquipFast fast = UI.GetPanel<Panel_EquipFast>();
                Assert.True(fast.IsVisible());
                UILabel name = fast.transform.Find("Label_EquipName").GetComponent<UILabel>();
                Assert.Equal("Iron S..", name.text);
                GameHost.Frames(30 * 7);
                GameHost.Reply(new PKS_ZC_CARD_EQUIP { result = PKS_ZC_CARD_EQUIP.RESULT.SUCCESS, card_uid = 88001, card_type_id = 1001, character_uid = PLAYER.current_character_Id, equip_index = 0 });
                Assert.True(fast.IsVisible());
                Assert.Equal("Leathe..", name.text);
                fast.transform.Find("Sprite_Close").SendMessage("OnClick");
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }

    // The holiday screen's limited-time pet tab, open when the holiday rewards' reply comes, is
    // filled again: the pet that came meanwhile is shown as had, with its detail button.
    [Fact]
    public void TheHolidayPetTabIsFilledAgainWhenTheHolidayRewardsChange()
    {
        string log = GameHost.Logged(() =>
        {
            EnterTown();
            try
            {
                PKS_ZC_PET_LIST list = new PKS_ZC_PET_LIST { PcCreateTime = "2026-01-01 10:00:00", LegendPetState = "0|2026-01-01 10:00:00", FruitTime = "2026-01-01 10:00:00", CrystalTime = "2026-01-01 10:00:00" };
                GameHost.Reply(list);
                Panel_ChristmasActivity holiday = UI.GetPanel<Panel_ChristmasActivity>();
                holiday.SetVisible(true);
                GameHost.Frames(1);
                Tab(holiday, "TabGroup/Tab6").value = true;
                GameHost.Frames(1);
                GameObject detail = holiday.transform.Find("Sprite_GreenBtn").gameObject;
                Assert.False(detail.activeSelf);
                list.Pets.Add(new PKS_ZC_PET { Uid = 5101, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1 });
                GameHost.Reply(list);
                GameHost.Reply(new PKS_ZC_CHRISTMAS_SEVEN_DAILY());
                GameHost.Frames(1);
                Assert.True(detail.activeSelf);
                Assert.False(holiday.transform.Find("Sprite_RedBtn").gameObject.activeSelf);
                holiday.SetVisible(false);
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }

    // A random event's reward screen goes on to the next treasure map on Continue; the server's
    // answer that the map was used shows no failure.
    [Fact]
    public void AUsedTreasureMapShowsNoFailure()
    {
        string log = GameHost.Logged(() =>
        {
            EnterTown();
            try
            {
                PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
                update.items_list.Add(new PKS_ZC_ITEM { uid = 88101, type_id = 3003, pileNum = 1, equip_index = -1 });
                GameHost.Reply(update);
                // The table holds no treasure map (a Type 3 item of ItemType 6): the book stands for one.
                PLAYER.GetCardByUID(88101).ItemType = 6;
                GameHost.Reply(new PKS_ZC_TREASURE_EVENT_REWRD { Type = 1 });
                Panel_TreasureReward reward = UI.GetPanel<Panel_TreasureReward>();
                Assert.True(reward.IsVisible());
                Click(reward.transform.Find("Sprite_Continue").gameObject);
                GameHost.Reply(new PKS_ZC_ITEM_USE { Result = PKS_ZC_ITEM_USE.RESULT.SUCCESS, TypeId = 3003, InstanceId = PLAYER.current_character_Id });
                Assert.True(ShopTests.ToastShows(TEXT.MESSAGE("GoTreasure")));
                Assert.False(ShopTests.ToastShows("Use Failed "));
            }
            finally
            {
                LeaveTown();
            }
        });
        NoException(log);
    }
}
