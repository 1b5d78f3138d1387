/*
 * Finds the child sprite Sprite_ep in Awake, and Bind sets it to btn_sort_bg.
 */
using UnityEngine;

public class ListItem_EnergyPoint : MonoBehaviour
{
	UISprite m_sprite_icon = null;

	void Awake()
	{
		m_sprite_icon = transform.FindChild("Sprite_ep").GetComponent<UISprite>();
	}
	
	public void Bind()
	{
		m_sprite_icon.spriteName = "btn_sort_bg";
	}
}
