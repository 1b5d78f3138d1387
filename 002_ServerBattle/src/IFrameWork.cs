/// <summary>
/// The driver of one scene. GameManager creates it on a scene change, begins it once the scene
/// has loaded, calls OnProcess every frame while the scene runs and ends it before the next
/// scene loads.
/// </summary>
public interface IFrameWork
{
    string ID { get; }

    void OnBeginScene();

    void OnEndScene();

    void OnProcess(float deltaTime);
}
