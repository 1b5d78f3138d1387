/*
 * Lists the dungeon entries with the resource panel shown beside it. Opening the panel shows the
 * resource panel and refreshes every dungeon entry found under it at wake time. Closing hides both
 * panels.
 */
using UnityEngine;

public class Panel_Battle : IPanel
{
    private Transform mClose;

    private ListItem_DungeonEntry[] mDungeonList;


    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Battle>(this);
        this.mClose = transform.FindChild("Sprite_Close");

        // Collected once at wake, so entries added later under this panel are not refreshed.
        this.mDungeonList = transform.GetComponentsInChildren<ListItem_DungeonEntry>();

        UIEventListener.Get(this.mClose.gameObject).onClick += OnCloseClick;
    }



    protected override void OnInvalidate()
    {

        for (int i = 0; i < mDungeonList.Length; i++)
        {
            mDungeonList[i].OnInvalidate();
        }
    }

    protected override void OnOpen()
    {
        UI.GetPanel<Panel_Resources>().SetVisible(true, false, false);
        OnInvalidate();
    }

    private void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
    }
}
