using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A title of the title help list: its name, what it gives and how it is gained.
/// </summary>
public class ListItem_TitleHelp : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    public string TitleId;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
    }

    public void Init(string name, string introduce, string condition, string id)
    {
        TitleId = id;
        mLabels["Name"].text = name;
        mLabels["Introduce"].text = introduce;
        mLabels["Condition"].text = condition;
    }
}
