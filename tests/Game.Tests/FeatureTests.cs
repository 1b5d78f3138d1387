/*
 * Feeds server messages to the client's handlers through GameHost.Reply and checks the state each
 * leaves behind, from the server list and inventory to teams and shop refreshes. Most tests begin
 * with GameHost.Start, and three then call EnterAsHero for the player's own character. The last
 * two tests build a new character in town with GameHost.NewCharacterEntersTheTown and end with
 * ClearSaveInfo, so that character does not carry into later tests. Several tests resend the same
 * message, sometimes changed, to check what a repeated reply does.
 */
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;
using Xunit;

// Feature jobs: server messages go to NET's own handlers by their message id, as the network
// layer hands them over (there is no game server here).
public class FeatureTests
{
    // The own character's info, as the zone sends it on entering.
    static void EnterAsHero()
    {
        // The info is sent only when none is held, so a character left by an earlier test stays as
        // it is; the uid comes from PLAYER so the reply matches the current character.
        if (PLAYER.CurrentActorInfo == null)
            GameHost.Reply(new PKS_ZC_CHARACTER_INFO { uid = PLAYER.current_character_uid, id = 900, name = "Hero", jobID = "JianShi", level = 5 });
    }

    [Fact]
    public void TheServerListReplyHidesUnlistedServersAndAClickPicksTheServer()
    {
        GameHost.Start();
        // The checks below need the login screen, so a game that an earlier test left in another
        // scene is sent back and given 30 frames to load.
        if (Singleton<GameManager>.inst.CurrentScene() != "Login")
        {
            // Back to the login screen, as a relogin does.
            Singleton<GameManager>.inst.ChangeScene("Login");
            GameHost.Frames(30);
        }
        // A reply for a group the table does not hold changes nothing.
        PKS_BC_SERVER_LIST stray = new PKS_BC_SERVER_LIST { recommendMainId = 9 };
        stray.list.Add(new PKS_BC_SERVER_LIST.ServerInfo { mainid = 9 });
        GameHost.Reply(stray);
        // The recommendation still has ID 1, which shows the stray reply's recommendMainId of 9
        // was not applied.
        Assert.Equal(1, ServerManager.Instance.GetRecommand().ID);

        PKS_BC_SERVER_LIST reply = new PKS_BC_SERVER_LIST { recommendMainId = 2 };
        // Server 2 is marked busy; the status sprite checked below must be red for this state.
        reply.list.Add(new PKS_BC_SERVER_LIST.ServerInfo { mainid = 2, state = (int)ServerItem.State.Busy });
        GameHost.Reply(reply);

        // The last-servers reply (none yet) opens the list on the recommended server's group.
        GameHost.Reply(new PKS_BC_LAST_MAIN_IDS());
        Panel_ServerList panel = UI.GetPanel<Panel_ServerList>();
        Assert.True(panel.IsVisible());
        ListItem_ServerItem[] items = panel.GetComponentsInChildren<ListItem_ServerItem>(true);
        // The first item is hidden because its server was not in the reply, while the second
        // carries server 2's name.
        Assert.False(items[0].gameObject.activeSelf);
        Assert.Equal("Local 2", items[1].Info.Name);
        Assert.Equal("red", items[1].transform.Find("Sprite_Status").GetComponent<UISprite>().spriteName);
        // Clicking the item makes server 2 the game server and returns to the login panel.
        items[1].OnItemClick(items[1].gameObject);
        Assert.Equal(2, PLAYER.GameServerID);
        Assert.True(UI.IsPanelVisible<Panel_Login>());
    }

    [Fact]
    public void AnItemUpdateAddsAStackAndAnEmptyStackLeavesTheInventory()
    {
        GameHost.Start();
        // Counting before and after lets the test pass whatever stacks of type 2001 the player
        // already holds.
        int before = PLAYER.GetItemNum(2001);
        PKS_ZC_ITEM item = new PKS_ZC_ITEM { uid = 77001, type_id = 2001, pileNum = 3, equip_index = -1 };
        PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
        update.items_list.Add(item);
        GameHost.Reply(update);
        Assert.Equal(before + 3, PLAYER.GetItemNum(2001));

        // The same update is resent with a pile of 0, which must remove the card with uid 77001
        // and bring the count back to its start.
        item.pileNum = 0;
        GameHost.Reply(update);
        Assert.Null(PLAYER.GetCardByUID(77001));
        Assert.Equal(before, PLAYER.GetItemNum(2001));
    }

