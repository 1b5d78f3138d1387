/*
 * Lists the benefit dungeon entries. Init refreshes each entry, and closing returns the player to
 * Panel_Battle.
 */
using UnityEngine;

public class Panel_BenefitDungeon : IPanel
{
    private ListItem_BenefitDungeonEntry[] mDungeonList;
    

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_BenefitDungeon>(this);

        this.mDungeonList = transform.GetComponentsInChildren<ListItem_BenefitDungeonEntry>();

        UIEventListener.Get(transform.FindChild("Sprite_Close").gameObject).onClick += OnCloseClick;
    }



    /// <summary>
    /// Must be called after OnAwake, because mDungeonList is filled there.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < mDungeonList.Length; i++)
        {
            mDungeonList[i].OnInvalidate();
        }
    }

    private void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
        // Shows the battle panel again, so closing this panel goes back to it.
        UI.SetVisiblePanel<Panel_Battle>(true,false);
    }
}
