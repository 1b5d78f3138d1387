using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of buff icons under a portrait (the player's, the target's or the boss's), each showing
/// how much of its time is left.
/// </summary>
public class Widget_BuffList : MonoBehaviour
{
    private UIGrid mGrid;
    private List<ListItem_Buff> mItems = new List<ListItem_Buff>();

    void Awake()
    {
        mGrid = transform.Find("Grid").GetComponent<UIGrid>();
    }

    /// <summary>
    /// Shows the buffs of the actor (none for a null actor). For a target only the buffs still
    /// running are listed.
    /// </summary>
    public void Bind(Actor actor, bool isTarget)
    {
        foreach (ListItem_Buff item in mItems)
            DestroyImmediate(item.gameObject);
        mItems.Clear();

        if (actor != null && actor.Info != null)
        {
            int buffCnt = actor.Info.GetBuffCount();
            for (int i = 0; i < buffCnt; i++)
            {
                Buff buff = actor.Info.GetBuffByIndex(i);
                if (string.IsNullOrEmpty(buff.Info.GetString("Icon")))
                    continue;
                if (isTarget && buff.Packet.TotalActiveTime > 0f && buff.Packet.LifeTime <= 0f)
                    continue;
                ListItem_Buff item = UI.CreateListItem<ListItem_Buff>(mGrid.transform, Vector3.zero);
                item.Bind(buff);
                mItems.Add(item);
            }
        }
        mGrid.Reposition();
    }

    public void Process(float deltaTime)
    {
        foreach (ListItem_Buff item in mItems)
            item.Processs(deltaTime);
    }
}