    [Fact]
    public void TheQuestListReplacesTheQuests()
    {
        GameHost.Start();
        PKS_ZC_QUEST_LIST list = new PKS_ZC_QUEST_LIST();
        list.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(list);
        Assert.Equal(1, QuestManager.curMainQuest.ID);
        // Assert.Single shows the list replaced the quest dictionary instead of adding to quests
        // left by earlier tests.
        Assert.Single(QuestManager.questDic);
        Assert.True(PLAYER.IsQuestMonster("11001"));

        // While quest 1 is open, monster 11001 counts as a quest monster; marking the quest
        // complete and resending the list must clear that.
        list.MainList[0].is_complete = true;
        GameHost.Reply(list);
        Assert.False(PLAYER.IsQuestMonster("11001"));
    }

    [Fact]
    public void ThePetListFillsThePlayersPets()
    {
        GameHost.Start();
        PKS_ZC_PET_LIST list = new PKS_ZC_PET_LIST { PcCreateTime = "2026-01-01 10:00:00", LegendPetState = "0|2026-01-01 10:00:00", FruitTime = "2026-01-01 10:00:00", CrystalTime = "2026-01-01 10:00:00" };
        list.Pets.Add(new PKS_ZC_PET { Uid = 5001, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1 });
        list.Pets.Add(new PKS_ZC_PET { Uid = 5002, TypeId = 40000002, Type = 2, Level = 1, PileNum = 4, EquipIndex = -1 });
        GameHost.Reply(list);
        // The type 1 entry goes to m_pet_list and the type 2 entry to pet_piece_list, so each
        // holds exactly one, and the PileNum of 4 becomes the PieceCount.
        Assert.Equal(5001UL, Assert.Single(PLAYER.m_pet_list).Uid);
        Assert.Equal(4, Assert.Single(PLAYER.pet_piece_list).PieceCount);
    }

    [Fact]
    public void AChatLineReachesItsChannelAndTheWorldChannel()
    {
        GameHost.Start();
        PKS_ZC_CHAT_LIST list = new PKS_ZC_CHAT_LIST();
        list.list.Add(new PKS_ZC_CHAT_INFO { uid = 4242, name = "Ann", content = "hello", chatChannel = (int)DEF_CHAT.Type.Team, level = 3 });
        GameHost.Reply(list);
        // History[^1] is the newest entry: a Team line must appear in both the Team channel and
        // the All channel.
        Assert.Equal("hello", ((YunvaIM.TextMsgData)ChatManager.Inst.Dic[DEF_CHAT.Type.Team].History[^1]).text);
        Assert.Equal("hello", ((YunvaIM.TextMsgData)ChatManager.Inst.Dic[DEF_CHAT.Type.All].History[^1]).text);
    }

    [Fact]
    public void TheFriendListPutsOnlineFriendsFirst()
    {
        GameHost.Start();
        PKS_ZC_FRIEND_LIST list = new PKS_ZC_FRIEND_LIST();
        // The offline friend has the higher level and comes first in the reply, so uid 2 at the
        // front shows online friends are sorted ahead of both.
        list.list.Add(new FRIEND_SIMPLE_INFO { uid = 1, name = "Off", level = 50, isLogin = false });
        list.list.Add(new FRIEND_SIMPLE_INFO { uid = 2, name = "On", level = 10, isLogin = true });
        GameHost.Reply(list);
        Assert.Equal(2, Friends.allFriends[0].Uid);
    }

    [Fact]
    public void APurchaseThroughThePlatformSdkAnswersUnpaidAndGrantsNothing()
    {
        GameHost.Start();
        EnterAsHero();
        int diamonds = PLAYER.Currrencise[CurrenciesType.Diamond];
        int vipExp = VIPManager.Inst.VIPExp;

        // The order goes through the SDK without payment, so an order id is issued while diamonds
        // and VIP exp stay as read before.
        VIPManager.Inst.PayForProduct("2", "Diamond60", 6, PLAYER.PayServerID.ToString(), diamonds);

        Assert.NotEqual(string.Empty, Singleton<SDKUtil>.inst.GetOrderId());
        Assert.Equal(diamonds, PLAYER.Currrencise[CurrenciesType.Diamond]);
        Assert.Equal(vipExp, VIPManager.Inst.VIPExp);
    }

