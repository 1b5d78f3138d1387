/*
 * Refreshes every team dungeon entry found among its children when Init is called. Closing it
 * hides this panel and shows Panel_Battle again.
 */
using UnityEngine;

public class Panel_TeamDungeon : IPanel
{
    ListItem_TeamDungeonEntry[] mDungeonList;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TeamDungeon>(this);
        mDungeonList = transform.GetComponentsInChildren<ListItem_TeamDungeonEntry>();
        UIEventListener.Get(transform.FindChild("Sprite_Close").gameObject).onClick += OnCloseClick;
    }

    public void Init()
    {
        for(int i=0;i<mDungeonList.Length;i++)
            mDungeonList[i].OnInvalidate();
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
        UI.SetVisiblePanel<Panel_Battle>(true);
    }
}
