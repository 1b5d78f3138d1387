// The arena, rank, boss, team dungeon, tower and wonderland jobs, from the town at level 40 with a
// quest list: the zone's replies fed to NET's own handlers by their message id, the panels' own
// buttons and frames of the loop; then the rules they rest on.
using System;
using System.Linq;
using Engine.Foundation;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from InTown and drives the client only through GameHost: zone replies are
/// handed in as message objects, panel buttons are pressed through their click listeners, and
/// Frames advances the loop so handlers and panels run. The game state lives in statics such as
/// PLAYER, TeamManager and the GameManager singleton, so xUnit calling Dispose after every test is
/// what returns them to the login scene for the next one.
/// </summary>
public class PvpTests : IDisposable
{
    // A new character of level 40 enters the town and gets its quest list.
    static void InTown()
    {
        // Thirty frames let the town scene load before the quest list is sent; the final assertion
        // confirms the scene really is Town, so a failed load stops the test here rather than
        // later in a panel check.
        GameHost.NewCharacterEntersTheTown(5, 21, "Nova", 40);
        GameHost.Frames(30);
        // A list with one main quest (id 1, count 1) is the only quest reply sent.
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        GameHost.Frames(5);
        Assert.Equal("Town", Singleton<GameManager>.inst.CurrentScene());
    }

    // Back to the login, as the disconnect box does, so the other tests find the game as the start left it.
    public void Dispose()
    {
        // Panels are closed first, then the saved character info is cleared, and only then is
        // Login loaded, with 30 frames for the change to complete before the next test's InTown.
        UI.CloseAllPanel(true);
        Singleton<GameManager>.inst.ClearSaveInfo();
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
    }

    /// <summary>
    /// Looks the named label up in the table GetUIElement builds for the panel's transform, which
    /// the tests use instead of child paths.
    /// </summary>
    static UILabel Label(Component panel, string key)
    {
        return UI.GetUIElement<UILabel>(panel.transform)[key];
    }

    /// <summary>
    /// Fires the object's onClick handler directly, without any pointer input, so its effect can be
    /// checked in the next statement; the object must already have a handler registered.
    /// </summary>
    static void Click(GameObject go)
    {
        UIEventListener.Get(go).onClick(go);
    }

    /// <summary>
    /// The name "P" plus the uid is what the slot assertions compare, and power differs per uid;
    /// every challenger is a level-40 JianShi.
    /// </summary>
    static CHALLENGER_INFO Challenger(int uid, int rank)
    {
        return new CHALLENGER_INFO { uid = uid, rank = rank, name = "P" + uid, jobId = "JianShi", level = 40, power = 1000 + uid };
    }

