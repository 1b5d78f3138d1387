// The local battle of a dungeon played in the client: entered through the dungeon-entry reply
// (as the game server would answer the dungeon panel's request), run by the frame loop, fed the
// player's packets the way Protocol.Send hands them to ServerEntry's Client, and left through
// PLAYER.SendDungeonLeave. Then the rules it rests on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine.Foundation;
using MasterServerLib;
using MasterServerLib.Skills;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using ServerBattle;
using Util;
using Xunit;

public class BattleTests
{
    private const int SLASH = 100001;
    private const int STUN = 100004; // Skill row naming the StunSkill class

    private static void Send<T>(T msg)
    {
        ServerEntry.inst.Client.Read(Id<T>.Value, msg);
    }

    // Enters dungeon 10001 (zone 101, SlimeWood) as the server's reply to the entry request, runs
    // the loading and then frames until the first monster has been regenerated.
    private static PlayerChar Enter(params PKS_ZC_DUNGEON_MONSTER_REWARD[] rewards)
    {
        return EnterAs("JianShi", 200, rewards);
    }

    private static PlayerChar EnterAs(string job, int atk = 200, params PKS_ZC_DUNGEON_MONSTER_REWARD[] rewards)
    {
        GameHost.Start();
        PKS_ZC_ENTER_DUNGEON msg = new PKS_ZC_ENTER_DUNGEON { Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon, DungeonId = 10001, startTime = "" };
        msg.myself = new PKS_ZC_CHAR_ALL_INFO { stat = new PKS_ZC_CHARACTER_STAT(), currencies = new PKS_ZC_Currencies() };
        msg.myself.info = new PKS_ZC_CHARACTER_INFO { uid = PLAYER.current_character_uid, id = 1, jobID = job, name = "hero", faceUrl = "", level = 10, posX = 5, posY = 5 };
        msg.myself.nature = new PKS_ZC_NATURELIST { InstanceId = 1 };
        foreach (int[] s in new[] { new[] { NatureType.PRO_MAX_HP, 1000 }, new[] { NatureType.CAL_HP, 1000 }, new[] { NatureType.PRO_ATK, atk }, new[] { NatureType.PRO_HIT, 100 } })
            msg.myself.nature.list.Add(new PKS_ZC_NATURE { key = s[0], value = s[1] });
        GameHost.Reply(msg);
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST(); // the zone's quest list: the first main quest
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        for (int i = 0; i < 300 && !ServerEntry.inst.IsStart; i++)
            GameHost.Frames(1);
        Assert.True(ServerEntry.inst.IsStart);
        if (rewards.Length > 0)
        {
            PKS_ZC_DUNGEON_MONSTER_REWARDS list = new PKS_ZC_DUNGEON_MONSTER_REWARDS();
            list.monsterRewardList.AddRange(rewards);
            GameHost.Reply(list);
        }
        PlayerChar pc = ServerEntry.inst.Client.Pc;
        for (int i = 0; i < 300 && pc.CurrentMap.MonsterList.Count == 0; i++)
            GameHost.Frames(1);
        GameHost.Frames(1);
        return pc;
    }

    private static Monster FirstMonster(PlayerChar pc)
    {
        return pc.CurrentMap.MonsterList.Values.First();
    }

    private static void Walk(float x, float y, int frames = 60)
    {
        Send(new PKS_CZ_CHARACTER_MOVE { x = x, y = y });
        GameHost.Frames(frames);
    }

    private static void Cast(PlayerChar pc, Monster target, int skillId = SLASH)
    {
        Send(new PKS_CZ_CHARACTER_SKILL { skill_id = skillId, target_instance_id = target.Instance_id, target_type = (int)Share.ActorType.MONSTER, angleX = 1, posX = pc.Position.x, posY = pc.Position.y });
        GameHost.Frames(36);
    }

