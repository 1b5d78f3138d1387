// Stands for NGUI's UIGrid: lays its children out in cells of cellWidth x cellHeight, in rows
// (Horizontal) or columns (Vertical) of at most maxPerLine (0 = no limit), the first cell at the
// grid's origin and the next ones to the right and downwards; pivot moves the whole block so
// that its pivot point lies on the origin. Inactive children are left out (hideInactive).
// Reposition does it (and Start once); subclasses may order the children in Sort first.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    protected virtual void Start()
    {
        Reposition();
    }

    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }

    protected virtual void Sort(BetterList<Transform> list)
    {
    }

    public virtual void Reposition()
    {
        BetterList<Transform> list = GetChildList();
        Sort(list);
        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        List<Vector2> cells = new List<Vector2>();
        foreach (Transform t in list)
        {
            cells.Add(new Vector2(x, y));
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        // Block extent in cells along the grid's own axes (x to the right, y downwards).
        float spanX = arrangement == Arrangement.Horizontal ? maxX * cellWidth : maxY * cellWidth;
        float spanY = arrangement == Arrangement.Horizontal ? maxY * cellHeight : maxX * cellHeight;
        float fx = Mathf.Lerp(0f, spanX, po.x);
        float fy = Mathf.Lerp(-spanY, 0f, po.y);
        for (int i = 0; i < list.size; i++)
        {
            Transform t = list[i];
            Vector2 cell = cells[i];
            float cx = arrangement == Arrangement.Horizontal ? cell.x : cell.y;
            float cy = arrangement == Arrangement.Horizontal ? cell.y : cell.x;
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cx * cellWidth - fx, -cy * cellHeight - fy, z);
        }
    }
}
