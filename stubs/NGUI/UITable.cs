// Stands for NGUI's UITable: lays its children out by their own widget sizes, in rows of
// "columns" children (0 = one row), each child's box starting right of the one before and rows
// going downwards, with padding around each. Inactive children are left out (hideInactive).
// Reposition does it (and Start once); subclasses may order the children in Sort first;
// onReposition is called after.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public int columns = 1;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public OnReposition onReposition;

    protected virtual void Start()
    {
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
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

    protected virtual void Sort(List<Transform> list)
    {
    }

    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        Sort(list);
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i]);
            Vector3 size = Vector3.Scale(bounds[i].size, list[i].localScale);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], size.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; c++)
            {
                int i = r * cols + c;
                Transform t = list[i];
                Vector3 scale = t.localScale;
                Vector3 min = Vector3.Scale(bounds[i].min, scale);
                Vector3 max = Vector3.Scale(bounds[i].max, scale);
                t.localPosition = new Vector3(x + padding.x - min.x, y - padding.y - max.y, t.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