    [Fact]
    public void TheArenaOpensWithItsChallengersRefusesATopThreePlayerFightsAChallengerInItsDungeonAndShowsTheWin()
    {
        InTown();
        Panel_Arena arena = null;
        // Logged collects what the game logs while the block runs; the log is checked for
        // "Exception" at the end, so an error that a handler only logs still fails the test.
        string log = GameHost.Logged(() =>
        {
            // The enable reply with Rank 10 is handled first; the ENTER reply that follows carries
            // the same rank, and the panel is only looked up after it and ten frames.
            GameHost.Reply(new PKS_ZC_JJC_ENABLE { result = PKS_ZC_JJC_ENABLE.Result.Yes, Rank = 10 });
            // The assertions below expect challengedTime 1 to come back as challengeCnt 1, with a
            // maximum of 2; after the won fight the count is expected to be 0.
            PKS_ZC_JJC_ENTER enter = new PKS_ZC_JJC_ENTER { rank = 10, highestRank = 8, yesterdayRank = 12, challengedTime = 1 };
            for (int i = 1; i <= 3; i++)
                enter.topList.Add(Challenger(100 + i, i));
            for (int i = 0; i < 3; i++)
                enter.challengerList.Add(Challenger(200 + i, 5 + i));
            GameHost.Reply(enter);
            GameHost.Frames(10);
            arena = UI.GetPanel<Panel_Arena>();
            Assert.True(arena.IsVisible());
            Assert.Equal(1, PLAYER.challengeCnt);
            Assert.Equal(2, PLAYER.challengeCntMax);
            ListItem_ChallengeActor[] slots = arena.GetComponentsInChildren<ListItem_ChallengeActor>(true);
            // Slots come out with the top list first and then the challengers, each in the order
            // sent: indexes 0 to 2 are ranks 1 to 3, and index 4 is P201 at rank 6.
            Assert.Equal(new[] { "P101", "P102", "P103", "P200", "P201", "P202" }, slots.Select(s => s.myActorInfo.name).ToArray());

            // A top-three player is only shown: the fight button is off.
            UISprite fight = UI.GetUIElement<UISprite>(arena.transform)["Fight"];
            // Selecting P101 (rank 1) leaves the Fight sprite's collider disabled;
            // OnInfoBackBtnClick with null closes the info view before the rules are opened.
            Click(slots[0].gameObject);
            Assert.False(fight.collider.enabled);
            arena.OnInfoBackBtnClick(null);

            // The rules list today's rewards around the rank, a JJCReward row each.
            Click(UI.GetUIElement<UISprite>(arena.transform)["RuleDetail"].gameObject);
            // Only active groups are counted, since GetComponentsInChildren is called without
            // includeInactive: six for today, and the sixth holds two children in its grid.
            ListItem_ArenaRewardGroup[] today = arena.transform.Find("RulePanel/RuleList/ScrollView/RewardTodayGrid").GetComponentsInChildren<ListItem_ArenaRewardGroup>();
            Assert.Equal(6, today.Length);
            Assert.Equal(2, today[5].myGrid.transform.childCount);
            // The mask click closes the rule panel so the slot click below reaches the list again.
            Click(UI.GetUIElement<UISprite>(arena.transform)["RuleMask"].gameObject);

            // A challenger is fought and the won challenge shown.
            Click(slots[4].gameObject);
            Assert.True(fight.collider.enabled);
            Click(fight.gameObject);
            // The challenge enters the arena dungeon (Stage's row of type 3) before its result.
            PKS_ZC_ENTER_DUNGEON dungeon = new PKS_ZC_ENTER_DUNGEON { Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Arena, DungeonId = 30001, DungeonUid = 4, startTime = "" };
            // The dungeon reply carries a full own-character record: stat, currencies and nature
            // are empty objects, the nature's instance id 5 matches id 5 in the info below, and
            // the uid is the current character's.
            dungeon.myself = new PKS_ZC_CHAR_ALL_INFO { stat = new PKS_ZC_CHARACTER_STAT(), currencies = new PKS_ZC_Currencies(), nature = new PKS_ZC_NATURELIST { InstanceId = 5 } };
            dungeon.myself.info = new PKS_ZC_CHARACTER_INFO { uid = PLAYER.current_character_uid, id = 5, jobID = "JianShi", name = "Nova", faceUrl = "", level = 40, posX = 5, posY = 5 };
            GameHost.Reply(dungeon);
            // Sixty frames cover the change into the dungeon scene; the DungeonType read
            // afterwards is 3 for dungeon 30001.
            GameHost.Frames(60);
            Assert.Equal(3, PLAYER.CurDungeonInfo.DungeonType);
            PKS_ZC_JJC_CHALLENGE_RESULT result = new PKS_ZC_JJC_CHALLENGE_RESULT { result = PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.SUCCESS, isWin = 1 };
            // Ids and Nums are parallel lists: item 3 with 500 and item 37 with 20.
            result.Ids.AddRange(new[] { 3, 37 });
            result.Nums.AddRange(new[] { 500, 20 });
            GameHost.Reply(result);
            GameHost.Frames(5);
        });
        Assert.True(UI.IsPanelVisible<Panel_ArenaResult>());
        // Both the shown result panel and the challenge count dropping from 1 to 0 are checked
        // outside the logged block, after the result reply.
        Assert.Equal(0, PLAYER.challengeCnt);
        // Its back leaves the arena dungeon.
        log += GameHost.Logged(() => Click(UI.GetPanel<Panel_ArenaResult>().transform.Find("Sprite_Mask").gameObject));
        Assert.False(JJCManager.inst.isJJC);
        Assert.False(log.Contains("Exception"), log);
    }

