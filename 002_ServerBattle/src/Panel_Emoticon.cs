/*
 * Lays out at most 26 entries of the "Emoticon" data table as ListItem_Emoticon icons under
 * _Group_Emoticon, seven per row, then places the panel at the bottom right.
 */
using UnityEngine;
using DataProperty;

public class Panel_Emoticon : IPanel
{
    private Transform m_group_emoticon;

    public Vector3 icon_step = new Vector3(80, 80, 0);
    public Vector3 start_offset = new Vector3(-640, 128, 0);
    private int m_horz_count = 7;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        m_group_emoticon = transform.FindChild("_Group_Emoticon");
        BindUI_Emoticon();

        SetShowPosition_BottomRight();
    }

    private void BindUI_Emoticon()
    {
        DataList emoticon_list = DataListManager.inst.GetDataList("Emoticon");
        Vector3 v = Vector3.zero;
        for (int i = 0; i < emoticon_list.Count; i++)
        {
            // Entries past the 26th are not shown.
            if (i >= 26)
                break;
            
            // Column is i mod 7 and row is i / 7; e.g. i=9 gives column 2, row 1, so x = -640+160
            // = -480 and y = 128-80 = 48.
            v.x = start_offset.x + i % m_horz_count * icon_step.x;
            v.y = start_offset.y - i / m_horz_count * icon_step.y;

            ListItem_Emoticon item = UI.CreateListItem<ListItem_Emoticon>(m_group_emoticon, v);
            if (item != null)
            {
                Data m_data = emoticon_list.GetByIndex(i);
                item.Bind(m_data);
            }
        }
    }
}
