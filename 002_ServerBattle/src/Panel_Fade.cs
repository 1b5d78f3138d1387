using UnityEngine;

/// <summary>
/// Full-screen cover of the scene change: showing it fades the screen out, hiding it fades the
/// new scene in. isFadeEnd tells that the last fade has finished.
/// </summary>
public class Panel_Fade : IPanel
{
    public bool isFadeEnd = true;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        // The cover outlives the scene change it hides, also when it was made before a UI root.
        DontDestroyOnLoad(gameObject);
        EnableFade(0.3f, 0.3f);
    }

    protected override void OnFadeIn(float ratio)
    {
        isFadeEnd = ratio >= 1f;
    }

    protected override void OnFadeOut(float ratio)
    {
        isFadeEnd = ratio >= 1f;
    }
}