    [Fact]
    public void ACreatedTeamMakesThePlayerCaptainUntilHeQuits()
    {
        GameHost.Start();
        EnterAsHero();
        // The captain uid is the player's own, which is why IsCaptain holds once member 55 joins.
        GameHost.Reply(new PKS_ZC_CREATE_TEAM { teamID = 7, teamType = 1, captainUid = PLAYER.current_character_uid });
        GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = 55, charName = "Bob", level = 9 });
        Assert.True(TeamManager.IsCaptain);
        Assert.Equal("Bob", TeamManager.myTeam.GetMemberName(55));

        // An empty quit message is enough to leave the team.
        GameHost.Reply(new PKS_ZC_QUIT_TEAM());
        Assert.False(TeamManager.InTeam);
    }

    [Fact]
    public void TheShopShowsTheGoodsOnSaleAndABoughtItemGoesToTheInventory()
    {
        GameHost.Start();
        EnterAsHero();
        // Shop 1 opens with the single good id 1; the message carries no price, so the 100 checked
        // below does not come from this reply.
        PKS_ZC_OPEN_SHOP open = new PKS_ZC_OPEN_SHOP { shop_type = 1, nextRefreshTime = "2026-01-02 00:00:00", refreshCost = 20 };
        open.goods.Add(1);
        GameHost.Reply(open);
        IGoods goods = Assert.Single(PLAYER.Shoplist[1].Goods);
        Assert.Equal(100, goods.Price);

        int before = PLAYER.GetItemNum(2001);
        // A successful buy adds the items in itemsadd, so 5 of type 2001 raise the count by
        // exactly 5.
        PKS_CC_CARD_BUY bought = new PKS_CC_CARD_BUY { result = PKS_CC_CARD_BUY.RESULT.RESULT_OK, shopid = 1, card_type_id = 1, num = 5 };
        bought.itemsadd.Add(new PKS_ZC_ITEM { uid = 77100, type_id = 2001, pileNum = 5, equip_index = -1 });
        GameHost.Reply(bought);
        Assert.Equal(before + 5, PLAYER.GetItemNum(2001));
    }

    // The HUD's store asks for its goods twice (its tab's toggle opens it again), and both are
    // answered: the first buy's refusal reaches the detail that the listed goods opened.
    [Fact]
    public void TheFirstBuyAfterTheStoreOpensIsAnswered()
    {
        // A new character in town with quest 1 sets up the HUD, so its Shop button can be clicked.
        GameHost.NewCharacterEntersTheTown(6, 61, "Dana", 10);
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        GameHost.Frames(30);
        ShopTests.Click(UI.GetPanel<Panel_PlayerInfoSimple>().function, "Shop");
        GameHost.Frames(1);
        PKS_ZC_OPEN_SHOP open = new PKS_ZC_OPEN_SHOP { shop_type = 1, nextRefreshTime = "2026-12-14 00:00:00", refreshCost = 20 };
        open.goods.Add(1);
        // The same open reply is sent twice, once for each request the store makes.
        GameHost.Reply(open);
        GameHost.Reply(open);
        ShopTests.Click(UI.GetPanel<Panel_ShopSystem>().GetComponentInChildren<ListItem_Shop>(), "Bg");
        ShopTests.Click(UI.GetPanel<Panel_ShopChildren>().GetComponentInChildren<Panel_ShopDetail>(true), "Buy");
        // The refusal for lack of gold must reach the detail panel, which shows it as a toast with
        // this text.
        GameHost.Reply(new PKS_CC_CARD_BUY { result = PKS_CC_CARD_BUY.RESULT.FAILED_NOTENOUGH_GOLD, shopid = 1, card_type_id = 1, num = 1 });
        Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(), toast => toast.transform.Find("Label_Description").GetComponent<UILabel>().text == "Not enough Gold.");
        Singleton<GameManager>.inst.ClearSaveInfo();
    }

    // A paid refresh of the General Store, then back to the barrack: the account's next character
    // is asked with its own count of refreshes.
    [Fact]
    public void TheNextCharacterOnTheAccountSeesItsOwnRefreshCount()
    {
        GameHost.NewCharacterEntersTheTown(6, 62, "Bram", 10);
        // Calling the refresh request's callback with true completes the paid refresh without a
        // server.
        PLAYER.Shoplist[1].Refresh().callback(true, null);
        // Back to the barrack, then another character on the same account enters the town.
        GameHost.Reply(new PKS_ZC_BACK_TO_BARRACK());
        GameHost.NewCharacterEntersTheTown(6, 63, "Cara", 10);
        // args[1] of a new refresh request is the refresh count; it must be 0 for the new
        // character rather than the earlier character's count.
        Assert.Equal(0, (int)PLAYER.Shoplist[1].Refresh().args[1]);
        Singleton<GameManager>.inst.ClearSaveInfo();
    }
}
