using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Notice that the wedding invitation for the given time was refused; the only button closes it.
/// </summary>
public class Panel_RefuseWeddingInvite : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    string date;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_RefuseWeddingInvite>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Acknowledged"].gameObject).onClick = OnClickClose;
    }

    /// <summary>Must be called before opening; the date reads "hour:minute".</summary>
    public void Init(string date)
    {
        this.date = date;
    }

    protected override void OnOpen()
    {
        string[] parts = string.IsNullOrEmpty(date) ? new string[] { string.Empty, string.Empty } : date.Split(':');
        mLabels["Time"].text = string.Format(TEXT.LABEL("WeddingTimeListEntity"), parts[0], parts.Length > 1 ? parts[1] : string.Empty);
        mLabels["Text"].text = TEXT.MESSAGE("WeddingInviteRefused");
    }

    public void OnClickClose(GameObject go)
    {
        SetVisible(false);
    }
}
