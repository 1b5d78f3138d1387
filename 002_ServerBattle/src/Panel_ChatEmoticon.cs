/*
 * Lays out one emoticon button for each row of the "ChatEmoticon" table in a fixed-width grid.
 * Each button is pointed at either the channel chat input or the person chat input. SetShowMode
 * moves the panel to the matching anchor and points every button at the matching text input.
 */
using UnityEngine;
using DataProperty;

public class Panel_ChatEmoticon : IPanel
{
    Transform m_group_emoticon;

    /// <summary>
    /// Grid spacing and the top-left origin. Rows grow downward because y is subtracted.
    /// </summary>
    public Vector3 icon_step    = new Vector3(80.0f, 80.0f, 0.0f);
    public Vector3 start_offset = new Vector3(-640.0f, 128.0f, 0.0f);

    /// <summary>
    /// Columns per row. A row wraps after this many icons.
    /// </summary>
    int m_horz_count = 9;

    bool mIsChannelMode = true;

    public Vector2 ChannelCenter = new Vector2(-330f, -152f);

    public Vector2 PersonCenter = new Vector2(-310f, -133f);

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChatEmoticon>(this);

        m_group_emoticon = transform.FindChild("_Group_Emoticon");

        BindUI_Emoticon();

    }

    public void SetShowMode(bool channelMode)
    {
        mIsChannelMode = channelMode;

        if (channelMode)
        {
            SetShowPosition(ChannelCenter);
        }
        else
        {
            SetShowPosition(PersonCenter);
        }

        UpdateInput(channelMode);
    }

    void UpdateInput(bool channelMode)
    {
        // Children without a FaceItem are skipped.
        for (int i = 0; i < m_group_emoticon.childCount; i++)
        {
            var face = m_group_emoticon.GetChild(i).GetComponent<FaceItem>();

            if (face == null)
            {
                continue;
            }

            if(channelMode)
            {
                face.input = ChatManager.Inst.Input.TextInput;
            }
            else
            {
                face.input = ChatManager.Inst.PersonInput.TextInput;
            }
        }
    }

    void BindUI_Emoticon()
    {
        DataProperty.DataList data_list = DataProperty.DataListManager.inst.GetDataList("ChatEmoticon");

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < data_list.Count; ++i)
        {
            // Example: i = 10 with 9 columns gives column 1 and row 1, so x = -640 + 80 = -560 and
            // y = 128 - 80 = 48.
            pos.x = start_offset.x + (i % m_horz_count) * icon_step.x;
            pos.y = start_offset.y - (i / m_horz_count) * icon_step.y;

            ListItem_ChatEmoticon listItem = UI.CreateListItem<ListItem_ChatEmoticon>(m_group_emoticon, pos, null, "UI/ListItem/Chat/");

            if (listItem != null)
            {
                Data data = data_list.GetByIndex(i);

                listItem.Bind(data);

                // This assumes child i of the group is the item just created. Its symbol comes
                // from index i of the channel input's list, or of the person input's list when
                // there is no channel input. When neither input exists, no symbol is set.
                FaceItem facebutton = m_group_emoticon.GetChild(i).GetComponent<FaceItem>();
                if (ChatManager.Inst.Input != null)
                {
                    facebutton.symbol = ChatManager.Inst.Input.symbolList[i];
                }
                else if (ChatManager.Inst.PersonInput != null)
                {
                    facebutton.symbol = ChatManager.Inst.PersonInput.symbolList[i];
                }
                facebutton.isDelButton = false;
            }
        }
    }
}
