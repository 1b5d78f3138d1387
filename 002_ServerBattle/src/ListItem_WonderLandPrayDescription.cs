using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of praying in the special realm: a title and the rule text.
/// </summary>
public class ListItem_WonderLandPrayDescription : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
    }

    public void OnInvalidate()
    {
        mLabels["Title"].text = TEXT.LABEL("PrayRuleDesTitle");
        mLabels["Content"].text = TEXT.MESSAGE("PrayRuleDes");
    }
}
