/*
 * Shows one peerage row. Init writes the grade from the first record and the names and Renown
 * values of the first three records into labels. dataAry therefore needs at least three entries,
 * and Awake must have cached the labels first.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_Peerage : MonoBehaviour
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public void Init(Data[] dataAry)
    {
        mLabels["Name"].text = dataAry[0].GetString("Grade");
        mLabels["Name1"].text = dataAry[0].Name;
        mLabels["Name2"].text = dataAry[1].Name;
        mLabels["Name3"].text = dataAry[2].Name;
        mLabels["Prestige1"].text = dataAry[0].GetInt("Renown").ToString();
        mLabels["Prestige2"].text = dataAry[1].GetInt("Renown").ToString();
        mLabels["Prestige3"].text = dataAry[2].GetInt("Renown").ToString();
    }

    /// <summary>
    /// Maps grades 1–7 to fixed titles; any other grade gets the same title as grade 7.
    /// </summary>
    string GetPeerageName(int grade)
    {
        switch (grade)
        {
            case 1: return "侍从";
            case 2: return "骑士";
            case 3: return "男爵";
            case 4: return "子爵";
            case 5: return "伯爵";
            case 6: return "侯爵";
            case 7: return "公爵";
            default: return "公爵";
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
}
