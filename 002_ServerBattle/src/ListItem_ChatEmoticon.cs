using DataProperty;
using UnityEngine;

/// <summary>
/// One emoticon of the chat emoticon picker: shows its icon; its FaceItem types it into the input.
/// </summary>
public class ListItem_ChatEmoticon : MonoBehaviour
{
    private UISprite m_sprite_icon;

    void Awake()
    {
        m_sprite_icon = transform.GetComponentInChildren<UISprite>();
    }

    public void Bind(Data emoticon_info)
    {
        if (emoticon_info != null)
            m_sprite_icon.spriteName = emoticon_info.GetString("Icon");
    }
}
