// The login-to-town job over loopback: the game server stand-in (stubs/GameServer) started on free
// ports set in HOST, the client's own Tcp and Protocol connecting to it from the Login scene, the
// login panel's own inputs and button, the create screen's own button, frames until the town; then
// back to the login through the option panel's own logout.
using Xunit;

public class ServerTests
{
    [Fact]
    public void ANewAccountLogsInCreatesACharacterAndEntersTheTownThroughTheServer()
    {
        string log = GameHost.Logged(() => GameHost.OnServer("tester", "Nova",
            // In town once the map has loaded and the zone has answered with its NPCs (ZoneNPC).
            () => Singleton<GameManager>.inst.CurrentScene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming
                && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null,
            () =>
            {
                Assert.Equal("Nova", PLAYER.CurrentActor.Info.name);
                Assert.True(Singleton<MapManager>.inst.IsTown());
                Assert.True(UI.IsPanelVisible<Panel_PlayerInfoSimple>());
                Assert.NotNull(PLAYER.GetBasicSkillInfoBySkillID(100001)); // the swordsman's first skill (Job BasicSkill1)
                Assert.Equal(120, PLAYER.Currrencise[CurrenciesType.Physical, null]); // RecoveryConfig's stamina ceiling
                Assert.Equal(1, QuestManager.curMainQuest.ID);
                Assert.Equal(100001, PLAYER.CurrentActorInfo.AttackInfo.FirID); // the attack chain of its job (Job ATTACK)
            }));
        Assert.DoesNotContain("Exception", log);
    }
}
