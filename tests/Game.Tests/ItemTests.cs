/*
 * Each test first gets the own character into town through InTown, which reuses a session already
 * there. It then feeds the zone's messages through GameHost.Reply and drives the panels by
 * toggling their cells and calling their sprites' click handlers. Finally it asserts on PLAYER's
 * state and on label texts. Logged fails a step whenever the captured console shows an exception.
 * The game keeps its state in statics that every test shares, so Dispose hands the next test a
 * login scene, and GameHost's assembly attribute keeps the tests serial.
 */
using System;
using Engine.Foundation;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// Items, equipment, pets, mounts, skills and the job change, run in town as a player would: the
// zone's replies fed to NET's own handlers, the panels' own buttons and list items clicked.
public class ItemTests : IDisposable
{
    // Back to the login, as the disconnect box does: the other tests find the game as it started.
    public void Dispose()
    {
        // xUnit makes a new instance for each test and calls Dispose after it, so this runs once
        // per test; outside the town there is nothing to leave.
        if (Singleton<GameManager>.inst.CurrentScene() != "Town")
            return;
        // Same order as EntryTests.Leave: the save info is cleared first, then the scene changes.
        Singleton<GameManager>.inst.ClearSaveInfo();
        Singleton<GameManager>.inst.ChangeScene("Login");
        // Thirty frames let the login scene load before the next test's InTown reads CurrentScene.
        GameHost.Frames(30);
    }

    // Runs a job and the frames after it; the job fails on any exception in the log.
    static void Logged(Action job)
    {
        // The trailing frames sit inside the capture, so an exception that a handler logs a frame
        // or more after a reply still fails the job. An exception thrown by the job itself leaves
        // Logged after the console is restored and fails the test directly.
        string log = GameHost.Logged(() =>
        {
            job();
            GameHost.Frames(5);
        });
        // The whole log is passed as the failure message, so a failing run shows the logged
        // exception.
        Assert.False(log.Contains("Exception"), log);
    }

