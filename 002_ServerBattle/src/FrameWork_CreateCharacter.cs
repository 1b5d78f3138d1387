/// <summary>
/// The character creation scene: the creation panel carries the Barracks screen (job, gender,
/// name and preview).
/// </summary>
public class FrameWork_CreateCharacter : IFrameWork
{
    public string ID
    {
        get { return "CreateCharacter"; }
    }

    public void OnBeginScene()
    {
        UI.SetVisiblePanel<Panel_CreateCharacter>(true);
    }

    public void OnEndScene()
    {
        if (Barracks.Instance != null)
        {
            Barracks.Instance.Clear();
        }
        UI.OnEndScene();
    }

    public void OnProcess(float deltaTime)
    {
        // Barracks answers the player's clicks itself.
    }
}
