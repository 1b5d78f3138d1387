/*
 * Lays out a vertical column of character buttons from the server's barrack list, with a create
 * button that is shown only when no characters exist. Each open calls Invalidate, and OnInvalidate
 * destroys the old buttons, works out the start position from the panel top, restores the selected
 * UID from PLAYER or defaults to the first character, and rebuilds the list. Clicking a button
 * toggles the column and writes the chosen UID back to PLAYER.current_character_uid, which later
 * rebuilds read again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_SelectCharacter : IPanel
{
    private int m_lastSelectCharacterUID;
    private Vector2 m_startPos;
    private int m_character_count;
    private List<ListItem_CharacterSelectBtn> childItemList;

    private UISprite m_button_create;
    private UIButton m_button_create_ui;

    /// <summary>
    /// Button height and gap used for the column spacing: each row sits 127 units below the
    /// previous one.
    /// </summary>
    private float m_selectBtnSize = 124f;
    private float offset = 3f;

    public int lastSelectCharacterUID { get { return m_lastSelectCharacterUID; } }

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        m_button_create = transform.FindChild("Button_Create").GetComponent<UISprite>();
        m_button_create_ui = transform.FindChild("Button_Create").GetComponent<UIButton>();

        SetShowPosition(new Vector3(438f, -50f));
    }

    protected override void OnOpen()
    {
        Invalidate();
    }

    private void SetStartPos()
    {
        UIPanel _panel = GetUIPanel();
        _panel.clipOffset = Vector2.zero;

        m_startPos = GetTop();
        // The first button's centre sits half a button plus 10 units below the panel top; the clip
        // offset is reset first so GetTop is read from an unscrolled panel.
        m_startPos.y -= m_selectBtnSize * 0.5f + 10f;
        transform.localPosition = new Vector3(438f, -50f);
    }

    protected override void OnInvalidate()
    {
        if (childItemList != null)
        {
            for (int i = 0; i < childItemList.Count; i++)
            {
                Destroy(childItemList[i].gameObject);
            }
            childItemList.Clear();
        }
        else
        {
            childItemList = new List<ListItem_CharacterSelectBtn>();
        }

        SetStartPos();
        m_lastSelectCharacterUID = 0;

        List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> infoList = NET.BARRACK_RES.GetCharacterArray();
        m_character_count = infoList.Count;
        if (m_character_count > 0)
        {
            if (PLAYER.current_character_uid == 0)
            {
                m_lastSelectCharacterUID = infoList[0].uid;
            }
            else
            {
                m_lastSelectCharacterUID = PLAYER.current_character_uid;
            }

            // The loop runs one step past the character count so the create button gets the slot
            // after the last character. With three characters, the create button sits 3 × 127 =
            // 381 units below the start.
            for (int i = 0; i < m_character_count + 1; i++)
            {
                Vector3 position = new Vector3(m_startPos.x, m_startPos.y - (m_selectBtnSize + offset) * i, 0f);
                if (i < m_character_count)
                {
                    ListItem_CharacterSelectBtn item = UI.CreateListItem<ListItem_CharacterSelectBtn>(transform, position, OnCharacterSelectBtnClick);
                    item.OnInit(infoList[i]);
                    childItemList.Add(item);

                    if (infoList[i].uid == m_lastSelectCharacterUID)
                    {
                        item.Toggle(true);
                    }
                }
                else
                {
                    m_button_create.cachedTransform.localPosition = position;
                }
            }

            // With at least one character, the create button is positioned but hidden.
            m_button_create.gameObject.SetActive(false);
            m_button_create_ui.gameObject.SetActive(false);
            if (m_button_create_ui != null)
            {
                m_button_create.spriteName = m_button_create_ui.normalSprite;
            }
        }
        else
        {
            m_button_create.gameObject.SetActive(true);
            m_button_create_ui.gameObject.SetActive(true);
            if (m_button_create_ui != null)
            {
                // With no characters, the create button is shown at the start position with its
                // hover sprite.
                m_button_create.spriteName = m_button_create_ui.hoverSprite;
            }

            m_button_create.cachedTransform.localPosition = m_startPos;
        }
    }

    private void OnCharacterSelectBtnClick(GameObject btn)
    {
        ListItem_CharacterSelectBtn checkedObj = btn.GetComponent<ListItem_CharacterSelectBtn>();
        Boolean ok = false;
        for (int i = 0; i < m_character_count; i++)
        {
            // Every button is toggled, with only the clicked one set on. ok is true if any Toggle
            // call returns true.
            ok |= childItemList[i].Toggle(childItemList[i] == checkedObj);
        }

        if (ok)
        {
            // The UID is parsed from the clicked object's name, so the button's name must hold the
            // UID; otherwise the selection is cleared to 0.
            m_lastSelectCharacterUID = IMCUtil.ToInt(btn.name);
        }
        else
        {
            m_lastSelectCharacterUID = 0;
        }

        PLAYER.current_character_uid = m_lastSelectCharacterUID;
    }

    public void OnButton_CreateCharacter()
    {
        Singleton<GameManager>.inst.ChangeScene("CreateCharacter");
    }
}
