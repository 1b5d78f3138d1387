/*
 * Binds an emoticon data row to the child sprite. Clicking sends its ID to the server and resets
 * the player-info panel's limit timer, but only when a current actor exists.
 */
using UnityEngine;
using DataProperty;

public class ListItem_Emoticon : MonoBehaviour
{
	UISprite m_sprite_icon = null;

	Data m_emoticon_info = null;

	void Awake()
	{
		m_sprite_icon = transform.GetComponentInChildren<UISprite>();
	}

	public void Bind(Data emoticon_info)
	{
		m_emoticon_info = emoticon_info;

		if(emoticon_info != null)
		{
			m_sprite_icon.spriteName = emoticon_info.GetString("SpriteName");
		}
	}

	void OnClick()
	{
		if(PLAYER.CurrentActor != null)
		{
			int info_ID = m_emoticon_info.ID;

			NET.GAME_REQ.Emoticon(info_ID);

			UI.GetPanel<Panel_PlayerInfoSimple>().action.ResetPanelLimitTime();
		}
	}
}
