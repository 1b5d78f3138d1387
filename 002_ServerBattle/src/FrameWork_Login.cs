using UnityEngine;

/// <summary>
/// The login scene, the first one: it lays out the UI root that every later scene keeps (root
/// panel, UI camera, damage and drop groups) and reads the tables, then opens the login panel
/// (which picks the server and connects to the barrack itself).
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
        if (UI.GetRoot() == null)
        {
            CreateUIRoot();
            CreateCameraRig();
            UI.InitScene();
        }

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

    /// <summary>
    /// The game camera rig, kept across scene loads by its own Start: the main camera and the
    /// effect camera as its children, the overlay effect in front of them, and the shake that
    /// skills and bosses start on it.
    /// </summary>
    private static void CreateCameraRig()
    {
        ZooGameCamera rig = Singleton<ZooGameCamera>.inst;
        rig.gameObject.AddComponent<ShakeCamera>();
        rig.mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
        rig.mainCamera.tag = "MainCamera";
        rig.mainCamera.transform.parent = rig.transform;
        rig.effectCamera = new GameObject("Effect Camera").AddComponent<Camera>();
        rig.effectCamera.transform.parent = rig.transform;
        rig.opaEffect = new GameObject("Opa");
        rig.opaEffect.AddComponent<MeshRenderer>();
        rig.opaEffect.transform.parent = rig.mainCamera.transform;
    }

    private static void CreateUIRoot()
    {
        int layer = LayerMask.NameToLayer("UI");
        GameObject root = new GameObject("UI Root");
        root.layer = layer;
        root.AddComponent<UIRoot>();
        root.AddComponent<UIPanel>();

        // The UI camera first (UICamera.list[0]), then the one of the UI effects (list[1]): orthographic
        // as NGUI makes them, clipping 10 units either side; the root is not scaled by 2 / its height, so
        // the camera's size and clip planes are in the root's units.
        float half = root.GetComponent<UIRoot>().activeHeight / 2f;
        foreach (string name in new string[] { "Camera", "Camera_Eff" })
        {
            GameObject camera = new GameObject(name);
            camera.layer = layer;
            camera.transform.parent = root.transform;
            Camera view = camera.AddComponent<Camera>();
            view.orthographic = true;
            view.orthographicSize = half;
            view.nearClipPlane = -10f * half;
            view.farClipPlane = 10f * half;
            camera.AddComponent<UICamera>();
        }

        // The viewport camera that the job change pages through; off until that panel opens it.
        GameObject viewport = new GameObject("Camera_Viewport");
        viewport.layer = layer;
        viewport.transform.parent = root.transform;
        viewport.SetActive(false);
        viewport.AddComponent<Camera>();
        viewport.AddComponent<UIViewport>().sourceCamera = root.transform.Find("Camera").GetComponent<Camera>();
        ViewCameraTween pages = viewport.AddComponent<ViewCameraTween>();
        pages.itemWidth = 400;
        pages.itemCnt = 2;

        foreach (string group in new string[] { "Damage", "DropItem" })
        {
            GameObject obj = new GameObject(group);
            obj.layer = layer;
            obj.transform.parent = root.transform;
        }
    }
}