    [Fact]
    public void TheArenaOpensWhenItsReplyComesWhileThePlayerHasNoActor()
    {
        InTown();
        // DestroyImmediate removes the actor at once rather than at frame end, so the ENTER reply
        // below is handled while CurrentActor's object is already gone.
        GameObject.DestroyImmediate(PLAYER.CurrentActor.gameObject);
        // No challenger list and no challengedTime are sent: three top players are enough for the
        // panel to open.
        PKS_ZC_JJC_ENTER enter = new PKS_ZC_JJC_ENTER { rank = 10, highestRank = 8, yesterdayRank = 12 };
        for (int i = 1; i <= 3; i++)
            enter.topList.Add(Challenger(100 + i, i));
        GameHost.Reply(enter);
        GameHost.Frames(5);
        Assert.True(UI.GetPanel<Panel_Arena>().IsVisible());
    }

    [Fact]
    public void TheSkillPanelsComboListShowsNoneWhileNoComboSkillIsHeld()
    {
        InTown();
        // The combo list is taken from the skill panel's ComboSkill child without showing the
        // panel; OnInvalidate is called directly to rebuild it.
        SkillInventoryRightPanel combos = UI.GetPanel<Panel_SkillOP>().transform.Find("ComboSkill").GetComponent<SkillInventoryRightPanel>();
        combos.OnInvalidate();
        // Inactive items are included in the search so that any item left active is found; the
        // check passes when none has activeSelf set.
        Assert.DoesNotContain(combos.GetComponentsInChildren<ListItem_SkillInventoryItem>(true), item => item.gameObject.activeSelf);
    }

