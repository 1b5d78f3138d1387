/*
 * One row in the family practice list. Init stores the practice info, sets its colors and fills in
 * the name, level and tip. Clicking the row asks Panel_FamilyPractice to select this info.
 * SetSelect shows or hides the highlight sprite and switches the text between white and the colors
 * set in Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_FamilyPractice : MonoBehaviour 
{
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private PracticeInfo mInfo;

    private Color nameColor;

    private Color tipColor;

    public PracticeInfo Info
    {
        get 
        {
            return mInfo;
        }
    }
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnItemClick;
    }

    private void OnItemClick(GameObject obj)
    {
        Panel_FamilyPractice tPanel = UI.GetPanel<Panel_FamilyPractice>();
        tPanel.SetSelect(mInfo);
    }

    public void Init(PracticeInfo info)
    {
        // The colors are set here, so SetSelect(false) called before Init would apply the default
        // all-zero Color.
        nameColor = new Color(118f / 255, 174f / 255, 230f / 255);
        tipColor = new Color(210f / 255, 179f / 255, 154f / 255);
        mInfo = info;
        mLabels["Name"].text = mInfo.Name;
        mLabels["Level"].text = "Lv" + mInfo.Level;
        // The tip key is built from the index; for example, index 2 reads "FamilyPracticeTip2".
        mLabels["Tip"].text = TEXT.LABEL("FamilyPracticeTip" + info.Index);
    }

    public void SetSelect(bool enable)
    {
        mSprites["Select"].gameObject.SetActive(enable);
        if (enable)
        {
            mLabels["Name"].color = Color.white;
            mLabels["Level"].color = Color.white;
            mLabels["Tip"].color = Color.white;
        }
        else
        {
            mLabels["Name"].color = nameColor;
            mLabels["Level"].color = nameColor;
            mLabels["Tip"].color = tipColor;
        }

    }
}
