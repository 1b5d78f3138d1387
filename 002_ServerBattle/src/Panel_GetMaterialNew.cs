using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "Where to get it" window: one ListItem_GetMaterial per way of obtaining an item or currency
/// (its IDropInfoNew). prevPanel is the panel it was opened from; a way that leads elsewhere
/// closes it, and Show brings it back when the target panel closes.
/// </summary>
public class Panel_GetMaterialNew : IPanel
{
    public IPanel prevPanel;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;
    List<ListItem_GetMaterial> mItems = new List<ListItem_GetMaterial>();

    public void Init(IDropInfoNew dropInfo)
    {
        foreach (ListItem_GetMaterial item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();

        if (dropInfo != null)
        {
            foreach (IAccessNew access in dropInfo.DropActionList)
            {
                ListItem_GetMaterial item = UI.CreateListItem<ListItem_GetMaterial>(mGrid.transform, Vector3.zero);
                item.Init(access, this);
                mItems.Add(item);
            }
        }
        mGrid.Reposition();
        mLabels["Empty"].enabled = mItems.Count == 0;
    }

    /// <summary>Shows the window again over the panel it was opened from.</summary>
    public void Show()
    {
        SetVisible(true, false);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GetMaterialNew>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = GetComponentInChildren<UIGrid>(true);
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
}
