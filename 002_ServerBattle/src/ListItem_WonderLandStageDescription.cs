/*
 * Shows a wonderland stage's rule text. The caller sets Info, then OnInvalidate takes the
 * RuleDescriptionCHS string from the WonderLandText row for Info.NameID and puts it in the
 * Description label, which Awake must already have collected.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_WonderLandStageDescription : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private DataList mDataList;
    public WLDungeonInfo Info;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void OnInvalidate()
    {
        Data data = DataListManager.inst.GetData("WonderLandText", Info.NameID);
        string des = data.GetString("RuleDescriptionCHS");
        mLabels["Description"].text = des;
    }
}
