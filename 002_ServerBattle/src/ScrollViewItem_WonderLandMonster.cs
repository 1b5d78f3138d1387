using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stage of the special realm in the stage list: its icon for the lock state (locked, open,
/// in progress), its name and the stars won, and a highlight while selected.
/// </summary>
public class ScrollViewItem_WonderLandMonster : MonoBehaviour
{
    public WLDungeonInfo Info;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void OnAvalidate()
    {
        string icon = Info.IconUnLock;
        if (Info.LockStatus == WLDungeonInfo.Status.Lock)
            icon = Info.IconLock;
        else if (Info.LockStatus == WLDungeonInfo.Status.Processing)
            icon = Info.IconCur;
        mSprites["Icon"].spriteName = icon;
        mLabels["Name"].text = Info.Name;
        for (int i = 1; i <= 3; i++)
        {
            mSprites["Star" + i].spriteName = i <= Info.StarNum ? "star" : "star_dark";
        }
    }

    public void UpdateState(bool selected)
    {
        mSprites["Select"].enabled = selected;
    }
}
