using System;
using Engine.Foundation;
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// The entry jobs from the program's start: the create screen, then the town (walking, NPCs,
// quests, the guide), the zone's replies fed to NET's own handlers as the network layer does,
// the screens' own buttons and handlers, frames of the loop; no exception reaches the log.
public class EntryTests
{
    const int ME = 5, ELDER = 300, SMITH = 301;

    // Runs the job with the error log captured, leaves for the login and asserts that no
    // exception reached the log.
    static void Job(Action steps)
    {
        string log = GameHost.Logged(() =>
        {
            try
            {
                steps();
            }
            finally
            {
                Leave();
            }
        });
        Assert.DoesNotContain("Exception", log);
    }

    static void Click(GameObject button)
    {
        UIEventListener.Get(button).onClick(button);
    }

    // An account with no character: the login reply opens the create screen.
    static void ToCreateScreen()
    {
        GameHost.Login(null, 0);
    }

    // The zone's answer to the created character: the entry and its quests, then, the map
    // loaded, the town's NPCs.
    static void EnterTown(string name, params int[] questIds)
    {
        PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = ME, uid = 21, name = name, jobID = "JianShi", level = 1, zoneID = 1, posX = 10, posY = 10 };
        PKS_ZC_NATURELIST nature = new PKS_ZC_NATURELIST { InstanceId = ME };
        nature.list.Add(new PKS_ZC_NATURE { key = NatureType.speed, value = 300 });
        GameHost.Reply(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1, myself = new PKS_ZC_CHAR_ALL_INFO { info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = nature, currencies = new PKS_ZC_Currencies() } });
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        foreach (int id in questIds)
            quests.MainList.Add(new PKS_ZC_QUEST { quest_id = id });
        GameHost.Reply(quests);
        GameHost.Frames(90);
        PKS_ZC_NPC_INFOList npcs = new PKS_ZC_NPC_INFOList();
        npcs.npc_list.Add(new PKS_ZC_NPC_INFO { instance_id = ELDER, npcName = "Elder", x = 16, y = 10 });
        npcs.npc_list.Add(new PKS_ZC_NPC_INFO { instance_id = SMITH, npcName = "Smith", x = 12, y = 16 });
        GameHost.Reply(npcs);
        GameHost.Frames(5);
    }

    static void ToTown(params int[] questIds)
    {
        ToCreateScreen();
        GameHost.Reply(new PKS_BC_CREATE_CHARACTER { result = PKS_BC_CREATE_CHARACTER.Result.SUCCESS, character = new PKS_BC_CHARACTER_INFO { uid = 21, charName = "Nova", jobID = "JianShi", level = 1 } });
        EnterTown("Nova", questIds);
    }

    // Back to the login, as the disconnect box does.
    static void Leave()
    {
        Singleton<GameManager>.inst.ClearSaveInfo();
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
    }

    [Fact]
    public void ACharacterIsCreatedThroughTheCreateScreenAfterAnEmptyNameIsRefused()
    {
        Job(() =>
        {
            ToCreateScreen();
            Barracks barracks = UI.GetPanel<Panel_CreateCharacter>().GetComponent<Barracks>();
            GameObject create = Array.Find(barracks.btnList, b => b.name == "BtnCreate");
            Assert.True(create.activeSelf);
            string name = barracks.inputName.text;
            barracks.inputName.text = string.Empty;
            Click(create);
            Assert.Null(UI.GetRoot().GetComponentInChildren<Panel_Wait>());
            barracks.inputName.text = name;
            Click(create);
            Assert.True(UI.GetRoot().GetComponentInChildren<Panel_Wait>().IsVisible());

            GameHost.Reply(new PKS_BC_CREATE_CHARACTER { result = PKS_BC_CREATE_CHARACTER.Result.SUCCESS, character = new PKS_BC_CHARACTER_INFO { uid = 21, charName = name, jobID = "JianShi", level = 1 } });
            EnterTown(name, 1);
            Assert.Equal("Town", Singleton<GameManager>.inst.CurrentScene());
            Assert.Equal(name, PLAYER.CurrentActor.Info.name);
        });
    }

    [Fact]
    public void ThePlayerWalksTowardATargetAndTheServersMoveWalksHimOn()
    {
        Job(() =>
        {
            ToTown(2);
            Actor me = PLAYER.CurrentActor;
            Actor elder = Singleton<CharacterManager>.inst.GetActor(ELDER);
            float start = ZooUtil.GetDistance(me.Pos, elder.Pos);
            // Out of a skill's range the player walks toward the target (the move is made here).
            PLAYER.MoveToTarget(null, elder);
            GameHost.Frames(60);
            Assert.True(ZooUtil.GetDistance(me.Pos, elder.Pos) < start - 1);

            // The zone's answer to the move the player sent.
            GameHost.Reply(new PKS_ZC_FieldObject_MOVE { instance_id = ME, position = new PKS_ZC_VEC2 { x = me.Pos.x, y = me.Pos.y }, destination = new PKS_ZC_VEC2 { x = 12, y = 14 }, duration = 1f, speed_scale = 1 });
            GameHost.Frames(60);
            Assert.InRange(me.Pos.x, 11.9f, 12.1f);
            Assert.InRange(me.Pos.y, 13.9f, 14.1f);
        });
    }

    [Fact]
    public void ClickingTheQuestTracksItAndTheNpcsAnswerOpensItsDialog()
    {
        Job(() =>
        {
            ToTown(2);
            Widget_QuestItem item = UI.GetPanel<Panel_PlayerInfoSimple>().GetComponentInChildren<Widget_QuestItem>(true);
            Assert.Equal(2, item.quest.ID);
            Click(item.gameObject);
            GameHost.Frames(2);
            // The walk to the quest's NPC (ZoneNPC "Smith") is asked of the zone.
            Assert.Equal(1, PLAYER.isAutoPathfinding);
            Assert.Equal("Smith", PLAYER.autoPFTarget);
            Assert.Equal(12f, PLAYER.autoDestination.x);
            Assert.Equal(16f, PLAYER.autoDestination.y);
            Assert.False(item.quest.Pressed);

            // Beside the NPC, the zone sends its talk: the NPC's dialog opens under its name.
            GameHost.Reply(new PKS_ZC_INTERACTION { sender_instance_id = SMITH, message = "NPC_QuestInfo", argString = string.Empty, argInt = 3 });
            GameHost.Frames(90);
            Panel_Interaction_Info dialog = UI.GetPanel<Panel_Interaction_Info>();
            Assert.True(dialog.IsVisible());
            string[] shown = Array.ConvertAll(dialog.GetComponentsInChildren<UILabel>(true), l => l.text);
            Assert.Contains("Smith Brann", shown);
            Assert.Contains("Bring me ore and I will forge you a blade.", shown); // TextEmotion 3, the quest guide's dialog
        });
    }

    [Fact]
    public void TheGuideNamedByTheZoneShowsItsFirstStepAndTheQuestClickEndsIt()
    {
        Job(() =>
        {
            ToTown(2);
            GameHost.Reply(new PKS_ZC_GUIDE_INFO { GuideId = 100 }); // Guide row 10, not yet shown
            GameHost.Frames(30);
            GuideInfo guide = Singleton<GuideManager>.inst.CurGuideInfo;
            Assert.Equal(1, guide.ID);
            Assert.NotNull(guide.CurStep.Tip);
            Assert.True(UI.IsPanelVisible<Panel_GuideMask>());

            Click(UI.GetRoot().GetComponentInChildren<Widget_QuestItem>(true).gameObject);
            Assert.Equal(20, Singleton<GuideManager>.inst.CurGuideID); // its only step: the next guide (row 20) waits for its level
            Assert.False(UI.IsPanelVisible<Panel_GuideMask>());
        });
    }

    [Fact]
    public void AGuideClearedBeforeItsFirstFrameBuildsItsKeysOnce()
    {
        Job(() =>
        {
            GameHost.Start();
            GuideManager guide = new GameObject("GuideManager").AddComponent<GuideManager>();
            guide.Clear(); // a logout before the guide's first frame
            GameHost.Frames(1);
            Assert.Same(Widget_Quest.GuideDoneList, guide.TotalGuideDone["quest_click"]);
            UnityEngine.Object.Destroy(guide.gameObject);
        });
    }
}
