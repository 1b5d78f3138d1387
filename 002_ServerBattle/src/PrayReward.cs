/*
 * Holds one pray reward tier: its Degree, owning stage, multiplier and rewards keyed by reward
 * type.
 */
using System.Collections.Generic;
using DataProperty;

public class PrayReward
{
	//----编码-------
	public int Degree = -1;
	public int StageID = -1;
	public int Multiple = 1;
	public Dictionary<PLAYER.RewardInfo.RewardType, PLAYER.RewardInfo> RewardList = new Dictionary<PLAYER.RewardInfo.RewardType, PLAYER.RewardInfo>();
}
