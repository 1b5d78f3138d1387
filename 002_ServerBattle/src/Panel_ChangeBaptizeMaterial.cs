/*
 * A panel whose three buttons (DealTen, DealOnce, Close) all do the same thing: each calls Close,
 * which unregisters the panel from UI and destroys its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using static NET;

public class Panel_ChangeBaptizeMaterial : IPanel
{
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChangeBaptizeMaterial>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["DealTen"].gameObject).onClick = OnClickTen;
        UIEventListener.Get(mSprites["DealOnce"].gameObject).onClick = OnClickOne;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }

    protected override void OnOpen()
    {
        
    }

    public void OnClickClose(GameObject go)
    {
        Close();
    }

    public void OnClickOne(GameObject go)
    {
        Close();
    }

    public void OnClickTen(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Removes the registration made in OnAwake before the object is destroyed.
    /// </summary>
    public void Close()
    {
        UI.RemovePanel<Panel_ChangeBaptizeMaterial>(this);
        Destroy(gameObject);
    }

}
