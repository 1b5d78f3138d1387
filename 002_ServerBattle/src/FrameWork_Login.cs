/// <summary>
/// The login scene: the tables are read on the first entry, then the login panel opens (it picks
/// the server and connects to the barrack itself).
/// </summary>
public class FrameWork_Login : IFrameWork
{
    private static bool s_isResDataInit = false;

    public string ID
    {
        get { return "Login"; }
    }

    public void OnBeginScene()
    {
        if (!s_isResDataInit)
        {
            s_isResDataInit = true;
            Singleton<ResManager>.inst.InitResData();
        }

        UI.SetVisiblePanel<Panel_Login>(true);
    }

    public void OnEndScene()
    {
        UI.OnEndScene();
    }

    public void OnProcess(float deltaTime)
    {
        // The login panel follows the barrack connection in its own update.
    }
}