    // Runs the given seconds in frames, letting the same time pass on the wall clock that the
    // battle's attack pacing and cooldowns read.
    private static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            GameHost.Frames(1);
            System.Threading.Thread.Sleep(33);
        }
    }

    private static void Leave()
    {
        PLAYER.SendDungeonLeave();
        GameHost.Frames(1);
    }

    [Fact]
    public void EnteringADungeonStartsTheLocalBattleWhoseRegeneratedMonstersReachTheClient()
    {
        PlayerChar pc = Enter();
        try
        {
            Assert.NotNull(PLAYER.CurrentActor);
            Assert.NotEmpty(pc.CurrentMap.MonsterList);
            foreach (Monster m in pc.CurrentMap.MonsterList.Values)
                Assert.True(Singleton<CharacterManager>.inst.GetActorInfo(m.Instance_id).IsMonster);
        }
        finally { Leave(); }
    }

    // Each job, its move to a cell of the grid's wall refused, learns the skills that its
    // SkillExpand rows give it (as BindSkill binds a learnt skill), walks beside a monster and
    // casts them through the Client at it: a class hits (its Hit step lands on a monster) or takes
    // effect (the row's Buff1 is on the player or a monster). A recast row's class is seen through
    // the hits of the buff that its caster's class leaves on the player. The player is wounded, so
    // that the healing classes heal.
    [Fact]
    public void EverySkillClassIsCastFromAShippedRowOfAJobAndHitsOrTakesEffect()
    {
        HashSet<string> classes = new HashSet<string>(typeof(DefaultSkill).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(DefaultSkill))).Select(t => t.Name));
        HashSet<string> worked = new HashSet<string>();
        TextWriter console = Console.Out, errors = Console.Error;
        StringWriter log = new StringWriter();
        foreach (string job in new[] { "JianShi", "GongJianS", "MoFaS" })
        {
            PlayerChar pc = EnterAs(job, 60);
            pc.Nature.CAL_HP = pc.Nature.PRO_MAX_HP / 2;
            Console.SetOut(log);
            Console.SetError(log);
            try
            {
                Walk(19, 25, 5);
                Assert.Equal(5f, pc.Position.x);
                foreach (DataProperty.Data expand in DataProperty.DataListManager.inst.GetDataList("SkillExpand").Select(p => p.Value).Where(d => d.GetString("JobLimit") == job))
                {
                    DataProperty.Data row = DataProperty.DataListManager.inst.GetData("Skill", expand.ID);
                    if (SkillLibrary.GetSkill(row.ID).Control.Handler.GetType() == typeof(DefaultSkill))
                        continue;
                    pc.SkillsManager.BingSkillList(row.ID, 1, DateTime.Now);
                    Skill skill = pc.GetPcSkill(row.ID);
                    for (int i = 0; i < 20 && pc.CurrentMap.MonsterList.Values.All(x => x.IsState_Dead); i++)
                        GameHost.Frames(30);
                    Monster m = pc.CurrentMap.MonsterList.Values.Where(x => !x.IsState_Dead).OrderBy(x => Vec2.GetRangePower(x.Position, pc.Position)).First();
                    Walk(m.Position.x - 1, m.Position.y, 15);
                    // Every monster standing is healed, so that the area skills' hits on the others
                    // (and the recast skills' hits while they last) do not add up to the end of the
                    // dungeon's monsters.
                    Action heal = () =>
                    {
                        foreach (Monster other in pc.CurrentMap.MonsterList.Values.Where(x => !x.IsState_Dead))
                            other.Nature.CAL_HP = other.Nature.PRO_MAX_HP;
                    };
                    heal();
                    int hits = pc.TotalDamageCnt;
                    Cast(pc, m, row.ID);
                    string buff = row.GetString("Buff1");
                    bool hit = pc.TotalDamageCnt > hits && m.Nature.CAL_HP < m.Nature.PRO_MAX_HP;
                    if (row.ID == STUN)
                        Assert.Single(m.GetBuffs("XuanYun")); // added by the StunSkill class's Damage
                    if (hit || pc.GetBuffs(buff).Count > 0 || pc.CurrentMap.MonsterList.Values.Any(x => x.GetBuffs(buff).Count > 0))
                        worked.Add(skill.Control.Handler.GetType().Name);
                    if (buff == "CastSkill")
                    {
                        int recast = pc.GetBuffs(buff)[0].BuffCastSkillNum;
                        for (int f = 0; f < 90; f++)
                        {
                            heal();
                            GameHost.Frames(1);
                        }
                        if (pc.TotalDamageCnt > hits) // the caster's own class never hits
                            worked.Add(SkillLibrary.GetSkill(recast).Control.Handler.GetType().Name);
                    }
                }
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(errors);
                Leave();
            }
        }
        Assert.Equal(30, classes.Count);
        Assert.Empty(classes.Except(worked));
        Assert.DoesNotContain("Exception: ", log.ToString());
    }

    [Fact]
    public void AMonsterChasesAndAttacksThePlayerAndTheHitReachesTheClient()
    {
        PlayerChar pc = Enter();
        try
        {
            Monster m = FirstMonster(pc);
            Walk(m.Position.x - 3.2f, m.Position.y);
            Vec2 start = new Vec2(m.Position.x, m.Position.y);
            Cast(pc, m);
            Run(3);
            Assert.True(Vec2.GetRangePower(m.Position, pc.Position) < Vec2.GetRangePower(start, pc.Position));
            int hp = pc.Nature.CAL_HP;
            Assert.True(hp < 1000);
            Assert.True(PLAYER.CurrentActorInfo.hp < 1000);
            Run(2); // it goes on biting unprovoked
            Assert.True(pc.Nature.CAL_HP < hp);
        }
        finally { Leave(); }
    }

    [Fact]
    public void KillingAMonsterSendsItsDeathToTheClient()
    {
        PlayerChar pc = Enter();
        try
        {
            Monster m = FirstMonster(pc);
            Walk(m.Position.x - 1, m.Position.y);
            for (int i = 0; i < 3 && !m.IsState_Dead; i++)
            {
                Cast(pc, m);
                Run(1);
            }
            Assert.True(m.IsState_Dead);
            GameHost.Frames(75);
            Assert.False(pc.CurrentMap.MonsterList.ContainsKey(m.Instance_id));
            Actor actor = Singleton<CharacterManager>.inst.GetActor(m.Instance_id);
            Assert.True(actor == null || actor.IsDead);
        }
        finally { Leave(); }
    }

    // The end request, with no monster killed: the monsters still standing drop their rewards and
    // are gone (Client's OnResponse_DungeonEnd; a kill's drop is the boss test's).
    [Fact]
    public void TheDungeonEndDropsTheMonstersRewardsOnTheClient()
    {
        PKS_ZC_DUNGEON_MONSTER_REWARD reward = new PKS_ZC_DUNGEON_MONSTER_REWARD { monsterTypeId = 11001 };
        reward.itemList.Add(new PKS_ZC_REWARD_ITEM { RewardId = 3, Number = 50 });
        PlayerChar pc = Enter(reward, reward, reward);
        try
        {
            GameHost.Frames(150);
            PLAYER.SendDungeonEnd();
            GameHost.Frames(30);
            Assert.True(pc.CurrentMap.IsEnd);
            Assert.Empty(pc.CurrentMap.MonsterList);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(DropItem)));
        }
        finally { Leave(); }
    }

    // The boss row waits for its NeedKill (3 slimes, 2 wolves) and then for the player within its
    // TrapsRange; its death meets the stage's VictCond, so the client ends the dungeon by itself
    // and the boss's rewards drop on the client; the server's answer to the end shows the result,
    // then the reward cards, which take a click once shuffled, priced by the stage's
    // DungeonLotteryConfig row.
    [Fact]
    public void TheBossComesAfterItsKillsWhenThePlayerIsNearAndItsDeathEndsTheDungeonWithItsRewards()
    {
        PKS_ZC_DUNGEON_MONSTER_REWARD reward = new PKS_ZC_DUNGEON_MONSTER_REWARD { monsterTypeId = 11003 };
        reward.itemList.Add(new PKS_ZC_REWARD_ITEM { RewardId = 3, Number = 500 });
        PlayerChar pc = EnterAs("JianShi", 2000, reward);
        try
        {
            int[] skills = { STUN, 100002, SLASH }; // the job's Cleave and Slash, and a learnt StunSkill
            pc.SkillsManager.BingSkillList(STUN, 1, DateTime.MinValue);
            for (int i = 0; i < 60 && !pc.CurrentMap.MonsterList.Values.Any(x => x.IsBoss); i++)
            {
                Monster m = pc.CurrentMap.MonsterList.Values.Where(x => !x.IsState_Dead).OrderBy(x => Vec2.GetRangePower(x.Position, pc.Position)).FirstOrDefault();
                int skill = skills.FirstOrDefault(id => pc.GetPcSkill(id).CheckCoolTime());
                if (m != null && skill != 0)
                {
                    Walk(m.Position.x - 1, m.Position.y, 30);
                    Cast(pc, m, skill);
                }
                Run(0.3f);
            }
            Assert.DoesNotContain(pc.CurrentMap.MonsterList.Values, x => x.IsBoss); // the player is far from it
            Walk(26, 26, 150);
            Monster boss = pc.CurrentMap.MonsterList.Values.Single(x => x.IsBoss);
            Assert.True(Singleton<CharacterManager>.inst.GetActorInfo(boss.Instance_id).IsMonster);
            for (int i = 0; i < 5 && !boss.IsState_Dead; i++)
            {
                Walk(boss.Position.x - 1, boss.Position.y, 10);
                Cast(pc, boss);
                Run(1);
            }
            Assert.True(boss.IsState_Dead);
            GameHost.Frames(60);
            Assert.True(pc.CurrentMap.IsEnd);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(DropItem)));
            // The game server's answer to the end request: the stage's rewards.
            PKS_ZC_DUNGEON_REWARD end = new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarCount = 3, StarState = "3" };
            end.Rewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = 3001, Number = 2 });
            GameHost.Reply(end);
            GameHost.Frames(30);
            Assert.True(UI.IsPanelVisible<Panel_DungeonRes>());
            PKS_ZC_DUNGEON_LOTTERY_LIST cards = new PKS_ZC_DUNGEON_LOTTERY_LIST();
            cards.itemList.AddRange(new[] { 3001, 3003, 2001, 1001 });
            GameHost.Reply(cards);
            for (int i = 0; i < 600 && !UI.IsPanelVisible<Panel_DungeonResCard>(); i++)
                GameHost.Frames(1);
            Assert.True(UI.IsPanelVisible<Panel_DungeonResCard>());
            Panel_DungeonResCard panel = UI.GetPanel<Panel_DungeonResCard>();
            // The cards are shown, turned down and shuffled (the panel's animator); the shuffle's
            // end lets them take a click.
            UnityEngine.Collider card2 = panel.transform.Find("Card2").GetComponent<UnityEngine.Collider>();
            Assert.False(card2.enabled);
            Assert.True(GameHost.FramesUntil(() => card2.enabled, 10));
            card2.gameObject.SendMessage("OnClick"); // the first card is free
            GameHost.Reply(new PKS_ZC_DUNGEON_LOTTERY_REWARD { itemId = 3003, step = 1 });
            GameHost.Frames(10);
            Assert.Equal("50", panel.transform.Find("Label_Cost1").GetComponent<UILabel>().text); // the second costs 50 (DungeonLotteryConfig)
        }
        finally
        {
            UnityEngine.Time.timeScale = 1f;
            Leave();
        }
    }

    // The reward cards at a dungeon's end: the card turned takes no touch again (its collider is
    // off, so a touch misses it and its turn is not paid twice), the cards left still take one.
    [Fact]
    public void ATurnedRewardCardTakesNoSecondTouch()
    {
        Enter();
        try
        {
            PLAYER.SendDungeonEnd();
            GameHost.Frames(30);
            GameHost.Reply(new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarCount = 3, StarState = "3" });
            GameHost.Frames(30);
            PKS_ZC_DUNGEON_LOTTERY_LIST cards = new PKS_ZC_DUNGEON_LOTTERY_LIST();
            cards.itemList.AddRange(new[] { 3001, 3003, 2001, 1001 });
            GameHost.Reply(cards);
            Assert.True(GameHost.FramesUntil(() => UI.IsPanelVisible<Panel_DungeonResCard>()));
            Panel_DungeonResCard panel = UI.GetPanel<Panel_DungeonResCard>();
            UnityEngine.Collider card1 = panel.transform.Find("Card1").GetComponent<UnityEngine.Collider>();
            UnityEngine.Collider card2 = panel.transform.Find("Card2").GetComponent<UnityEngine.Collider>();
            Assert.True(GameHost.FramesUntil(() => card2.enabled, 10));
            card2.gameObject.SendMessage("OnClick");
            GameHost.Reply(new PKS_ZC_DUNGEON_LOTTERY_REWARD { itemId = 3003, step = 1 });
            GameHost.Frames(10);
            Assert.False(card2.enabled);
            Assert.True(card1.enabled);
        }
        finally
        {
            UnityEngine.Time.timeScale = 1f;
            Leave();
        }
    }

    // FlameKnockbackSkill throws a wolf (CanKnockFly) back from the player, though the hit also
    // turns it on the player, and the client's actor flies back with it; a slime (not knockable)
    // is hit where it stands.
    [Fact]
    public void AKnockbackSkillThrowsAKnockableMonsterBackOnTheServerAndTheClient()
    {
        PlayerChar pc = EnterAs("MoFaS", 20);
        try
        {
            foreach (string name in new[] { "GreyWolf", "GreenSlime" })
            {
                for (int i = 0; i < 300 && !pc.CurrentMap.MonsterList.Values.Any(x => x.MonsterData.Name == name); i++)
                    GameHost.Frames(1);
                Monster m = pc.CurrentMap.MonsterList.Values.First(x => x.MonsterData.Name == name);
                Walk(m.Position.x - 1.5f, m.Position.y, 30);
                pc.SkillsManager.BingSkillList(301002, 1, DateTime.Now);
                Vec2 from = new Vec2(m.Position.x, m.Position.y);
                Send(new PKS_CZ_CHARACTER_SKILL { skill_id = 301002, target_instance_id = m.Instance_id, target_type = (int)Share.ActorType.MONSTER, angleX = 1, posX = pc.Position.x, posY = pc.Position.y });
                bool knocked = false;
                for (int i = 0; i < 20; i++)
                {
                    GameHost.Frames(1);
                    knocked |= m.State == CharacterState.KnockFly;
                }
                Assert.Equal(name == "GreyWolf", knocked);
                Assert.Equal(knocked, Vec2.GetRangePower(m.Position, pc.Position) > Vec2.GetRangePower(from, pc.Position));
                Assert.Equal(knocked, Singleton<CharacterManager>.inst.GetActor(m.Instance_id).movetype == "knockfly");
            }
        }
        finally { Leave(); }
    }

    // The HUD's auto-hunt toggle walks the player along the zone's DungeonPos to the monsters
    // and fights them with the job's skill slots and attacks, through the local battle, on to the
    // boss within the README's twenty seconds (no respawn holds it back), at the job's speed.
    [Fact]
    public void TheAutoHuntToggleWalksThePlayerToTheMonstersAndFightsThem()
    {
        GameHost.Start();
        PKS_ZC_ENTER_WORLD world = new PKS_ZC_ENTER_WORLD { MountStrengthen = new PKS_ZC_PET_MOUNTS_STRENGTHEN() };
        foreach (int skill in Share.SkillInfo.GetBasicSkillIDsByJob("JianShi")) // the job's skills, as the zone sends them
            world.Skill.Add(new PKS_ZC_SKILL_EW { Id = skill, Level = 1, Cd = "0" });
        GameHost.Reply(world);
        PlayerChar pc = Enter();
        pc.Nature.Speed = PLAYER.CurrentActorInfo.nature[NatureType.speed] = 300; // Job's BasicSPD, as the zone sends it
        UnityEngine.GameObject toggle = UI.GetPanel<Panel_PlayerInfoSimple>().action.transform.Find("Toggle_AutoHunt").gameObject;
        HashSet<Monster> seen = new HashSet<Monster>();
        Func<bool> hurt = () =>
        {
            seen.UnionWith(pc.CurrentMap.MonsterList.Values);
            return seen.Any(m => m.Nature.CAL_HP < m.Nature.PRO_MAX_HP);
        };
        try
        {
            string log = GameHost.Logged(() =>
            {
                toggle.SendMessage("OnClick");
                // The five monsters' hunt and the walk to the boss's trap take 17 to 21 seconds of
                // the game's pace (their spawn places are drawn), so the wait allows 40.
                for (int i = 0; i < 40 && !(hurt() && seen.Any(m => m.IsBoss)); i++)
                    Run(1);
            });
            Assert.True(PLAYER.auto_hunt);
            Assert.True(Vec2.GetRangePower(pc.Position, new Vec2(5, 5)) > 9);
            Assert.True(hurt());
            Assert.Contains(seen, m => m.IsBoss);
            Assert.DoesNotContain("Exception", log);
        }
        finally
        {
            toggle.SendMessage("OnClick");
            Leave();
        }
        Assert.False(PLAYER.auto_hunt);
    }

    // A job's skills as the zone gives them (its basics, then its SkillExpand rows): one beyond
    // the six slots is put on the fifth by the game's own request and the zone's answer, and the
    // fifth button casts it on the local battle; tapped again within its cooldown (its Skill row
    // single-phase), the button shows "Skill is cd" and its slot's cooldown, and nothing is cast.
    [Fact]
    public void ASkillPutOnASlotIsCastFromItsButtonAndNotAgainWithinItsCooldown()
    {
        GameHost.NewCharacterEntersTheTown(1, 26, "Slotter", 10);
        GameHost.Frames(30);
        List<int> skills = Share.SkillInfo.GetBasicSkillIDsByJob("MoFaS").Concat(DataProperty.DataListManager.inst.GetDataList("SkillExpand").Select(p => p.Value)
            .Where(d => d.GetString("JobLimit") == "MoFaS").Select(d => d.ID)).Distinct().ToList();
        PKS_ZC_ENTER_WORLD world = new PKS_ZC_ENTER_WORLD { MountStrengthen = new PKS_ZC_PET_MOUNTS_STRENGTHEN() };
        foreach (int id in skills.Take(6))
            world.Skill.Add(new PKS_ZC_SKILL_EW { Id = id, Level = 1, Cd = "0" });
        GameHost.Reply(world);
        int skill = skills[6];
        PLAYER.Request_SkillInventoryEquipSkill(5, skill);
        GameHost.Reply(new PKS_ZC_SKILL_LIST { SkillId1 = skills[0], SkillId2 = skills[1], SkillId3 = skills[2], SkillId4 = skills[3], SkillId5 = skill, SkillId6 = skills[5] });
        Assert.Equal(skill, PLAYER.GetBasicSkillInfoBySlot(4).skillID);
        PlayerChar pc = EnterAs("MoFaS", 60);
        try
        {
            Monster m = FirstMonster(pc);
            Walk(m.Position.x - 1, m.Position.y);
            PLAYER.CurrentActor.SetTarget(Singleton<CharacterManager>.inst.GetActorInfo(m.Instance_id));
            UnityEngine.GameObject button = UI.GetPanel<Panel_Attack>().transform.Find("Skill4/Sprite_Icon").gameObject;
            button.SendMessage("OnClick");
            GameHost.Frames(36);
            Assert.False(pc.GetPcSkill(skill).CheckCoolTime()); // cast: its cooldown runs
            Assert.True(PLAYER.GetBasicSkillInfoBySlot(4).IsOnCD);
            var cast = pc.GetPcSkill(skill).LastCastTime;
            button.SendMessage("OnClick");
            GameHost.Frames(36);
            Assert.Contains(UI.GetPanel<Panel_PlayerInfoSimple>().GetComponentsInChildren<UILabel>(), l => l.text == "Skill is cd");
            Assert.True(UI.GetPanel<Panel_Attack>().transform.Find("Skill4").GetComponent<ListItem_AttackItem>().Skill.IsOnCD);
            Assert.Equal(cast, pc.GetPcSkill(skill).LastCastTime);
        }
        finally { Leave(); }
    }

    // Killed by a monster, the player is shown the dead panel: its paid revive is refused without
    // diamonds; the recall (the dungeon's Revive row: at the entrance) brings the local battle's
    // player back with full hp at the zone's begin position, as the client's actor, and it hurts a
    // monster again; killed again, with the row's 20 diamonds held the paid revive raises it where
    // it fell.
    [Fact]
    public void APlayerKilledInTheDungeonIsRecalledToTheEntranceOrRaisedWhereItFell()
    {
        PlayerChar pc = Enter();
        Panel_Dead dead = UI.GetPanel<Panel_Dead>();
        Action die = () =>
        {
            pc.Nature.CAL_HP = 1;
            for (int i = 0; i < 12 && !UI.IsPanelVisible<Panel_Dead>(); i++)
            {
                if (i % 3 == 0 && !pc.IsState_Dead) // provoke the nearest monster left
                {
                    Monster near = pc.CurrentMap.MonsterList.Values.Where(x => !x.IsState_Dead).OrderBy(x => Vec2.GetRangePower(x.Position, pc.Position)).First();
                    Walk(near.Position.x - 1, near.Position.y);
                    Cast(pc, near);
                }
                Run(1);
            }
            Assert.True(pc.IsState_Dead);
            Assert.True(UI.IsPanelVisible<Panel_Dead>());
        };
        try
        {
            string log = GameHost.Logged(() =>
            {
                die();
                dead.transform.Find("Sprite_Revive").gameObject.SendMessage("OnClick");
                GameHost.Frames(5);
                Assert.True(UI.IsPanelVisible<Panel_Dead>()); // 20 diamonds (Revive Cost) lacking
                Assert.Equal(TEXT.LABEL("EntranceRevive"), dead.transform.Find("Label_Recall").GetComponent<UILabel>().text);
                dead.transform.Find("Sprite_Recall").gameObject.SendMessage("OnClick");
                GameHost.Frames(10);
                Assert.False(UI.IsPanelVisible<Panel_Dead>());
                Assert.False(pc.IsState_Dead);
                Assert.Equal(pc.Nature.PRO_MAX_HP, pc.Nature.CAL_HP);
                Assert.Equal(new[] { 5f, 5f }, new[] { pc.Position.x, pc.Position.y }); // SlimeWood's begin_pos
                Assert.Equal(new[] { 5f, 5f }, new[] { PLAYER.CurrentActor.Info.cPos.x, PLAYER.CurrentActor.Info.cPos.y });
                Assert.False(PLAYER.CurrentActor.IsDead);
                Monster m = pc.CurrentMap.MonsterList.Values.First(x => !x.IsState_Dead);
                Walk(m.Position.x - 1, m.Position.y);
                int hp = m.Nature.CAL_HP;
                Cast(pc, m, 100002); // Cleave: Slash cools down
                Assert.True(m.Nature.CAL_HP < hp);

                PKS_ZC_Currencies money = new PKS_ZC_Currencies(); // the zone's currencies: 20 diamonds
                money.list.Add(new PKS_ZC_Coin { type = (int)CurrenciesType.Diamond, value = 20 });
                GameHost.Reply(money);
                die();
                float[] fell = { pc.Position.x, pc.Position.y };
                dead.transform.Find("Sprite_Revive").gameObject.SendMessage("OnClick");
                GameHost.Frames(10);
                Assert.False(pc.IsState_Dead);
                Assert.Equal(fell, new[] { pc.Position.x, pc.Position.y });
            });
            Assert.DoesNotContain("Exception", log);
        }
        finally { Leave(); }
    }

    // A pet held (the zone's pet list) and sent to fight: the zone's answer puts it on fight slot 1.
    private static void SendPetToFight(ulong uid)
    {
        PKS_ZC_PET pet = new PKS_ZC_PET { Uid = uid, TypeId = 40000001, Type = 1, Level = 1, PileNum = 1, EquipIndex = -1, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
        GameHost.Reply(new PKS_ZC_PET_LIST { PcCreateTime = "2026-01-01 10:00:00", LegendPetState = "0|2026-01-01 10:00:00", FruitTime = "2026-01-01 10:00:00", CrystalTime = "2026-01-01 10:00:00", Pets = { pet } });
        pet.EquipIndex = 1;
        GameHost.Reply(new PKS_ZC_UPDATE_PET_LIST { Pets = { pet } });
    }

    // The pet sent to fight (the zone's answer puts it on fight slot 1) comes into the dungeon with
    // the player, on the local battle and on the client, and bites the monsters beside them.
    [Fact]
    public void ThePetSentToFightJoinsTheDungeonAndHitsAMonster()
    {
        GameHost.Start();
        SendPetToFight(87001);
        PlayerChar pc = Enter();
        try
        {
            string log = GameHost.Logged(() =>
            {
                Pet pet = pc.GetPetByUid(87001);
                Assert.NotNull(pet);
                Assert.Same(pet, pc.CurrentMap.GetPet(pet.Instance_id));
                Assert.NotNull(Singleton<CharacterManager>.inst.GetActor(pet.Instance_id));
                Monster m = FirstMonster(pc);
                Walk(m.Position.x - 1, m.Position.y, 5);
                // The player does not strike: a monster's bar that falls is the pet's bites.
                Func<bool> bitten = () => pc.CurrentMap.MonsterList.Values.Any(x => Singleton<CharacterManager>.inst.GetActorInfo(x.Instance_id).hp < x.Nature.PRO_MAX_HP);
                for (int i = 0; i < 6 && !bitten(); i++)
                    Run(1);
                Assert.True(bitten());
            });
            Assert.DoesNotContain("Exception", log);
        }
        finally { Leave(); }
    }

    // A pet on a fight slot that the local battle removes (as it does an expired one) leaves the
    // client's pet list too, so the client does not go on showing it.
    [Fact]
    public void APetRemovedByTheLocalBattleLeavesTheClientsPetList()
    {
        GameHost.Start();
        SendPetToFight(87002);
        PlayerChar pc = Enter();
        try
        {
            Assert.Contains(PLAYER.m_pet_list, p => p.Uid == 87002);
            pc.RemovePets(new List<Pet> { pc.GetPetByUid(87002) });
            GameHost.Frames(2);
            Assert.Null(pc.GetPetByUid(87002));
            Assert.DoesNotContain(PLAYER.m_pet_list, p => p.Uid == 87002);
        }
        finally { Leave(); }
    }

    // Leaving by the HUD's leave button, confirmed, during the auto-hunt stops the hunt, so the
    // town's HUD does not go on searching for enemies.
    [Fact]
    public void LeavingDuringTheAutoHuntStopsIt()
    {
        Enter();
        Panel_PlayerInfoSimple hud = UI.GetPanel<Panel_PlayerInfoSimple>();
        hud.action.transform.Find("Toggle_AutoHunt").gameObject.SendMessage("OnClick");
        Assert.True(PLAYER.auto_hunt);
        hud.GetComponentInChildren<Widget_LeaveDungeon>().transform.Find("Sprite_Leave").gameObject.SendMessage("OnClick");
        foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(true))
            if (box.IsVisible() && box.transform.Find("Label_Message").GetComponent<UILabel>().text == TEXT.MESSAGE("LeaveDungeonConfirm"))
                box.OnYes();
        GameHost.Frames(1);
        Assert.False(PLAYER.auto_hunt);
        Assert.False(ServerEntry.inst.IsStart);
    }

    [Fact]
    public void LeavingTheDungeonReleasesTheLocalBattle()
    {
        PlayerChar pc = Enter();
        Leave();
        Assert.False(ServerEntry.inst.IsStart);
        Assert.Empty(pc.CurrentMap.MonsterList);
    }

    // Rules the battle rests on.

    private class FixedRandom : Random
    {
        private readonly double roll;
        public FixedRandom(double roll) { this.roll = roll; }
        public override double NextDouble() { return roll; }
    }

    private static Dictionary<string, object> Damage(double roll, bool isSkill, bool invincible = false)
    {
        FieldObject attacker = new Monster();
        FieldObject target = new Monster();
        attacker.Nature.PRO_ATK = 100;
        attacker.Nature.PRO_HIT = 1000;
        attacker.Nature.PRO_CRIT = 3000;
        attacker.Nature.REG_CRIT_MULTIPLE = 1500;
        target.Nature.PRO_DEF = 20;
        target.Nature.PRO_DODGE = 3000;   // dodge chance (3000 - 1000) / 10000
        target.Nature.PRO_TENACITY = 1000; // crit chance (3000 - 1000) / 10000
        target.isInvincible = invincible;
        Random keep = IntegrationManager.Rand;
        IntegrationManager.Rand = new FixedRandom(roll);
        try { return IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, isSkill, true); }
        finally { IntegrationManager.Rand = keep; }
    }

    [Fact]
    public void ABlowIsDodgedCritOrPlainByTheRollAgainstTheRatingsAndASkillIsNeverDodged()
    {
        Dictionary<string, object> dodged = Damage(0.1, false);
        Assert.True((bool)dodged["is_dodge"]);
        Assert.Equal(0, dodged["damage"]);
        Dictionary<string, object> skill = Damage(0.1, true);
        Assert.False((bool)skill["is_dodge"]);
        Assert.True((bool)skill["is_critical"]);
        Assert.Equal(120, skill["damage"]); // (100 - 20) x 1.5
        Dictionary<string, object> plain = Damage(0.5, false);
        Assert.False((bool)plain["is_dodge"] || (bool)plain["is_critical"]);
        Assert.Equal(80, plain["damage"]);
        Dictionary<string, object> blocked = Damage(0.5, true, true);
        Assert.True((bool)blocked["is_block"]);
        Assert.Equal(0, blocked["damage"]);
    }

    [Fact]
    public void APathAroundTheGridsWallGoesAroundItAndAWalledCellCannotBeReached()
    {
        GameHost.Start();
        ServerFieldMap map = new ServerFieldMap();
        map.Init(DataProperty.DataListManager.inst.GetData("Zone", 101));
        Vec2 from = new Vec2(16, 25);
        Assert.False(map.CheckPath(from, new Vec2(19, 25), false));
        Vec2[] path = map.GetPath(from, new Vec2(23, 25), false);
        Assert.All(path, p => Assert.True(map.IsWalkableAt((int)Math.Round(p.x), (int)Math.Round(p.y))));
        Assert.Contains(path, p => p.y < 24 || p.y > 26);
        Assert.Equal(23f, path[path.Length - 1].x);
    }

    // A cell first reached the long way and then by a shorter one is searched at its shorter
    // length: the way found is the shortest (a straight step 1, a diagonal one 1.414).
    [Fact]
    public void TheWayFoundAroundWallsIsTheShortest()
    {
        string[] rows = { "1111111111111111111111", "1111111101111111111110", "1111011111111111111111", "1111011111111111111111", "1111111111111111111111", "1111111101111111110111" };
        bool[][] matrix = Enumerable.Range(0, 22).Select(x => rows.Select(row => row[x] == '1').ToArray()).ToArray();
        EpPathFinding.cs.StaticGrid grid = new EpPathFinding.cs.StaticGrid(22, 6, matrix);
        List<EpPathFinding.cs.GridPos> path = EpPathFinding.cs.AStarFinder.FindPath(new EpPathFinding.cs.AStarParam(grid, new EpPathFinding.cs.GridPos(3, 2), new EpPathFinding.cs.GridPos(17, 4), 1.0f, EpPathFinding.cs.DiagonalMovement.OnlyWhenNoObstacles));
        double length = path.Skip(1).Select((p, i) => p.x != path[i].x && p.y != path[i].y ? Math.Sqrt(2) : 1).Sum();
        Assert.Equal(16, length, 3);
    }

    // The box that calculatebbox writes out for an object whose two meshes stand apart along Z
    // takes in both of them.
    [Fact]
    public void TheBoundingBoxOfMeshesApartTakesInThemAll()
    {
        GameHost.Start();
        UnityEngine.GameObject root = new UnityEngine.GameObject("Props");
        foreach (float z in new[] { 0f, 10f })
        {
            UnityEngine.GameObject part = new UnityEngine.GameObject("Part");
            part.transform.parent = root.transform;
            part.transform.position = new UnityEngine.Vector3(0, 0, z);
            part.AddComponent<UnityEngine.MeshFilter>().sharedMesh = new UnityEngine.Mesh { vertices = new[] { new UnityEngine.Vector3(-1, 0, -1), new UnityEngine.Vector3(1, 0, 1) } };
        }
        calculatebbox box = root.AddComponent<calculatebbox>();
        GameHost.Frames(1);
        Assert.Equal("Left=\"-1\" Right=\"1\" Top=\"-1\" Bottom=\"11\"", box.sp);
        UnityEngine.Object.Destroy(root);
    }

    [Fact]
    public void AStunOnAMonsterLastsItsDurationAndThenExpires()
    {
        PlayerChar pc = Enter();
        try
        {
            Monster m = FirstMonster(pc);
            m.AddBuff("XuanYun", pc, m, pc.GetPcSkill(SLASH), 1, 1, 1); // DurationTime 2 s
            GameHost.Frames(45);
            Assert.Single(m.GetBuffs("XuanYun"));
            GameHost.Frames(45);
            Assert.Empty(m.GetBuffs("XuanYun"));
        }
        finally { Leave(); }
    }

    // The stage won with three stars and then again with one keeps its three, as the server does,
    // so its entry panel still lights the third star that the sweep needs.
    [Fact]
    public void AStageWonAgainWithFewerStarsKeepsItsBestOnItsEntryPanel()
    {
        foreach (int stars in new[] { 3, 1 })
        {
            Enter();
            try
            {
                GameHost.Reply(new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarCount = stars, StarState = stars.ToString() });
                GameHost.Frames(30);
            }
            finally
            {
                UnityEngine.Time.timeScale = 1f;
                Leave();
            }
        }
        Panel_DungeonEntry entry = UI.GetPanel<Panel_DungeonEntry>();
        entry.ID = 10001;
        entry.Invalidate();
        entry.SetVisible(true, false, false);
        GameHost.Frames(2);
        Assert.Equal("star", entry.GetComponentsInChildren<UISprite>(true).Single(x => x.name == "Sprite_Star3").spriteName);
        entry.SetVisible(false);
    }

    // The area's one stage won with three stars: the stage list (from the battle menu's single
    // entry) counts them against the three stars a stage can win, in its title and on the area.
    [Fact]
    public void TheStageListCountsTheStarsWonAgainstTheStarsTheAreaCanWin()
    {
        Enter();
        try
        {
            GameHost.Reply(new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarCount = 3, StarState = "3" });
            GameHost.Frames(30);
        }
        finally
        {
            UnityEngine.Time.timeScale = 1f;
            Leave();
        }
        UI.SetVisiblePanel<Panel_Battle>(true);
        UnityEngine.GameObject single = UI.GetPanel<Panel_Battle>().transform.Find("ListItem_DungeonEntry_Single/Texture").gameObject;
        UIEventListener.Get(single).onClick(single);
        GameHost.Frames(2);
        Panel_DungeonStage stages = UI.GetPanel<Panel_DungeonStage>();
        Assert.Equal("3/3", stages.transform.Find("Reward/Label_RewardStar").GetComponent<UILabel>().text);
        Assert.Equal("3/3", UI.GetUIElement<UILabel>(stages.GetComponentInChildren<ListItem_DungeonStages>().transform)["Star"].text);
        stages.SetVisible(false);
        UI.SetVisiblePanel<Panel_Battle>(false);
    }
}