    // The own character in town, as the zone's entry reply puts it there.
    static void InTown()
    {
        GameHost.Start();
        // The entry reply is sent only when the town or its actor is missing.
        if (Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null)
            return;
        // The uid comes from PLAYER.current_character_uid, so the entry matches the character the
        // client already holds. Id 5 is the actor id that the job change reply later repeats.
        PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = 5, uid = PLAYER.current_character_uid, name = "Hero", jobID = "JianShi", level = 30, zoneID = 1, posX = 10, posY = 10 };
        PKS_ZC_Currencies money = new PKS_ZC_Currencies();
        // The currencies start empty; a test that needs gold sets it afterwards through Gold.
        GameHost.Reply(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1, myself = new PKS_ZC_CHAR_ALL_INFO { info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST(), currencies = money } });
        // The main quest the character is on, as the zone lists it after the entry.
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        // The frames let the town scene load; the assert stops the test here if the entry did not
        // lead into the town.
        GameHost.Frames(30);
        Assert.Equal("Town", Singleton<GameManager>.inst.CurrentScene());
    }

    static PKS_ZC_ITEM Item(ulong uid, int typeId, int pile = 1)
    {
        // An equip_index of -1 marks an item that is not worn; the equip replies below carry the
        // worn slot (0 or 2) instead.
        return new PKS_ZC_ITEM { uid = uid, type_id = typeId, pileNum = pile, equip_index = -1 };
    }

    // The bag's one stack of a material.
    static PKS_ZC_ITEM Stack(int typeId, int pile)
    {
        // Each material type gets one fixed uid: type 3001 gives 903001, and 2001 gives 902001,
        // which are the uids that BagCell looks up. A later Stack of the same type therefore
        // updates the same card; for example, Stack(3001, 7) after Stack(3001, 12) leaves 7. The
        // tests send a pile of 0 when a stack is used up.
        return Item((ulong)(900000 + typeId), typeId, pile);
    }

    static void Items(params PKS_ZC_ITEM[] items)
    {
        // All the given items travel in a single update message, as the zone sends a bag change.
        PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
        update.items_list.AddRange(items);
        GameHost.Reply(update);
    }

    // A cell or row tapped: its toggle turns on (the prefab hands that to the cell).
    static void Click(Component cell)
    {
        UIToggle toggle = cell.GetComponent<UIToggle>();
        // Setting false first makes the next assignment a real change, so the toggle's change
        // handlers run even when the cell was already on.
        toggle.value = false;
        toggle.value = true;
    }

    // A button of a panel pressed: the sprite that the panel keeps under the key.
    static void Press(Component panel, string key)
    {
        // A sprite matches when the second piece of its underscore-split name equals the key:
        // "Btn_Equip" and "Btn_Equip_x" both match "Equip". Inactive children are searched too,
        // and the first match wins.
        foreach (UISprite sprite in panel.GetComponentsInChildren<UISprite>(true))
            if (sprite.name.Split('_').Length > 1 && sprite.name.Split('_')[1] == key)
            {
                // The listener's onClick is called directly, as NGUI does on a tap; nothing checks
                // whether the sprite is visible or enabled.
                UIEventListener.Get(sprite.gameObject).onClick(sprite.gameObject);
                return;
            }
        // A missing key fails the test at once instead of letting it run on without the press.
        Assert.Fail("no button " + key);
    }

    static string Label(Component panel, string key)
    {
        // This uses the same underscore naming as Press; a null return makes the caller's
        // Assert.Equal fail with the null shown.
        foreach (UILabel label in panel.GetComponentsInChildren<UILabel>(true))
            if (label.name.Split('_').Length > 1 && label.name.Split('_')[1] == key)
                return label.text;
        return null;
    }

    // The wait indicator that a request puts up until its reply comes.
    static bool Waiting()
    {
        // The search leaves out inactive objects, and only a visible indicator counts, so a hidden
        // Panel_Wait left in the tree reads as not waiting.
        foreach (Panel_Wait wait in UI.GetRoot().GetComponentsInChildren<Panel_Wait>())
            if (wait.IsVisible())
                return true;
        return false;
    }

    // The cell showing the item in the bag's grid (inBag) or in the worn slots.
    static ListItem_ItemNew BagCell(ulong uid, bool inBag = true)
    {
        // Only active cells are searched; empty cells have a null mCardInfo. inPackage separates
        // the bag's grid from the worn slots. A null return is what lets a test assert that an
        // item has left the bag.
        foreach (ListItem_ItemNew cell in UI.GetPanel<Panel_PackageNew>().GetComponentsInChildren<ListItem_ItemNew>())
            if (cell.mCardInfo != null && cell.mCardInfo.uid == uid && cell.inPackage == inBag)
                return cell;
        return null;
    }

    [Fact]
    public void TwoItemsShowInTheBagAndACellOpensTheEquipDetailThatEquipsAndUnequips()
    {
        InTown();
        Logged(() =>
        {
            // Two equipment cards and one ore stack (uid 903001) arrive in one bag update before
            // the bag opens.
            Items(Item(81001, 1001), Item(81002, 1002), Stack(3001, 20));
            UI.SetVisiblePanel<Panel_PackageNew>(true);
            // One frame lets the bag draw its cells before they are searched.
            GameHost.Frames(1);
        });
        Assert.NotNull(BagCell(81002));
        Assert.NotNull(BagCell(903001));

        Panel_EquipDetail detail = UI.GetPanel<Panel_EquipDetail>();
        Logged(() =>
        {
            Click(BagCell(81001));
            Assert.True(detail.IsVisible());
            Press(detail, "Equip");
            // The equip reply names slot 0; the client moves the card only on this reply, not on
            // the press.
            GameHost.Reply(new PKS_ZC_CARD_EQUIP { card_type_id = 1001, card_uid = 81001, character_uid = PLAYER.current_character_Id, equip_index = 0 });
        });
        Assert.True(PLAYER.GetCardByUID(81001).IsEquipped);
        // Once worn, the card no longer has a cell in the bag's grid.
        Assert.Null(BagCell(81001));
        Assert.False(detail.IsVisible());

        // The worn item's slot opens the same detail, whose button now takes it off.
        Logged(() =>
        {
            // With inBag false, the same uid is found among the worn slots instead.
            Click(BagCell(81001, false));
            Assert.True(detail.IsVisible());
            Press(detail, "Equip");
            // The unequip reply moves the card back; the next asserts check it is in the bag again
            // and the detail closed.
            GameHost.Reply(new PKS_ZC_CARD_UNEQUIP { card_uid = 81001, character_uid = PLAYER.current_character_Id, unequip_index = 0 });
        });
        Assert.False(PLAYER.GetCardByUID(81001).IsEquipped);
        Assert.NotNull(BagCell(81001));
        Assert.False(detail.IsVisible());
    }

    static void Gold(int value)
    {
        PKS_ZC_Currencies money = new PKS_ZC_Currencies();
        // A single GOLD coin is sent, and the tests treat its value as the gold held. Gold(50)
        // followed by Gold(1000) leaves 1000, not 1050.
        money.list.Add(new PKS_ZC_Coin { type = (int)CurrenciesType.GOLD, value = value });
        GameHost.Reply(money);
    }

    [Fact]
    public void TheBagsCombineTakesTheFirstCardAndIsRefusedWithoutGold()
    {
        InTown();
        // Twelve ore make up the only stack that the combine takes first.
        Items(Stack(3001, 12));
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        // The panel instance is fetched before it opens; the same object is later pressed and
        // read.
        Panel_ItemOperation operation = UI.GetPanel<Panel_ItemOperation>();
        Logged(() =>
        {
            Gold(50);
            Press(UI.GetPanel<Panel_PackageNew>(), "Combine");
            Assert.True(operation.IsVisible());
            // With 50 gold the combine is refused: the buy-coin panel opens, as the next assert
            // checks.
            Press(operation, "Combine");
        });
        Assert.True(UI.IsPanelVisible<Panel_BuyCoin>());
        // The buy-coin panel is hidden, so it is not left open for the second try or for later
        // tests.
        UI.SetVisiblePanel<Panel_BuyCoin>(false);

        Logged(() =>
        {
            Gold(1000);
            // The operation panel is still open from the first try, so only its button is pressed
            // again.
            Press(operation, "Combine");
            PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
            // The zone reports 12 ore down to 7, and one new 3003 card.
            update.items_list.Add(Stack(3001, 7));
            update.items_list.Add(Stack(3003, 1));
            GameHost.Reply(update);
            // The bag update goes ahead of the result, so when the result handler redraws the
            // panel, it reads the count already lowered to 7.
            GameHost.Reply(new PKS_ZC_ITEM_COMBIN { result = PKS_ZC_ITEM_COMBIN.RESULT.SUCCESS });
        });
        // The reply reached the panel that asked: the combined card's count is shown anew.
        Assert.Equal("7", Label(operation, "Count1"));
        Assert.Equal(1, PLAYER.GetItemNum(3003));
        operation.SetVisible(false);
    }

    // The jewel combine's all, from a ruby's detail: every ruby held is used up, so no jewel is
    // left to list, and the result's summary shows.
    [Fact]
    public void CombiningAllTheRubiesLeavesNoJewelAndShowsItsSummary()
    {
        InTown();
        Gold(1000);
        // Two rubies, stack uid 902001, are every jewel the bag holds.
        Items(Stack(2001, 2));
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        Panel_ItemOperation operation = UI.GetPanel<Panel_ItemOperation>();
        Logged(() =>
        {
            // A material's cell opens Panel_ItemDetail, not the equip detail.
            Click(BagCell(902001));
            Press(UI.GetPanel<Panel_ItemDetail>(), "Combine");
            Assert.True(operation.IsVisible());
            Press(operation, "RandomCombineAll");
            // A pile of 0 reports the rubies used up; one 2002 is the combine's yield.
            Items(Stack(2001, 0), Stack(2002, 1));
            GameHost.Reply(new PKS_ZC_ITEM_RANDOM_COMBIN { result = PKS_ZC_ITEM_RANDOM_COMBIN.RESULT.SUCCESS, NormalNum = 1 });
        });
        Assert.True(UI.IsPanelVisible<Panel_RandomCombineTips>());
        // The summary is hidden and the panel closed, so neither is left visible for later tests.
        UI.SetVisiblePanel<Panel_RandomCombineTips>(false);
        operation.SetVisible(false);
    }

    [Fact]
    public void TheBagsDecomposeTurnsAnArmourIntoOre()
    {
        InTown();
        Gold(1000);
        Items(Item(83001, 1002));
        // The ore count is read before the decompose, so the assert below checks a gain of three
        // whatever earlier tests left.
        int ore = PLAYER.GetItemNum(3001);
        // The toasts are counted beforehand, including inactive ones, so exactly one new toast
        // must appear.
        int toasts = UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true).Length;
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        Panel_ItemOperation operation = UI.GetPanel<Panel_ItemOperation>();
        Logged(() =>
        {
            Press(UI.GetPanel<Panel_PackageNew>(), "Decompose");
            GameHost.Frames(1);
            // The decompose list is searched for the armour's row by its uid, and that row is
            // selected.
            foreach (ListItem_ItemDetail row in operation.GetComponentsInChildren<ListItem_ItemDetail>())
                if (row.Card.uid == 83001)
                    Click(row);
            // The row's selection puts the armour's name into the panel.
            Assert.StartsWith("Leather", Label(operation, "ItemName1"));
            Press(operation, "Combine");
            PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
            // A pile of 0 reports the armour gone, alongside the ore stack raised by three.
            update.items_list.Add(Item(83001, 1002, 0));
            update.items_list.Add(Stack(3001, ore + 3));
            GameHost.Reply(update);
            GameHost.Reply(new PKS_ZC_ITEM_UNRAVEL { result = PKS_ZC_ITEM_UNRAVEL.RESULT.SUCCESS });
        });
        // The reply reached the panel that asked, which tells of the success.
        Assert.Equal(toasts + 1, UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true).Length);
        Assert.Equal(ore + 3, PLAYER.GetItemNum(3001));
        operation.SetVisible(false);
    }

    [Fact]
    public void TheJobsSkillsComeWithTheWorldAndOneIsUpgraded()
    {
        InTown();
        Gold(1000);
        // The zone's enter-world reply brings the skills of the job's rows.
        DataProperty.Data job = PLAYER.CurrentActor.jobData;
        // MountStrengthen is sent as an empty message rather than left unset.
        PKS_ZC_ENTER_WORLD world = new PKS_ZC_ENTER_WORLD { MountStrengthen = new PKS_ZC_PET_MOUNTS_STRENGTHEN() };
        // One skill is sent per BasicSkill column, from 1 to MaxSkillCnt of the current job's row,
        // each at level 1 with no cooldown.
        for (int i = 1; i <= job.GetInt("MaxSkillCnt"); i++)
            world.Skill.Add(new PKS_ZC_SKILL_EW { Id = job.GetInt("BasicSkill" + i), Level = 1, Cd = "0" });
        Panel_SkillPreview panel = UI.GetPanel<Panel_SkillPreview>();
        ListItem_SkillItem slash = null;
        Logged(() =>
        {
            GameHost.Reply(world);
            // The panel is built for the current job before it is shown.
            panel.Init(job, Panel_SkillPreview.Mode.Cur);
            panel.SetVisible(true);
            GameHost.Frames(1);
            // The first row is the one the reply below levels, skill 100001.
            slash = panel.GetComponentsInChildren<ListItem_SkillItem>()[0];
            Assert.Equal("Lv1", Label(slash, "Level"));
            Press(slash, "LevelUp");
            // The reply names skill 100001 at level 2; the row's label must follow it.
            GameHost.Reply(new PKS_ZC_SKILLUP { Result = PKS_ZC_SKILLUP.RESULT.OK, skillid = 100001, skilllevel = 2 });
        });
        Assert.Equal(2, PLAYER.GetBasicSkillInfoBySkillID(100001).Level);
        // The reply reached the row that asked.
        Assert.Equal("Lv2", Label(slash, "Level"));
        panel.SetVisible(false);
    }

    [Fact]
    public void TheJobChangesIntoTheNextJobOfItsRow()
    {
        InTown();
        Panel_JobChangingNew panel = UI.GetPanel<Panel_JobChangingNew>();
        ListItem_JobChanging next = null;
        Logged(() =>
        {
            panel.SetVisible(true);
            GameHost.Frames(1);
            // The row of the next job, JianKe, is chosen among the listed jobs.
            foreach (ListItem_JobChanging item in panel.GetComponentsInChildren<ListItem_JobChanging>())
                if (item.myInfo.JobID == "JianKe")
                    next = item;
            // The row is opened and the panel's Change pressed; the confirm box must appear before
            // its own Confirm is pressed.
            Press(next, "Open");
            Press(panel, "Change");
            Panel_JobChangingConfirm confirm = UI.GetPanel<Panel_JobChangingConfirm>();
            Assert.True(confirm.IsVisible());
            Press(confirm, "Confirm");
            // The zone answers with the change's result, then with the character in its new job.
            GameHost.Reply(new PKS_CC_CHANGEJOB { job = "JianKe", sex = 1, result = PKS_CC_CHANGEJOB.RESULT.SUCCESS });
            // The second reply carries the same actor id 5 and uid as InTown's entry, now with
            // jobID JianKe.
            GameHost.Reply(new PKS_ZC_CHARACTER_CHANGEJOB { info = new PKS_ZC_CHARACTER_INFO { id = 5, uid = PLAYER.current_character_uid, name = "Hero", jobID = "JianKe", level = 30, zoneID = 1, posX = 10, posY = 10 }, nature = new PKS_ZC_NATURELIST() });
        });
        Assert.Equal("JianKe", PLAYER.CurrentActorInfo.jobID);
        // The job manager's current index must point at the new job, not only the actor's info.
        Assert.Equal("JianKe", JobChangingManager.CurList[JobChangingManager.CurJobIdx].JobID);
        // After the change, the panel's job-change view is closed.
        Assert.False(panel.IsCJPanelVisible);
        panel.SetVisible(false);
    }

    [Fact]
    public void AJobsMountQualityConditionIsMetByTheQualityItShows()
    {
        InTown();
        // The Pony, the one mount held, is of quality 2.
        PKS_ZC_PET_LIST list = PetList();
        // Only the mount list is filled; the pet list stays empty.
        list.Mounts.Add(new PKS_ZC_MOUNT_PET { Uid = 86001, TypeId = 50000001, Level = 1, EquipIndex = -1 });
        GameHost.Reply(list);
        // A Job row's Condition piece "type:sp1:sp2", split as the job's condition list splits it.
        Assert.False(new JobChangingCondition("5:0:3".Split(':')).isPass);
        Assert.True(new JobChangingCondition("5:0:2".Split(':')).isPass);
    }

    // An item worn through the bag: its cell opens the detail, whose button equips it.
    static Panel_EquipDetail Wear(ulong uid, int typeId, int slot)
    {
        // The bag update and the bag's redraw come first, so BagCell can find the new cell before
        // it is clicked.
        Items(Item(uid, typeId));
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        Panel_EquipDetail detail = UI.GetPanel<Panel_EquipDetail>();
        Click(BagCell(uid));
        Press(detail, "Equip");
        // The equip reply puts the card in the given slot; two frames let the bag and the worn
        // slots redraw.
        GameHost.Reply(new PKS_ZC_CARD_EQUIP { card_type_id = typeId, card_uid = uid, character_uid = PLAYER.current_character_Id, equip_index = slot });
        GameHost.Frames(2);
        return detail;
    }

    [Fact]
    public void AWornItemIsRefinedInTheWorkshop()
    {
        InTown();
        Gold(1000);
        Panel_EquipOperation workshop = UI.GetPanel<Panel_EquipOperation>();
        ListItem_EquipRefine refine = null;
        Logged(() =>
        {
            // Five ore and five rubies are the refine's materials.
            Items(Stack(3001, 5), Stack(2001, 5));
            Panel_EquipDetail detail = Wear(84001, 1001, 0);
            // The worn slot reopens the same detail that Wear used; its Reinforce button opens the
            // workshop.
            Click(BagCell(84001, false));
            Press(detail, "Reinforce");
            Assert.True(workshop.IsVisible());
            refine = workshop.GetComponentInChildren<ListItem_EquipRefine>();
            // The workshop shows the item's shortened name with the next refine level, +1 while
            // unrefined.
            Assert.Equal("Iron Sw.. +1", Label(refine, "RightName"));
            Press(refine, "ReFine");
            // The refine request puts up the wait indicator until its reply comes.
            Assert.True(Waiting());
            // The zone answers with the refined item, then with the refine's result.
            PKS_ZC_ITEM refined = Item(84001, 1001);
            // The refined item keeps slot 0, so the update leaves it worn.
            refined.equip_index = 0;
            refined.Strengthen = new PKS_ZC_ITEM_STRENGTHEN { StrengthenLevel = 1, StarLevel = 1 };
            // The update reports refine level 1 and one of each material used, 5 down to 4.
            Items(refined, Stack(3001, 4), Stack(2001, 4));
            GameHost.Reply(new PKS_ZC_EQUIP_STRENGTHEN { ItemUid = 84001, Result = PKS_ZC_EQUIP_STRENGTHEN.RESULT.RESULT_OK });
        });
        // The result reply took the wait indicator down.
        Assert.False(Waiting());
        Assert.Equal(1, PLAYER.GetCardByUID(84001).RefineLevel);
        // The workshop shows the next refine of the item.
        Assert.Equal("Iron Sw.. +2", Label(refine, "RightName"));
        workshop.SetVisible(false);
    }

    static PKS_ZC_PET_LIST PetList(params PKS_ZC_PET[] pets)
    {
        // Every time field holds one fixed timestamp string instead of being left empty.
        PKS_ZC_PET_LIST list = new PKS_ZC_PET_LIST { PcCreateTime = "2026-01-01 10:00:00", LegendPetState = "0|2026-01-01 10:00:00", FruitTime = "2026-01-01 10:00:00", CrystalTime = "2026-01-01 10:00:00" };
        list.Pets.AddRange(pets);
        return list;
    }

    [Fact]
    public void APetIsFedUpALevelAndSentToFight()
    {
        InTown();
        // The pet starts at level 1, not fighting, with an empty Strengthen that the feeding reply
        // later fills.
        PKS_ZC_PET kitty = new PKS_ZC_PET { Uid = 85001, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
        GameHost.Reply(PetList(kitty));
        Items(Stack(3101, 5));
        // The asserts below read this same PetInfoNew object, so the update replies have to change
        // it in place.
        PetInfoNew pet = PLAYER.m_pet_list.Find(p => p.Uid == 85001);
        Panel_PetDetail detail = UI.GetPanel<Panel_PetDetail>();
        Panel_PetLevel feeding = UI.GetPanel<Panel_PetLevel>();
        Logged(() =>
        {
            detail.Init(pet);
            detail.SetVisible(true);
            GameHost.Frames(1);
            Press(detail, "LevelUp");
            Assert.True(feeding.IsVisible());
            // The first material row's Func button feeds one of the five 3101.
            Press(feeding.GetComponentInChildren<ListItem_PetLevelMaterial>(), "Func");
            Assert.True(Waiting());
            // The zone answers with the fed pet (its Exp the total, PetLevel's EXP the end of a
            // level), then with the feeding's result.
            kitty.Level = 2;
            // The label shows 10 of 150, not the total of 60, so the panel reads progress within
            // level 2.
            kitty.Strengthen.Exp = 60;
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            update.Pets.Add(kitty);
            GameHost.Reply(update);
            // The feed used one 3101, five down to four.
            Items(Stack(3101, 4));
            GameHost.Reply(new PKS_ZC_PET_GAIN_EXP { Result = PKS_ZC_PET_GAIN_EXP.RESULT.OK });
        });
        Assert.False(Waiting());
        Assert.Equal(2, pet.Level);
        Assert.Equal("[b]Lv.2[/b]", Label(feeding, "Level"));
        Assert.Equal("[FF8E59]10[-]/150", Label(feeding, "Process"));

        Logged(() =>
        {
            // Closing the feeding panel leaves the pet's detail open underneath.
            Press(feeding, "Close");
            Assert.True(detail.IsVisible());
            Press(detail, "Equip");
            // An EquipIndex of 0 marks the pet as fighting in the update the zone sends back.
            kitty.EquipIndex = 0;
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            update.Pets.Add(kitty);
            GameHost.Reply(update);
            GameHost.Reply(new PKS_ZC_PET_FIGHTING { Result = PKS_ZC_PET_FIGHTING.RESULT.SUCCEEDED });
        });
        Assert.True(pet.IsEquip);
        Assert.Contains(pet, PLAYER.EquipPetList);
        detail.SetVisible(false);
    }

    // The zone lists the pets again at a later world entry: the fighting pet, called back after
    // it, leaves the fight list.
    [Fact]
    public void APetListedAgainAndCalledBackLeavesTheFight()
    {
        InTown();
        // The pet is listed as fighting (EquipIndex 0) from the start.
        PKS_ZC_PET kitty = new PKS_ZC_PET { Uid = 85002, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = 0, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
        Logged(() =>
        {
            GameHost.Reply(PetList(kitty));
            // The same list sent twice: the second listing must not leave a second copy in
            // EquipPetList, or Assert.Empty below fails.
            GameHost.Reply(PetList(kitty));
            // The call-back update sets EquipIndex back to -1.
            kitty.EquipIndex = -1;
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            update.Pets.Add(kitty);
            GameHost.Reply(update);
        });
        Assert.False(PLAYER.m_pet_list.Find(p => p.Uid == 85002).IsEquip);
        Assert.Empty(PLAYER.EquipPetList);
    }

    [Fact]
    public void AHeldMountIsRidden()
    {
        InTown();
        PKS_ZC_PET_LIST list = PetList();
        list.Mounts.Add(new PKS_ZC_MOUNT_PET { Uid = 86001, TypeId = 50000001, Level = 1, EquipIndex = -1 });
        GameHost.Reply(list);
        Panel_MountNew mounts = UI.GetPanel<Panel_MountNew>();
        Logged(() =>
        {
            mounts.SetVisible(true);
            GameHost.Frames(1);
            // The held Pony is the mount screen's current choice.
            Assert.True(PLAYER.curPetInfo.IsHave);
            Press(mounts, "GreenBtn");
            // The zone answers with the mount now ridden, then with the ride's result.
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            // The ridden mount comes back as a PKS_ZC_PET with Type 3 and EquipIndex 0.
            update.Pets.Add(new PKS_ZC_PET { Uid = 86001, TypeId = 50000001, Type = 3, Level = 1, PileNum = 1, EquipIndex = 0 });
            GameHost.Reply(update);
            GameHost.Reply(new PKS_ZC_PET_MOUNTS { Result = PKS_ZC_PET_MOUNTS.RESULT.SUCCESS });
        });
        Assert.Equal(50000001, PLAYER.GetCurEquipPetInfo().ID);
        // The ride must reach both the equipped pet and the actor's shown mount.
        Assert.Equal(50000001, PLAYER.CurrentActorInfo.mountId);
        mounts.SetVisible(false);
    }

    [Fact]
    public void AMountSoldForGoldIsOfferedOnceTheGoldIsHeld()
    {
        InTown();
        // An empty list: no mount is held.
        GameHost.Reply(PetList());
        Panel_MountNew mounts = UI.GetPanel<Panel_MountNew>();
        Panel_MessageBox refused = null;
        Logged(() =>
        {
            // With 150 gold, the Stag cannot be afforded.
            Gold(150);
            mounts.SetVisible(true);
            GameHost.Frames(1);
            // Selecting the Stag's row makes it the mount that RedBtn offers.
            foreach (ListItem_MountNew item in mounts.GetComponentsInChildren<ListItem_MountNew>())
                if (item.petInfo.ID == 50000002)
                    Click(item);
            GameHost.Frames(2);
            Press(mounts, "RedBtn");
            // The refusal box is found by its message text and hidden, so that a box still visible
            // later can only come from the second press.
            refused = Array.Find(UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(), box => box.IsVisible() && Label(box, "Message") == TEXT.LABEL("NOT_ENOUGH_GOLD"));
            if (refused != null)
                refused.SetVisible(false);
            // With 300 gold, the second press must ask for the purchase instead.
            Gold(300);
            Press(mounts, "RedBtn");
        });
        // Below the Stag's price (PetMounts Condition 3:200) the lack of gold is told; held, the
        // purchase is asked.
        Assert.NotNull(refused);
        // The purchase question comes as a Panel_MessageBoxInfo1, not as the refusal's
        // Panel_MessageBox.
        Panel_MessageBoxInfo1 ask = Array.Find(UI.GetRoot().GetComponentsInChildren<Panel_MessageBoxInfo1>(), box => box.IsVisible());
        Assert.NotNull(ask);
        Assert.False(ShopTests.MessageBoxShows(TEXT.LABEL("NOT_ENOUGH_GOLD")));
        ask.SetVisible(false);
        mounts.SetVisible(false);
    }

    [Fact]
    public void AVipMountIsRefusedBelowItsVipLevel()
    {
        InTown();
        GameHost.Reply(PetList());
        Panel_MountNew mounts = UI.GetPanel<Panel_MountNew>();
        Panel_MessageBox refused = null;
        Logged(() =>
        {
            // No VIP level is ever sent, so the character stays below any VIP condition.
            mounts.SetVisible(true);
            GameHost.Frames(1);
            foreach (ListItem_MountNew item in mounts.GetComponentsInChildren<ListItem_MountNew>())
                if (item.petInfo.ID == 50000003)
                    Click(item);
            GameHost.Frames(2);
            Press(mounts, "RedBtn");
            // The refusal is recognised by its VIPLevelNotEnough message text.
            refused = Array.Find(UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(), box => box.IsVisible() && Label(box, "Message") == TEXT.MESSAGE("VIPLevelNotEnough"));
        });
        // Below VIP 1 (the Griffin's PetMounts Condition 1:1) the player is sent to recharge.
        Assert.NotNull(refused);
        refused.SetVisible(false);
        mounts.SetVisible(false);
    }

    // A worn item's first baptize tier, its three stats still empty (id and value -1).
    static PKS_ZC_BAPTIZE_NatureGrade EmptyTier()
    {
        PKS_ZC_BAPTIZE_NatureGrade tier = new PKS_ZC_BAPTIZE_NatureGrade();
        // Three stats per tier, each with id and value -1.
        for (int i = 0; i < 3; i++)
            tier.Natures.Add(new PKS_ZC_BAPTIZE_Nature { id = -1, value = -1 });
        return tier;
    }

    [Fact]
    public void AWornItemIsBaptizedInTheWorkshop()
    {
        InTown();
        Panel_EquipOperation workshop = UI.GetPanel<Panel_EquipOperation>();
        ListItem_EquipBaptize baptize = null;
        PKS_ZC_ITEM armour = Item(87001, 1002);
        // The armour is worn in slot 2, as Wear places it below.
        armour.equip_index = 2;
        armour.Strengthen = new PKS_ZC_ITEM_STRENGTHEN { StrengthenLevel = 0, StarLevel = 1 };
        armour.Strengthen.baptizes.Add(EmptyTier());
        Logged(() =>
        {
            Items(Stack(3001, 5));
            Panel_EquipDetail detail = Wear(87001, 1002, 2);
            // A second update replaces the worn card with the one carrying the strengthen and
            // baptize data.
            Items(armour);
            GameHost.Frames(2);
            Click(BagCell(87001, false));
            Press(detail, "Reinforce");
            // Tab4 is the workshop's baptize page.
            Press(workshop, "Tab4");
            baptize = workshop.GetComponentInChildren<ListItem_EquipBaptize>();
            Assert.Equal(TEXT.LABEL("BaptizeEmpty"), Label(baptize, "Attribute0"));
            // BaptizeOne rerolls the tier; the reply below fills only its first stat.
            Press(baptize, "BaptizeOne");
            // The zone answers with the baptized item, then with the baptize's result.
            armour.Strengthen.baptizes[0].Natures[0] = new PKS_ZC_BAPTIZE_Nature { id = 2, value = 4 };
            Items(armour, Stack(3001, 4));
            // This reply's Result is a plain number, where most other replies here use enums.
            GameHost.Reply(new PKS_ZC_EQUIP_BATPIZE { Result = 1 });
        });
        // The card's baptize list holds the new stat id, and the row's label redraws to show the
        // stat's text.
        Assert.Equal(2, PLAYER.GetCardByUID(87001).baptizeList[0].Natures[0].id);
        Assert.Contains("Attack", Label(baptize, "Attribute0"));
        workshop.SetVisible(false);
    }

    [Fact]
    public void AWornItemWithNoBaptizeTierYetShowsItsFirstTierEmptyInTheWorkshop()
    {
        InTown();
        Panel_EquipOperation workshop = UI.GetPanel<Panel_EquipOperation>();
        ListItem_EquipBaptize baptize = null;
        PKS_ZC_ITEM sword = Item(87101, 1001);
        sword.equip_index = 0;
        // The sword has a strengthen but no baptize tiers at all, unlike the armour above.
        sword.Strengthen = new PKS_ZC_ITEM_STRENGTHEN { StrengthenLevel = 0, StarLevel = 1 };
        Logged(() =>
        {
            Panel_EquipDetail detail = Wear(87101, 1001, 0);
            // The update replaces the worn card with this tier-less one before the workshop opens.
            Items(sword);
            GameHost.Frames(2);
            Click(BagCell(87101, false));
            Press(detail, "Reinforce");
            Press(workshop, "Tab4");
            baptize = workshop.GetComponentInChildren<ListItem_EquipBaptize>();
        });
        // No tier unlocked: the first tier's stats show empty (EquipBaptizeLimit's first entries).
        Assert.Equal(TEXT.LABEL("BaptizeEmpty"), Label(baptize, "Attribute0"));
        workshop.SetVisible(false);
    }

    [Fact]
    public void AMouldsDetailForgesItsSword()
    {
        InTown();
        Gold(1000);
        // One mould (type 71001), six ore and one ruby are the forge's inputs.
        Items(Item(88001, 71001, 1), Stack(3001, 6), Stack(2001, 1));
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        Panel_ItemOperation operation = UI.GetPanel<Panel_ItemOperation>();
        Logged(() =>
        {
            Click(BagCell(88001));
            // The mould's Func button opens the operation panel on the forge of the sword it
            // makes.
            Press(UI.GetPanel<Panel_ItemDetail>(), "Func");
            Assert.True(operation.IsVisible());
            Assert.StartsWith("Iron Sw", Label(operation, "EquipName"));
            Press(operation, "Forge");
            // The zone answers with the forged sword and the used materials, then with the result.
            Items(Item(88004, 1001), Item(88001, 71001, 0), Stack(3001, 1), Stack(2001, 0));
            GameHost.Reply(new PKS_ZC_ITEM_FORGE { result = PKS_ZC_ITEM_FORGE.RESULT.SUCCESS });
            // Ninety frames give the panel time to react to the success before the assert checks
            // it closed.
            GameHost.Frames(90);
        });
        Assert.NotNull(PLAYER.GetCardByUID(88004));
        // The forge's success was told and its screen closed.
        Assert.False(operation.IsVisible());
    }

    [Fact]
    public void AWornItemGainsAStarAndAJewelInTheWorkshop()
    {
        InTown();
        // Enough gold that neither the star nor the inlay is refused for lack of it.
        Gold(100000);
        Panel_EquipOperation workshop = UI.GetPanel<Panel_EquipOperation>();
        ListItem_EquipJewel socket = null;
        Logged(() =>
        {
            Items(Stack(3001, 20), Stack(2001, 2));
            Panel_EquipDetail detail = Wear(89001, 1001, 0);
            Click(BagCell(89001, false));
            Press(detail, "Reinforce");
            // Tab2 is the star page; its Raise request waits on the reply.
            Press(workshop, "Tab2");
            Press(workshop.GetComponentInChildren<ListItem_EquipRaiseStar>(), "Raise");
            Assert.True(Waiting());
            PKS_ZC_ITEM starred = Item(89001, 1001);
            starred.equip_index = 0;
            starred.Strengthen = new PKS_ZC_ITEM_STRENGTHEN { StrengthenLevel = 0, StarLevel = 2 };
            // Two zeros are two empty sockets, which the inlay tab then offers.
            starred.Strengthen.Mosaics.AddRange(new[] { 0, 0 });
            // Two ore are used, 20 down to 18.
            Items(starred, Stack(3001, 18));
            GameHost.Reply(new PKS_ZC_EQUIP_STAR { ItemUid = 89001, Result = PKS_ZC_EQUIP_STAR.RESULT.SUCCESS });
            // The star result takes the wait down before the inlay starts.
            Assert.False(Waiting());

            // The inlay tab lists the ruby that fits the sword; a tap inlays it.
            Press(workshop, "Tab3");
            Press(workshop.GetComponentInChildren<ListItem_JewelDetail>(), "Icon");
            // Socket 0 now holds ruby 2001, and the ruby stack goes from 2 to 1.
            starred.Strengthen.Mosaics[0] = 2001;
            Items(starred, Stack(2001, 1));
            // This reply's Result is a plain number, like the baptize reply.
            GameHost.Reply(new PKS_ZC_EQUIP_MOSAIC { Result = 0 });
            // The socket row is read inside the job, after the result, so the assert sees its
            // redrawn name.
            socket = workshop.GetComponentInChildren<ListItem_EquipJewel>();
        });
        Assert.Equal(2, PLAYER.GetCardByUID(89001).Star);
        Assert.Equal(2001, PLAYER.GetCardByUID(89001).jewelList[0].type_id);
        Assert.Equal("Ruby Chip", Label(socket, "Name"));
        workshop.SetVisible(false);
    }
    [Fact]
    public void TwoPetsAreListedAndANewOneIsRaisedAStar()
    {
        InTown();
        Gold(1000);
        Items(Stack(3001, 5));
        PKS_ZC_PET kitty = new PKS_ZC_PET { Uid = 85101, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
        PKS_ZC_PET wild = new PKS_ZC_PET { Uid = 85102, TypeId = 40000002, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
        Panel_Pet pets = UI.GetPanel<Panel_Pet>();
        Panel_PetDetail detail = UI.GetPanel<Panel_PetDetail>();
        Logged(() =>
        {
            GameHost.Reply(PetList(kitty, wild));
            pets.SetVisible(true);
            GameHost.Frames(1);
            // Tab2 under TabGroup is the pet list's page that shows both pets.
            Click(pets.transform.Find("TabGroup/Tab2"));
            GameHost.Frames(2);
        });
        // Both listed pets get a row.
        Assert.Equal(2, pets.GetComponentsInChildren<ListItem_Pet>().Length);

        // A new pet has no star yet: the star page asks the cost of its first (PetRaiseStar row 0).
        PetInfoNew pet = PLAYER.m_pet_list.Find(p => p.Uid == 85101);
        Logged(() =>
        {
            detail.Init(pet);
            detail.SetVisible(true);
            GameHost.Frames(1);
            // The detail's group is spelled tabGroup, unlike the list's TabGroup; Tab2 is its star
            // page.
            Click(detail.transform.Find("tabGroup/Tab2"));
            Press(detail, "LevelStar");
            Assert.True(Waiting());
            kitty.Strengthen.StarLevel = 1;
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            update.Pets.Add(kitty);
            GameHost.Reply(update);
            // The star used one ore, 5 down to 4.
            Items(Stack(3001, 4));
            GameHost.Reply(new PKS_ZC_PET_RAISE_STAR { Result = PKS_ZC_PET_RAISE_STAR.RESULT.SUCCESS, Num = 1 });
        });
        Assert.False(Waiting());
        // The star page drawn anew asks the cost of the next star (PetRaiseStar row 1).
        Assert.Equal("1000", Label(detail, "LSCount1"));
        detail.SetVisible(false);
        pets.SetVisible(false);
    }
    // Through the server stand-in: a new character's free pet draw, then the Pony (free at level 1)
    // unlocked, ridden and left from the mount screen's own buttons.
    [Fact]
    public void ANewCharacterDrawsItsFreePetAndRidesAndLeavesTheFreeMountThroughTheServer()
    {
        // OnServer performs the whole login and character creation over the socket, and its logout
        // runs inside the capture, so its exceptions count too.
        string log = GameHost.Logged(() => GameHost.OnServer("rider", "Rider",
            () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming,
            () =>
            {
                Panel_Pet pets = UI.GetPanel<Panel_Pet>();
                pets.SetVisible(true);
                GameHost.Frames(1);
                // The free draw is awaited until it yields the single pet and its result panel.
                Press(pets, "1Buy1");
                Assert.True(GameHost.FramesUntil(() => PLAYER.m_pet_list.Count == 1 && UI.IsPanelVisible<Panel_PetBoxRes>()));
                UI.SetVisiblePanel<Panel_PetBoxRes>(false);
                pets.SetVisible(false);

                Panel_MountNew mounts = UI.GetPanel<Panel_MountNew>();
                mounts.SetVisible(true);
                GameHost.Frames(1);
                // On a new character, the mount screen opens on the Pony.
                Assert.Equal(50000001, PLAYER.curPetInfo.ID);
                // RedBtn unlocks the Pony, then the first GreenBtn rides it and a second GreenBtn
                // dismounts it; each step waits for the server's change.
                Press(mounts, "RedBtn");
                Assert.True(GameHost.FramesUntil(() => PLAYER.curPetInfo.IsHave));
                Press(mounts, "GreenBtn");
                Assert.True(GameHost.FramesUntil(() => PLAYER.CurrentActorInfo.mountId == 50000001));
                Press(mounts, "GreenBtn");
                // Leaving the mount clears both the equipped pet and the actor's mount id.
                Assert.True(GameHost.FramesUntil(() => PLAYER.GetCurEquipPetInfo() == null && PLAYER.CurrentActorInfo.mountId == 0));
                mounts.SetVisible(false);
            }));
        // The log is checked after OnServer returns, so exceptions during the logout in its
        // finally block also fail the test.
        Assert.False(log.Contains("Exception"), log);
    }
    [Fact]
    public void AnOreIsUsedAndARubyIsSoldFromTheirDetails()
    {
        InTown();
        Items(Stack(3001, 3), Stack(2001, 2));
        UI.SetVisiblePanel<Panel_PackageNew>(true);
        GameHost.Frames(1);
        Panel_ItemDetail detail = UI.GetPanel<Panel_ItemDetail>();
        Panel_UseItem use = UI.GetPanel<Panel_UseItem>();
        Logged(() =>
        {
            // 903001 is the ore stack's uid (type 3001).
            Click(BagCell(903001));
            Press(detail, "Func");
            Assert.True(use.IsVisible());
            // The use panel starts at the whole stack, 3 of 3; two Reduce presses bring it to 1 of
            // 3.
            Assert.Equal("3/3", Label(use, "UseNum"));
            Press(use, "Reduce");
            Press(use, "Reduce");
            Assert.Equal("1/3", Label(use, "UseNum"));
            Press(use, "UseBtn");
            // The zone answers with the bag's change, then with what the ore gave.
            Items(Stack(3001, 2), Stack(2001, 3));
            PKS_ZC_ITEM_USE used = new PKS_ZC_ITEM_USE { Result = PKS_ZC_ITEM_USE.RESULT.SUCCESS, TypeId = 3001, InstanceId = PLAYER.current_character_Id };
            // Ids and Nums are parallel lists: one entry says the ore gave a single 2001.
            used.Ids.Add(2001);
            used.Nums.Add(1);
            GameHost.Reply(used);
        });

        Logged(() =>
        {
            Click(BagCell(902001));
            Assert.True(detail.IsVisible());
            Press(detail, "Sell");
            // The sale's confirm box is accepted; any other visible message box is accepted too.
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>())
                if (box.IsVisible())
                    box.OnYes();
            PKS_ZC_CARD_REMOVE removed = new PKS_ZC_CARD_REMOVE();
            // The removal names the ruby stack's uid, 902001, so the card leaves PLAYER.
            removed.card_uid_list.Add(902001);
            GameHost.Reply(removed);
            GameHost.Reply(new PKS_ZC_ITEM_SELL { Result = PKS_ZC_ITEM_SELL.RESULT.RESULT_OK });
        });
        Assert.Null(PLAYER.GetCardByUID(902001));
        // The sale reached the detail that asked, which closed.
        Assert.False(detail.IsVisible());
        // The bag is hidden, so it is not left open for the next test.
        UI.SetVisiblePanel<Panel_PackageNew>(false);
    }
}