    static bool Toasted(string text)
    {
        // Inactive toasts are searched too, so a toast that is no longer active at the time of the
        // check still counts; the match on the description label's text is exact.
        return UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true).Any(t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == text);
    }

    [Fact]
    public void TheWorldBossListShowsTheBossesOfALevelGroupItsNpcOpensTheLobbyAndItsEntryAsksToEnterForTheTeam()
    {
        InTown();
        Panel_WorldBoss panel = UI.GetPanel<Panel_WorldBoss>();
        Panel_WorldBossEntry entry = UI.GetPanel<Panel_WorldBossEntry>();
        string log = GameHost.Logged(() =>
        {
            panel.SetVisible(true);
            GameHost.Frames(3);
            ListItem_WorldBoss[] items = panel.GetComponentsInChildren<ListItem_WorldBoss>(true);
            // The names expected are the label texts of the two items, in the order the panel
            // lists them.
            Assert.Equal(new[] { "Frost GiantSlimeWood", "Flame DrakeSlimeWood" }, items.Select(i => Label(i, "Name").text).ToArray());
            Click(UI.GetUIElement<UISprite>(items[0].transform)["Go"].gameObject);
            GameHost.Frames(3);
            // Go on the first item hides the list and, as the check after the block shows, records
            // its boss name as Frost Giant in PLAYER.curTBDInfo.
            Assert.False(panel.IsVisible());

            // At the boss's NPC the zone's WorldBoss interaction opens its lobby.
            PKS_ZC_NPC_INFOList npcs = new PKS_ZC_NPC_INFOList();
            // The NPC must be known under instance id 77 before the interaction, whose
            // sender_instance_id points to it; five frames let the NPC list be applied.
            npcs.npc_list.Add(new PKS_ZC_NPC_INFO { instance_id = 77, npcName = "FrostGiant", x = 20, y = 20 });
            GameHost.Reply(npcs);
            GameHost.Frames(5);
            GameHost.Reply(new PKS_ZC_INTERACTION { sender_instance_id = 77, message = "WorldBoss", argString = string.Empty });
            // The interaction sets the team type to 121; the lobby opens once a team list reply
            // arrives, even an empty one.
            Assert.Equal(121, TeamManager.NewTeamType);
            GameHost.Reply(new PKS_ZC_TEAM_TYPE_LIST());
            Assert.True(UI.GetPanel<Panel_TeamNormalDungeon>().IsVisible());
            UI.SetVisiblePanel<Panel_TeamNormalDungeon>(false);

            entry.SetVisible(true);
            GameHost.Frames(3);
            // The entry label ends with the range Lv.1-49, the group that holds level 40.
            Assert.EndsWith("Lv.1-49", Label(entry, "Entry").text);
            GameObject enter = UI.GetUIElement<UISprite>(entry.transform)["Entry"].gameObject;
            Click(enter);
            // With no team, Entry gives the Team_FAIL_NO_TEAM toast.
            Assert.True(Toasted(TEXT.MESSAGE("Team_FAIL_NO_TEAM")));

            // In a camp, captain of a team of two: the entry is asked for and the server's refusal shown.
            GameHost.Reply(new PKS_ZC_JOININ_CAMP { CampId = 1, Result = true });
            // Camp join, a team of the same type 121 led by the player, and a second member make
            // the player the captain of two, the state in which Entry sends its request.
            GameHost.Reply(new PKS_ZC_CREATE_TEAM { teamID = 9, teamType = 121, captainUid = PLAYER.current_character_uid });
            GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = 56, charName = "Bob", job = "JianShi", level = 38, isOnline = true, faceUrl = "" });
            Click(enter);
            // The assertion after the block pairs this result value 28 with the TeamBossFull
            // toast.
            GameHost.Reply(new PKS_ZC_ENTER_TEAM_BOSS_DUNGEON { result = 28 });
            GameHost.Frames(3);
        });
        Assert.Equal("Frost Giant", PLAYER.curTBDInfo.BossName);
        Assert.True(Toasted(TEXT.MESSAGE("TeamBossFull")));
        Assert.False(log.Contains("Exception"), log);
        // Quits the team after the checks, so the team created here is not still held when the
        // next test starts.
        GameHost.Reply(new PKS_ZC_QUIT_TEAM());
    }

    [Fact]
    public void TheRankPanelListsTheBoardsOfItsModeAndABoardFillsWithTheRanksSent()
    {
        InTown();
        Panel_Ranks panel = UI.GetPanel<Panel_Ranks>();
        string log = GameHost.Logged(() =>
        {
            // The mode is set before the panel is shown, so the boards listed are those of Family:
            // three boards, and the first has the children Freedom and Royal in that order.
            panel.SetMode(Panel_Ranks.Mode.Family);
            panel.SetVisible(true);
            GameHost.Frames(3);
            ListItem_RankTop[] tops = panel.GetComponentsInChildren<ListItem_RankTop>(true);
            Assert.Equal(new[] { "Family", "FamilyWeek", "FamilyDungeon" }, tops.Select(t => t.Info.Name).ToArray());
            Assert.Equal(new[] { "Freedom", "Royal" }, tops[0].Info.Children.Keys.ToArray());
            panel.SetVisible(false);

            // The honour board of the free camp: the ranks the server sends fill its list.
            panel.SetMode(Panel_Ranks.Mode.Honor);
            panel.SetVisible(true);
            // Honor mode lists one board, HonorBattle; SetSelect picks its HonorFreedom list
            // before the rank reply arrives.
            Assert.Equal("HonorBattle", Assert.Single(panel.GetComponentsInChildren<ListItem_RankTop>(true)).Info.Name);
            panel.SetSelect("HonorBattle", "HonorFreedom", "HonorBattle");
            // myRank is sent apart from rankList; the two rows expected below are the two rankList
            // entries.
            PKS_ZC_CAMP_HONOR_BATTLE_RANK ranks = new PKS_ZC_CAMP_HONOR_BATTLE_RANK { rankCount = 2, myRank = new PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo { name = "Nova", job = "JianShi", faceUrl = "", rank = 2, score = 80, camp = 1 } };
            ranks.rankList.Add(new PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo { name = "Ann", job = "JianShi", faceUrl = "", rank = 1, score = 90, killCnt = 9, camp = 1 });
            ranks.rankList.Add(new PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo { name = "Nova", job = "JianShi", faceUrl = "", rank = 2, score = 80, killCnt = 7, camp = 1 });
            GameHost.Reply(ranks);
            GameHost.Frames(3);
        });
        // Only active rows are counted, since includeInactive is not passed.
        Assert.Equal(2, panel.GetComponentsInChildren<ListItem_HonorRankRes>().Length);
        Assert.False(log.Contains("Exception"), log);
    }

    [Fact]
    public void ATeamDungeonListsItsDungeonsOpensThePickedOnesLobbyAndTheCaptainAsksToEnter()
    {
        InTown();
        Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
        ListItem_TeamDungeonItem[] items = null;
        Panel_TeamNormalDungeon lobby = null;
        string log = GameHost.Logged(() =>
        {
            // The battle menu's team tile lists the difficulties; the easy one opens its dungeons.
            UI.SetVisiblePanel<Panel_Battle>(true);
            // The Texture child of the team tile carries the click handler; Normal1 then picks one
            // of the three difficulty entries.
            Click(UI.GetPanel<Panel_Battle>().transform.Find("ListItem_DungeonEntry_Team/Texture").gameObject);
            Panel_TeamDungeon list = UI.GetPanel<Panel_TeamDungeon>();
            Assert.Equal(3, list.GetComponentsInChildren<ListItem_TeamDungeonEntry>().Length);
            Click(list.transform.Find("ListItem_TeamDungeonEntry_Normal1/Texture").gameObject);
            Assert.True(panel.IsVisible());
            GameHost.Frames(3);
            items = panel.GetComponentsInChildren<ListItem_TeamDungeonItem>();
            // The second dungeon, Spider Nest, is picked; its team type 902 is set before any team
            // exists, and TeamManager.dungeonID later reads 90002.
            Click(items[1].GetComponentInChildren<UITexture>().gameObject);
            Assert.Equal(902, TeamManager.NewTeamType);

            // The player's team for it, and the lobby's teams as the server lists them.
            GameHost.Reply(new PKS_ZC_CREATE_TEAM { teamID = 8, teamType = 902, captainUid = PLAYER.current_character_uid });
            // The lobby list holds only the player's own team of two, with the player as captain,
            // so the lobby shows one row.
            PKS_ZC_TEAM_TYPE_LIST teams = new PKS_ZC_TEAM_TYPE_LIST();
            PKS_ZC_TEAM_INFO mine = new PKS_ZC_TEAM_INFO { teamID = 8, teamType = 902, captainUid = PLAYER.current_character_uid };
            mine.members.Add(new PKS_ZC_TEAM_MEMBER { uid = PLAYER.current_character_uid, charName = "Nova", job = "JianShi", level = 40, isOnline = true, faceUrl = "" });
            mine.members.Add(new PKS_ZC_TEAM_MEMBER { uid = 56, charName = "Bob", job = "JianShi", level = 38, isOnline = true, faceUrl = "" });
            teams.teams.Add(mine);
            GameHost.Reply(teams);
            GameHost.Frames(3);
            lobby = UI.GetPanel<Panel_TeamNormalDungeon>();
            Assert.True(lobby.IsVisible());
            PKS_ZC_Currencies counts = new PKS_ZC_Currencies();
            // The currency reply gives two remaining entries on the first normal team dungeon
            // count before Entry is clicked.
            counts.list.Add(new PKS_ZC_Coin { type = (int)CurrenciesType.TeamNormalDungeonCount_1, value = 2 });
            GameHost.Reply(counts);
            ListItem_DungeonTeam row = Assert.Single(lobby.GetComponentsInChildren<ListItem_DungeonTeam>());
            Click(UI.GetUIElement<UISprite>(row.transform)["Entry"].gameObject);
        });
        Assert.Equal(new[] { "Goblin Cave", "Spider Nest" }, items.Select(i => Label(i, "Name").text).ToArray());
        Assert.Equal(90002, TeamManager.dungeonID);
        // After Entry the request waits on the server, shown by a Panel_Wait under the UI root; no
        // reply is sent, so the wait panel is still there.
        Assert.NotNull(UI.GetRoot().GetComponentInChildren<Panel_Wait>());
        Assert.False(log.Contains("Exception"), log);
        GameHost.Reply(new PKS_ZC_QUIT_TEAM());
    }

    [Fact]
    public void TheTowerShowsItsWaveCountdownAndThenItsResult()
    {
        InTown();
        Panel_TowerResult result = null;
        string log = GameHost.Logged(() =>
        {
            // DungeonId 92301 with type Dungeon gives PLAYER.CurDungeonInfo.DungeonType 23 after
            // the sixty frames the scene change takes.
            PKS_ZC_ENTER_DUNGEON msg = new PKS_ZC_ENTER_DUNGEON { Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon, DungeonId = 92301, startTime = "" };
            msg.myself = new PKS_ZC_CHAR_ALL_INFO { stat = new PKS_ZC_CHARACTER_STAT(), currencies = new PKS_ZC_Currencies(), nature = new PKS_ZC_NATURELIST { InstanceId = 5 } };
            msg.myself.info = new PKS_ZC_CHARACTER_INFO { uid = PLAYER.current_character_uid, id = 5, jobID = "JianShi", name = "Nova", faceUrl = "", level = 40, posX = 5, posY = 5 };
            GameHost.Reply(msg);
            GameHost.Frames(60);
            Assert.Equal(23, PLAYER.CurDungeonInfo.DungeonType);

            // Wave 1 with 10 seconds: after 35 frames the Time label shows 9. Title2 is the
            // TowerWaveCnt format with the sent wave 1 and 10, and Title1 the TowerEscCnt format
            // with 2 and 20.
            GameHost.Reply(new PKS_ZC_DUNGEON_COUNT_DOWN { wave = 1, second = 10, restScore = 18 });
            GameHost.Frames(35);
            Panel_Tower tower = UI.GetPanel<Panel_Tower>();
            Assert.True(tower.IsVisible());
            Assert.Equal("9", Label(tower, "Time").text);
            Assert.Equal(string.Format(TEXT.LABEL("TowerEscCnt"), 2, 20), Label(tower, "Title1").text);
            Assert.Equal(string.Format(TEXT.LABEL("TowerWaveCnt"), 1, 10), Label(tower, "Title2").text);

            // teamBossReward and StarState are filled with empty values next to teamDefendReward,
            // which carries count, kill, score, the damage ranking and the rewards.
            PKS_ZC_DUNGEON_REWARD res = new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarState = "", teamBossReward = new PKS_ZC_DUNGEON_REWARD.TeamBossRewardInfo { heroName = "" }, teamDefendReward = new TEAM_DEFEND_EXT_REWARD { Count = 10, Kill = 30, Score = 15 } };
            res.teamDefendReward.rankList.Add(new PKS_ZC_DAMAGE_RANK { uid = PLAYER.current_character_uid, name = "Nova", rank = 1, damage = 30 });
            res.teamDefendReward.Rewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = 3, Number = 500 });
            GameHost.Reply(res);
            GameHost.Frames(5);
            result = UI.GetPanel<Panel_TowerResult>();
        });
        Assert.True(result.IsVisible());
        // SUCCESS in the reply is what makes TeamManager.Result.IsWin true; MyKill is the
        // TowerMyKill label followed by 30.
        Assert.True(TeamManager.Result.IsWin);
        Assert.Equal(TEXT.LABEL("TowerMyKill") + 30, Label(result, "MyKill").text);
        Assert.False(log.Contains("Exception"), log);
    }

    // Stage 1 (dungeons 11 and 12) passed: stage 2 is the one in progress. monsterState holds a
    // digit for each of stage 1's dungeons, 1 where its monster has been prayed for.
    static void WonderlandState(int rewardCount = 2, string monsterState = "00")
    {
        // ChallengeCount 3 and RedemptionNumber 0 stay fixed; rewardCount and monsterState vary by
        // test and default to two rewards and no prayer.
        PKS_ZC_WONDERLAND_STATE state = new PKS_ZC_WONDERLAND_STATE { ChallengeCount = 3, RewardCount = rewardCount, RedemptionNumber = 0, MonsterState = monsterState };
        // Stage 1 has two dungeons of three stars each, six in all, matching TotalStarCount; both
        // StarState strings are "0111".
        PKS_ZC_WONDERLAND_STAGE stage = new PKS_ZC_WONDERLAND_STAGE { Stage = 1, TotalStarCount = 6, BoxReward = "100" };
        stage.Infos.Add(new PKS_ZC_WONDERLAND_INFO { WonderlandId = 11, StarCount = 3, StarState = "0111" });
        stage.Infos.Add(new PKS_ZC_WONDERLAND_INFO { WonderlandId = 12, StarCount = 3, StarState = "0111" });
        state.Stages.Add(stage);
        GameHost.Reply(state);
    }

    [Fact]
    public void TheWonderlandMapOpensOnTheStageInProgressEntersItAndPraysAtThePassedStage()
    {
        InTown();
        string log = GameHost.Logged(() =>
        {
            WonderlandState();
            Panel_WonderLandMap map = UI.SetVisiblePanel<Panel_WonderLandMap>(true);
            map.Invalidate();
            GameHost.Frames(3);
            // With only stage 1 reported, the map's curstage is 1.
            Assert.Equal(1, map.curstage);

            Click(UI.GetUIElement<UISprite>(map.transform)["Enter"].gameObject);
            GameHost.Frames(3);
            Panel_WonderLandStage stage = UI.GetPanel<Panel_WonderLandStage>();
            Assert.True(stage.IsVisible());
            Click(UI.GetUIElement<UISprite>(stage.transform)["Enter"].gameObject);
            // Entering from the stage panel sets CurWLDungeonInfo to id 21, not one of stage 1's
            // dungeons 11 and 12.
            Assert.Equal(21, PLAYER.CurWLDungeonInfo.ID);
            stage.SetVisible(false);

            Panel_WonderLandPray pray = UI.SetVisiblePanel<Panel_WonderLandPray>(true);
            GameHost.Frames(3);
            Click(UI.GetUIElement<UISprite>(pray.transform)["Pray"].gameObject);
            // The prayer reply sets MonsterState "10" and RewardCount 1, the same values the next
            // test sends through WonderlandState; AlreadyPrayed, PrayCnt 1 and pray map id 1
            // follow.
            GameHost.Reply(new PKS_ZC_WONDERLAND_PRAYER { Result = PKS_ZC_WONDERLAND_PRAYER.RESULT.SUCCESS, PrayDegree = 2, RewardCount = 1, RedemptionNumber = 0, MonsterState = "10" });
            GameHost.Frames(3);
            Assert.True(pray.AlreadyPrayed);
            pray.SetVisible(false);
            map.SetVisible(false);
        });
        Assert.Equal(1, PLAYER.PrayCnt);
        Assert.Equal(1, PLAYER.GetPrayMapID());
        Assert.False(log.Contains("Exception"), log);
    }

    // A prayer made earlier (MonsterState "10"): the pray panel opens on the passed stage 1, one
    // slot for each of its two dungeons, the first's monster taken and the second's still free.
    [Fact]
    public void APrayerMadeEarlierShowsASlotForEachDungeonOfThePassedStage()
    {
        InTown();
        string log = GameHost.Logged(() =>
        {
            // With one reward left and MonsterState "10", the first slot's blue edge is on, and
            // the second slot is gray with its red edge on.
            WonderlandState(1, "10");
            Panel_WonderLandPray pray = UI.SetVisiblePanel<Panel_WonderLandPray>(true);
            GameHost.Frames(3);
            var sprites = UI.GetUIElement<UISprite>(pray.transform);
            Assert.True(sprites["BlueEdge1"].enabled);
            Assert.Equal(Color.gray, sprites["Slot2"].color);
            Assert.True(sprites["RedEdge2"].enabled);
            pray.SetVisible(false);
        });
        Assert.False(log.Contains("Exception"), log);
    }
}

