/*
 * Holds the inspector-assigned labels for one NPC quest row: its name, times and rewards.
 */
using UnityEngine;

public class ListItem_NPCQuest : MonoBehaviour 
{
	public UILabel questName;
	public UILabel startTime;
	public UILabel endTime;
	public UILabel questItem;
	public UILabel rewardGold;
	public UILabel rewardEXP;
	public UILabel rewardCard;

}
