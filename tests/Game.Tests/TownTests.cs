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
        Assert.DoesNotContain("Exception", log);
    }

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
            Tap(option, "_Group_Sound/CheckBox_Sound");
            Assert.Equal(!sound, CFG.isEnableSound);
            Tap(option, "_Group_Sound/CheckBox_Sound");
            Assert.Equal(sound, CFG.isEnableSound);
            Tap(option, "_Group_Menu/Button_Close");
            GameHost.Frames(30);
            Assert.False(option.IsVisible());
        });
    }

    [Fact]
    public void TheMiniMapOpensTheWorldMapOnTheTownsRegion()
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
            Tap(map, "Sprite_Close");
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
}
