using UnityEngine;

/// <summary>
/// Base of the chat rows: finds its widgets once, when it wakes.
/// </summary>
public class WinItem : MonoBehaviour
{
    private bool mInited;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (mInited)
            return;
        mInited = true;
        OnInit();
    }

    protected virtual void OnInit()
    {
    }
}
