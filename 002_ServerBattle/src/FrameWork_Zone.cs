/// <summary>
/// A zone scene: the map of the zone, its actors (the player's among them) built through
/// CharacterManager, and the field HUD (player info with its widgets, joystick, mini-map, attack
/// buttons). Each frame it builds the actors that have arrived, sends the player's moves and runs
/// the UI refreshes that waited for the player.
/// </summary>
public class FrameWork_Zone : IFrameWork
{
    private string m_id;

    public FrameWork_Zone()
    {
        m_id = Singleton<MapManager>.inst.zoneName;
    }

    public string ID
    {
        get { return m_id; }
    }

    public void OnBeginScene()
    {
        Singleton<MapManager>.inst.CreateMap();

        UI.SetVisiblePanel<Panel_PlayerInfoSimple>(true);
        UI.SetVisiblePanel<Panel_MiniMap>(true);
        UI.SetVisiblePanel<Panel_Attack>(true);
        UI.SetVisiblePanel<Panel_Chat>(true);
        Panel_Joystick joystick = UI.SetVisiblePanel<Panel_Joystick>(true);
        if (joystick != null)
            joystick.Enable = true;
    }

    public void OnEndScene()
    {
        Singleton<CharacterManager>.inst.OnEndScene();
        Singleton<MapManager>.inst.DestroyMap();
        UI.OnEndScene();
    }

    public void OnProcess(float deltaTime)
    {
        // The local battle server (when a dungeon runs in the client) advances first, so the
        // actors its replies bring are built below in the same frame.
        ServerBattle.ServerEntry.inst.Update(deltaTime);

        Singleton<CharacterManager>.inst.Process(deltaTime);

        Actor actor = PLAYER.CurrentActor;
        if (actor != null)
            PLAYER.InTriangleIndex = Singleton<MapManager>.inst.FindTriangle(actor.View_Pos);

        NET.GAME_REQ.Process(deltaTime);
        UI.Process();
    }
}
