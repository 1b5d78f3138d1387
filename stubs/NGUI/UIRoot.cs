// Stands for NGUI's UIRoot: the top of a UI hierarchy; UIRoot.list holds the roots in the scene.
// The UI is laid out for a fixed height (manualHeight), which is its active height.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }

    private void Awake()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }
}
