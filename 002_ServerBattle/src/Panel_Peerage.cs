/*
 * Shows every entry of the "CampTitle" data list in a grid, three entries per row item. Each open
 * destroys the previous rows and rebuilds them in data order.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class Panel_Peerage : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIGrid grid;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Peerage>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }

    private void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }

    private void ClearGrid()
    {
        // DestroyImmediate lowers childCount at once, so the loop ends once the grid is empty.
        while (grid.transform.childCount > 0)
        {
           GameObject.DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    protected override void OnOpen()
    {
        ClearGrid();
        DataList dataL = DataListManager.inst.GetDataList("CampTitle");
        // Steps by three and gives each row entries i, i+1 and i+2; for example, nine entries
        // build rows starting at 0, 3 and 6.
        for (int i = 0; i < dataL.Count; i += 3)
        {
            ListItem_Peerage item = UI.CreateListItem<ListItem_Peerage>(grid.transform, Vector3.zero);
            Data[] data = new Data[3];
            data[0] = dataL.GetByIndex(i);
            data[1] = dataL.GetByIndex(i+1);
            data[2] = dataL.GetByIndex(i+2);
            item.Init(data);
        }
        // Reposition lays out the newly created rows in the grid.
        grid.Reposition();
    }
}