// The wonderland and a team dungeon against the stand-in over loopback.
public class PvpServerTests
{
    // Against the stand-in: a new character's first trial (RoleLv 22) is refused at level 1; the
    // refusal is told in a toast, and no entry is counted.
    [Fact]
    public void AWonderlandTrialRefusedAtEntryIsToldInAToastAndNotCounted()
    {
        // OnServer logs in with the given account and name, waits for the readiness check, then
        // runs the block; the check waits for the town scene, an actor, no map change under way
        // and the Elder trigger loaded.
        string log = GameHost.Logged(() => GameHost.OnServer("dreamer", "Wyn",
            () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming
                && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null,
            () =>
            {
                Panel_WonderLandMap map = UI.SetVisiblePanel<Panel_WonderLandMap>(true);
                map.Invalidate();
                GameHost.Frames(3);
                Click(UI.GetUIElement<UISprite>(map.transform)["Enter"].gameObject);
                GameHost.Frames(3);
                Panel_WonderLandStage stage = UI.GetPanel<Panel_WonderLandStage>();
                Click(UI.GetUIElement<UISprite>(stage.transform)["Enter"].gameObject);
                // The first trial's id 11 is recorded before the server answers.
                Assert.Equal(11, PLAYER.CurWLDungeonInfo.ID);
                // Waits up to five frames for a label with the server's refusal text; the text is
                // compared exactly as it stands.
                Assert.True(GameHost.FramesUntil(() => UI.GetRoot().GetComponentsInChildren<UILabel>().Any(l => l.text == "no corressponse dungeon"), 5));
                Assert.False(PLAYER.IsInDungeon);
                // The rest count stays 3 and the player stays out of any dungeon, so a refused
                // entry is not counted.
                Assert.Equal(3, PLAYER.WondLandRestTime);
                stage.SetVisible(false);
                map.SetVisible(false);
            }));
        Assert.False(log.Contains("Exception"), log);
    }

