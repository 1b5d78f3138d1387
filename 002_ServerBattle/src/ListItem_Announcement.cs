/*
 * Shows one announcement in a toggle list. Init sets an icon named after the row's Type number and
 * the title, and keeps the panel and content. When this item's toggle turns on, its content is
 * sent to the owning panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_Announcement : MonoBehaviour
{
    Data mData;
    Panel_Announcement myPanel;
    
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public AnnounceInfo mInfo;

    public void Init(Data data, Panel_Announcement panel, AnnounceInfo info)
    {
        mData = data;

        mSprites["Icon"].spriteName = mData.GetInt("Type").ToString();

        mLabels["Name"].text = mData.GetString("Title");

        myPanel = panel;

        mInfo = info;
    }

    public void OnTogValueChanged()
    {
        // UIToggle.current is the toggle raising the event; switching off is ignored, so only the
        // newly selected item pushes content.
        if (UIToggle.current.value)
        {
            myPanel.ChangeContent(mInfo.content);
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
}
