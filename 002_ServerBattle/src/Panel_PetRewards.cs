/*
 * Rebuilds a grid of reward rows from a server resource list and adds what each row reports into
 * three totals shown under the grid. OnAwake must run first to find the grid and labels and make
 * Close and Mask hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// What the pet tree gave today: one ListItem_PetResource per pet that gave something, and the
/// totals of the three resources (diamonds, wisdom, virtue) over all of them.
/// </summary>
public class Panel_PetRewards : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;
    List<ListItem_PetResource> mItems = new List<ListItem_PetResource>();

    public void Init(List<PKS_ZC_PetResource> resources)
    {
        // Rows from the previous Init are destroyed here, so calling Init again does not stack
        // rows.
        foreach (ListItem_PetResource item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();

        // Slots 0, 1 and 2 feed the Diamond, IQ and VirtueValue labels. Each row's coins must hold
        // at least three values or the loop throws. Example: rows giving {5,0,2} and {1,3,0} show
        // 6, 3 and 2. An empty list shows three zeros.
        int[] total = new int[3];
        foreach (PKS_ZC_PetResource res in resources)
        {
            ListItem_PetResource item = UI.CreateListItem<ListItem_PetResource>(mGrid.transform, Vector3.zero);
            int[] coins;
            item.Init(res, out coins);
            for (int i = 0; i < total.Length; i++)
            {
                total[i] += coins[i];
            }
            mItems.Add(item);
        }
        mGrid.Reposition();
        mLabels["Diamond"].text = total[0].ToString();
        mLabels["IQ"].text = total[1].ToString();
        mLabels["VirtueValue"].text = total[2].ToString();
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetRewards>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = GetComponentInChildren<UIGrid>(true);
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
}
