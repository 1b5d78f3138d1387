/*
 * Describes one star-reward box: the star total that unlocks it, its status, icons, and item code
 * to count pairs.
 */
using System.Collections.Generic;

public class RewardBoxInfo
{
	public string IconLock;		//星级宝箱状态对应图标名：宝箱未开启状态显示的图标
	public string IconOpen;		// 宝箱已开启显示的图标
	public string IconUnOpen;	//宝箱可开启显示的图标
	public int UnLockStarNum;	//开启宝箱需要的总星级
	public int Degree;	//宝箱层次
	public Dictionary<int, int> Reward = new Dictionary<int, int>();		//当前宝箱的奖励物品编码与数量对应
	public int ID;	//奖励编码
	public int AreaID;	//区域ID
	public RewardBoxStatus Status;	//状态

	/// <summary>
	/// Parses entries split on "|", each split on ":", with field 0 as code and field 3 as count,
	/// so "101:a:b:5|102:a:b:2" gives {101:5, 102:2}. An entry with fewer than four fields or a
	/// repeated code throws.
	/// </summary>
	public static void GetRewardList(RewardBoxInfo info, string str)
	{
		info.Reward.Clear();
		string[] tempStr = str.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string str1 in tempStr)
		{
			string[] str2 = str1.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
			int type = ZALVEROUtil.ToInt(str2[0]);		//获取装备类型			
			int num = ZALVEROUtil.ToInt(str2[3]);   
			info.Reward.Add(type, num);
		}
	}




}
