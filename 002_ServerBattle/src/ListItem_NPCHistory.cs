/*
 * Holds the inspector-assigned name label and sprites for one NPC history row.
 */
using UnityEngine;

public class ListItem_NPCHistory : MonoBehaviour
{
    public UILabel npcName;
    public UISprite npcIcon;
	public UISprite icon;
	public UISprite spriteBG;
}
