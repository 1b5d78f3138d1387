/// <summary>
/// The character select scene: the barracks panel lists the account's characters, previews the
/// chosen one and starts the game or goes back to the login.
/// </summary>
public class FrameWork_SelectCharacter : IFrameWork
{
    public string ID
    {
        get { return "SelectCharacter"; }
    }

    public void OnBeginScene()
    {
        UI.SetVisiblePanel<Panel_Barracks>(true);
    }

    public void OnEndScene()
    {
        UI.OnEndScene();
    }

    public void OnProcess(float deltaTime)
    {
        // The barracks panel answers the player's clicks itself.
    }
}