    static void Click(GameObject go)
    {
        UIEventListener.Get(go).onClick(go);
    }

    // Against the stand-in: the first team dungeon (LeastPcCount 1) entered by its captain from its
    // lobby lowers the day's count, and leaving it opens its list again (ShowDungeonMapID 36).
    [Fact]
    public void ATeamDungeonEnteredFromItsLobbyIsCountedAndLeftToItsList()
    {
        // Kept as a Func so that the leave below can wait for the same town condition as the
        // login.
        Func<bool> inTown = () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming
            && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null;
        string log = GameHost.Logged(() => GameHost.OnServer("captain", "Cora", inTown, () =>
        {
            // The count is three at login; after entering, it reads 2.
            Assert.Equal(3, PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);
            UI.SetVisiblePanel<Panel_Battle>(true);
            Click(UI.GetPanel<Panel_Battle>().transform.Find("ListItem_DungeonEntry_Team/Texture").gameObject);
            Click(UI.GetPanel<Panel_TeamDungeon>().transform.Find("ListItem_TeamDungeonEntry_Normal1/Texture").gameObject);
            Panel_TeamDungeonItem list = UI.GetPanel<Panel_TeamDungeonItem>();
            GameHost.Frames(3);
            Click(list.GetComponentsInChildren<ListItem_TeamDungeonItem>()[0].GetComponentInChildren<UITexture>().gameObject);
            Panel_TeamNormalDungeon lobby = UI.GetPanel<Panel_TeamNormalDungeon>();
            Assert.True(GameHost.FramesUntil(() => lobby.IsVisible()));
            // Func in the lobby creates a team; waiting for InTeam and exactly one team row
            // ensures Entry is clicked on the player's own team.
            Click(UI.GetUIElement<UISprite>(lobby.transform)["Func"].gameObject);
            Assert.True(GameHost.FramesUntil(() => TeamManager.InTeam && lobby.GetComponentsInChildren<ListItem_DungeonTeam>().Length == 1));
            Click(UI.GetUIElement<UISprite>(lobby.GetComponentInChildren<ListItem_DungeonTeam>().transform)["Entry"].gameObject);
            // Waits until the player is in a dungeon, the scene is no longer Town and no map
            // change is under way, so the count is read after the entry has settled.
            Assert.True(GameHost.FramesUntil(() => PLAYER.IsInDungeon && Singleton<GameManager>.inst.CurrentScene() != "Town" && !PLAYER.MapTransforming));
            Assert.Equal(2, PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);

            // The leave button sits on the cloned leave widget inside the player info panel; every
            // message box then open is answered Yes, which confirms the leave.
            Click(UI.GetPanel<Panel_PlayerInfoSimple>().transform.Find("Widget_LeaveDungeon(Clone)/Sprite_Leave").gameObject);
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>())
                box.OnYes();
            Assert.True(GameHost.FramesUntil(() => !PLAYER.IsInDungeon && inTown() && UI.IsPanelVisible<Panel_TeamDungeonItem>()));
            // The Rest label reads "Rest enter time 2", the count lowered by the entry.
            Assert.Equal("Rest enter time 2", UI.GetUIElement<UILabel>(UI.GetPanel<Panel_TeamDungeonItem>().transform)["Rest"].text);
        }));
        Assert.False(log.Contains("Exception"), log);
    }
}
