using System;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// The town's jobs from the HUD's own buttons and the panels' described wiring: options, the world
// map, the message box, the HUD's clock; the zone's replies fed to NET's own handlers.
public class TownTests
{
    // A new character in town with its first quest; the job; then back to the login, with no
    // exception in the log.
    static void Job(Action steps)
    {
        string log = GameHost.Logged(() =>
        {
            try
            {
                GameHost.NewCharacterEntersTheTown(7, 41, "Towner", 1);
                PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
                quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1 });
                GameHost.Reply(quests);
                GameHost.Frames(90);
                steps();
            }
            finally
            {
                Singleton<GameManager>.inst.ClearSaveInfo();
                Singleton<GameManager>.inst.ChangeScene("Login");
                GameHost.Frames(30);
            }
        });
        Assert.False(log.Contains("Exception"), log);
    }

    const int ELDER = 310;

    static void Tap(Component panel, string path)
    {
        GameObject go = panel.transform.Find(path).gameObject;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void TheOptionsSoundCheckboxSwitchesTheSettingAndItsButtonClosesThePanel()
    {
        Job(() =>
        {
            bool sound = CFG.isEnableSound;
            Tap(UI.GetPanel<Panel_PlayerInfoSimple>().action, "Sprite_System");
            Panel_Option option = UI.GetPanel<Panel_Option>();
            Assert.True(option.IsVisible());
            GameHost.Frames(1);
            Tap(option, "_Group_Sound/CheckBox_Sound");
            Assert.Equal(!sound, CFG.isEnableSound);
            Tap(option, "_Group_Sound/CheckBox_Sound");
            Assert.Equal(sound, CFG.isEnableSound);
            Tap(option, "_Group_Menu/Button_Close");
            GameHost.Frames(30);
            Assert.False(option.IsVisible());
        });
    }

    // The region is found under the touch as the panel reads it: the mouse button down on the
    // region's screen point (the UI camera's), the ray inside its outline.
    [Fact]
    public void TheMiniMapOpensTheWorldMapOnTheTownsRegionAndItsTapOpensTheRegionsMaps()
    {
        Job(() =>
        {
            UI.GetPanel<Panel_MiniMap>().SendMessage("OnClick");
            GameHost.Frames(30);
            Panel_WorldMap map = UI.GetPanel<Panel_WorldMap>();
            Assert.True(map.IsVisible());
            UITexture region = map.transform.Find("Map_1").GetComponent<UITexture>();
            Assert.True(region.enabled);
            Assert.Equal("Wu_1_unSlelct", region.GetComponentInChildren<UISprite>().spriteName);
            Transform menu = map.transform.Find("SubMenu");
            Assert.False(menu.gameObject.activeSelf);
            Input.Touched(UICamera.mainCamera.WorldToScreenPoint(region.transform.position));
            GameHost.Frames(1);
            Assert.True(menu.gameObject.activeSelf);
            Assert.Equal("Green Town", menu.Find("Grid/mapBtn1/Label").GetComponent<UILabel>().text);
            Assert.False(menu.Find("Grid/mapBtn4").gameObject.activeSelf);
            Tap(map, "Sprite_Close");
        });
    }

    // The first guide's skip hands on to the second (Guide next_guide), which waits for its level:
    // the level-up brings its mask over the mini-map, whose tap ends the tutorial.
    [Fact]
    public void TheSecondGuideStartsOnceTheCharacterReachesItsLevel()
    {
        Job(() =>
        {
            // The guide is sent once the map has loaded (the loading screen gone), as the zone sends it.
            Assert.True(GameHost.FramesUntil(() => !UI.IsPanelVisible<Panel_Loading>()));
            GameHost.Frames(2);
            GuideManager guide = Singleton<GuideManager>.inst;
            Panel_GuideMask mask = UI.GetPanel<Panel_GuideMask>();
            GameHost.Reply(new PKS_ZC_VIP_RECHARGE()); // the recharge state the zone sends on entering, which a level-up's gifts read
            GameHost.Reply(new PKS_ZC_GUIDE_INFO { GuideId = 100 });
            GameHost.Frames(30);
            Assert.True(mask.IsVisible());
            Tap(mask, "Sprite_Skip");
            GameHost.Frames(30);
            Assert.Equal(20, guide.CurGuideID);
            Assert.False(mask.IsVisible());
            PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = 7, uid = 41, name = "Towner", jobID = "JianShi", level = 5, zoneID = 1, posX = 10, posY = 10 };
            GameHost.Reply(new PKS_ZC_LEVELUP { instance_id = 7, info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST() });
            GameHost.Frames(30);
            Assert.True(mask.IsVisible());
            UI.GetPanel<Panel_MiniMap>().SendMessage("OnClick");
            GameHost.Frames(30);
            Assert.True(guide.IsOver);
            Assert.True(UI.GetPanel<Panel_WorldMap>().IsVisible());
            UI.SetVisiblePanel<Panel_WorldMap>(false);
            GiftPackManager.Clear();
        });
    }

    // The skip tapped while the guide still waits for its found control to hold still (not yet
    // moved under the mask) ends the guide and leaves the control where it was.
    [Fact]
    public void AGuideSkippedBeforeItsControlMovesUnderTheMaskEnds()
    {
        Job(() =>
        {
            Assert.True(GameHost.FramesUntil(() => !UI.IsPanelVisible<Panel_Loading>()));
            GameHost.Frames(2);
            GuideManager guide = Singleton<GuideManager>.inst;
            GameHost.Reply(new PKS_ZC_GUIDE_INFO { GuideId = 100 });
            Assert.True(GameHost.FramesUntil(() => guide.CurGuideInfo.CurStep.OperationItem.Count > 0));
            GuideStepInfo step = guide.CurGuideInfo.CurStep;
            Assert.False(step.OpItemSet);
            Transform item = step.OperationItem[0].transform;
            Transform parent = item.parent;
            Tap(UI.GetPanel<Panel_GuideMask>(), "Sprite_Skip");
            Assert.Equal(20, guide.CurGuideID);
            Assert.Same(parent, item.parent);
        });
    }

    [Fact]
    public void AnInfoMessageBoxClosesOnItsFrame()
    {
        Job(() =>
        {
            IPanel box = UI.MessageBox("NameExist");
            GameHost.Frames(2);
            Tap(box, "Sprite_Background_Dark");
            GameHost.Frames(30);
            Assert.True(box == null);
        });
    }

    [Fact]
    public void TheHudCountsDownToTheHonorBattleOnceTheTimeIsSynced()
    {
        RefreshTimer timer = Singleton<RefreshTimer>.inst;
        DateTime last = timer.LastSyncTime, server = timer.ServerTime, game = timer.GameSyncTime, now = Singleton<GameManager>.inst.curDateTime;
        Job(() =>
        {
            PKS_ZC_SEND sync = new PKS_ZC_SEND { commandID = 1001, now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            sync.argsString.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            GameHost.Reply(sync);
            GameHost.Frames(5);
            UILabel clock = UI.GetPanel<Panel_PlayerInfoSimple>().action.transform.Find("Sprite_HonorBattle/Label").GetComponent<UILabel>();
            Assert.DoesNotContain("-", clock.text);
            Assert.NotEqual(string.Empty, clock.text);
            timer.LastSyncTime = last;
            timer.ServerTime = server;
            timer.GameSyncTime = game;
            timer.SetRefreshTime();
            Singleton<GameManager>.inst.curDateTime = now;
        });
    }

    [Fact]
    public void TheArenaStoresDailyRefreshClearsItsPaidRefreshCount()
    {
        RefreshTimer timer = Singleton<RefreshTimer>.inst;
        DateTime last = timer.LastSyncTime;
        Job(() =>
        {
            // The character's currencies, as the zone sends them on entering.
            PKS_ZC_Currencies money = new PKS_ZC_Currencies();
            money.list.Add(new PKS_ZC_Coin { type = (int)CurrenciesType.GOLD, value = 100 });
            GameHost.Reply(money);
            // The paid refreshes made in the arena store (shop 9), as the shop keeps them.
            string arena = "ShopRefreshCount" + PLAYER.CurrentActorInfo.uid + 9;
            PlayerPrefs.SetInt(arena, 2);
            // Synced two days ago: the store's daily refresh time has passed since.
            timer.LastSyncTime = timer.GetSyncTime().AddDays(-2);
            timer.SetRefreshTime();
            timer.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_CHALLENGESHOP);
            Assert.False(PlayerPrefs.HasKey(arena));
            timer.LastSyncTime = last;
            timer.SetRefreshTime();
        });
    }

    [Fact]
    public void TheFinishedQuestIsHandedToTheElderAndTheNextComes()
    {
        Job(() =>
        {
            PKS_ZC_NPC_INFOList npcs = new PKS_ZC_NPC_INFOList();
            npcs.npc_list.Add(new PKS_ZC_NPC_INFO { instance_id = ELDER, npcName = "Elder", x = 16, y = 10 });
            GameHost.Reply(npcs);
            GameHost.Reply(new PKS_ZC_VIP_RECHARGE()); // the recharge state the zone sends on entering, which quest updates read
            GameHost.Reply(new PKS_ZC_QUEST { quest_id = 1, complete_count = 3, is_complete = true });
            GameHost.Frames(5);
            // Beside the Elder the zone sends his talk: the quest's completion dialog, with its rewards.
            GameHost.Reply(new PKS_ZC_INTERACTION { sender_instance_id = ELDER, message = "NPC_QuestInfo", argString = string.Empty, argInt = 1 });
            GameHost.Frames(90);
            Panel_Interaction_Info dialog = UI.GetPanel<Panel_Interaction_Info>();
            Assert.True(dialog.IsVisible());
            Assert.True(dialog.transform.Find("Left/RewardGrid").childCount > 0);
            Tap(dialog, "Sprite_Mask");
            GameHost.Frames(30);
            Assert.False(dialog.IsVisible());
            // The zone takes the quest in and gives the next.
            GameHost.Reply(new PKS_ZC_INTERACTION_UIOPEN { id = 1 });
            PKS_ZC_UPDATE_QUESTS update = new PKS_ZC_UPDATE_QUESTS();
            update.RemoveList.Add(new PKS_ZC_QUEST { quest_id = 1 });
            update.UpdateList.Add(new PKS_ZC_QUEST { quest_id = 2 });
            GameHost.Reply(update);
            GameHost.Frames(5);
            Assert.Equal(2, QuestManager.curMainQuest.ID);
            Assert.False(QuestManager.ExistQuest(1));
            GiftPackManager.Clear();
        });
    }

    [Fact]
    public void TheQuestListShowsItsTabsAndItsGoButtonTracksTheQuest()
    {
        Job(() =>
        {
            Tap(UI.GetPanel<Panel_PlayerInfoSimple>(), "Widget_Quest(Clone)/menuGroup/btnGroup/openQuest");
            Panel_QuestDetail list = UI.GetPanel<Panel_QuestDetail>();
            Assert.True(list.IsVisible());
            GameHost.Frames(1);
            Transform main = list.transform.Find("quest1/ScrollView/Grid");
            Assert.Equal(1, main.childCount);
            Tap(list, "TabGroup/Tab2");
            Assert.False(main.parent.parent.gameObject.activeSelf);
            Assert.True(list.transform.Find("quest2").gameObject.activeSelf);
            Tap(list, "TabGroup/Tab1");
            Assert.Equal(1, main.childCount);
            Tap(list, "Sprite_DoQuest");
            Assert.Equal(1, PLAYER.curQuestInfo.ID);
            Assert.True(PLAYER.curQuestInfo.Pressed);
            GameHost.Frames(30);
            Assert.False(list.IsVisible());
        });
    }

    static int Held(int typeId)
    {
        Share.CardInfo card = PLAYER.GetCardByID(typeId);
        return card == null ? 0 : card.pileNum;
    }

    // From the HUD's dungeon menu into the first stage, won (until it has counted), left once its
    // cards show; back in town the level reached brings the second guide, whose mini-map tap ends it.
    static void WinTheFirstDungeon(Func<bool> inTown, Func<bool> counted)
    {
        Tap(UI.GetPanel<Panel_PlayerInfoSimple>(), "Widget_Function(Clone)/Sprite_Dun");
        GameHost.Frames(30);
        Tap(UI.GetPanel<Panel_Battle>(), "ListItem_DungeonEntry_Single/Texture");
        GameHost.Frames(30);
        Tap(UI.GetPanel<Panel_DungeonStage>(), "Items/ScrollView/Grid/ListItem_Dungeon(Clone)");
        GameHost.Frames(30);
        Tap(UI.GetPanel<Panel_DungeonEntry>(), "Sprite_Entry");
        Assert.True(GameHost.FramesUntil(() => PLAYER.IsInDungeonMode() && PLAYER.CurrentActor != null && !PLAYER.MapTransforming));
        PLAYER.SendDungeonEnd();
        Assert.True(GameHost.FramesUntil(counted));
        // The result's cards open at normal speed again after the win's slow motion.
        Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_DungeonResCard>()));
        PLAYER.SendDungeonLeave();
        Assert.True(GameHost.FramesUntil(() => inTown() && !PLAYER.IsInDungeonMode()));
        Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_GuideMask>()));
        UI.GetPanel<Panel_MiniMap>().SendMessage("OnClick");
        GameHost.Frames(30);
        UI.SetVisiblePanel<Panel_WorldMap>(false);
    }

    // Over loopback: the dungeon won (entered from the HUD's dungeon menu) counts the quest's kills;
    // handed in to the Elder, the quest pays its row's Exp, Gold and Reward item.
    [Fact]
    public void ADungeonWonFinishesTheQuestAndItsHandInPaysItsRowThroughTheServer()
    {
        Func<bool> inTown = () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming;
        string log = GameHost.Logged(() => GameHost.OnServer("quester", "Quester", inTown, () =>
        {
            Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_GuideMask>()));
            Tap(UI.GetPanel<Panel_GuideMask>(), "Sprite_Skip");
            WinTheFirstDungeon(inTown, () => QuestManager.curMainQuest.IsComplete);
            long gold = PLAYER.Currrencise[CurrenciesType.GOLD, null], exp = PLAYER.Currrencise[CurrenciesType.Exp, null];
            int rubies = Held(2001);
            Tap(UI.GetPanel<Panel_PlayerInfoSimple>(), "Widget_Quest(Clone)/menuGroup/questGroup/ScrollView/Grid/Widget_QuestItem(Clone)");
            Panel_Interaction_Info dialog = UI.GetPanel<Panel_Interaction_Info>();
            Assert.True(GameHost.FramesUntil(() => dialog.IsVisible()));
            Tap(dialog, "Sprite_Mask");
            Assert.True(GameHost.FramesUntil(() => QuestManager.curMainQuest.ID == 2));
            Assert.Equal(gold + 50, PLAYER.Currrencise[CurrenciesType.GOLD, null]);
            Assert.Equal(exp + 100, PLAYER.Currrencise[CurrenciesType.Exp, null]);
            Assert.Equal(rubies + 1, Held(2001));
            GameHost.Frames(30);
            GiftPackManager.Clear();
        }));
        Assert.False(log.Contains("Exception"), log);
    }

    // Over loopback: the HUD's journal lists the activity quest and five chests; the first chest is
    // refused before its points, a dungeon won counts and brings them, and its claim then pays its
    // Reward.
    [Fact]
    public void TheJournalsChestIsRefusedUntilADungeonWonBringsItsPointsAndThenPaysItsReward()
    {
        Func<bool> inTown = () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming;
        Func<long> gold = () => PLAYER.Currrencise[CurrenciesType.GOLD, null];
        string log = GameHost.Logged(() => GameHost.OnServer("diarist", "Diarist", inTown, () =>
        {
            Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_GuideMask>()));
            Tap(UI.GetPanel<Panel_GuideMask>(), "Sprite_Skip");
            Tap(UI.GetPanel<Panel_PlayerInfoSimple>(), "Widget_Function(Clone)/Sprite_Journal");
            Panel_Activity journal = UI.GetPanel<Panel_Activity>();
            GameHost.Frames(5);
            Assert.Equal(1, journal.transform.Find("ScrollView/grid").childCount);
            Assert.Equal(5, ActivityManager.boxList.Count);
            long before = gold();
            Tap(journal, "Sprite_GetReward");
            Assert.False(GameHost.FramesUntil(() => gold() != before, 2));
            Tap(journal, "Sprite_Close");
            WinTheFirstDungeon(inTown, () => ActivityManager.curActivityValue == 30);
            // The quest's row counts the win at once.
            Assert.Equal(1, ActivityManager.questList[0].Count);
            Tap(UI.GetPanel<Panel_PlayerInfoSimple>(), "Widget_Function(Clone)/Sprite_Journal");
            journal = UI.GetPanel<Panel_Activity>();
            GameHost.Frames(5);
            before = gold();
            Tap(journal, "Sprite_GetReward");
            Assert.True(GameHost.FramesUntil(() => ActivityManager.boxList[0].MyState == ActivityBoxState.Received));
            // It pays the gold that it shows.
            Assert.Equal(before + 1000, gold());
            Assert.Equal(1000, ActivityManager.boxList[0].RewardList[0].pileNum);
            Tap(journal, "Sprite_Close");
            GiftPackManager.Clear();
        }));
        Assert.False(log.Contains("Exception"), log);
    }
}
