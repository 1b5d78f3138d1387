/*
 * Builds a map's star-reward boxes and pray rewards in its constructor from the UnrealStarReward
 * and UnrealPrayReward tables, taking only rows whose AreaID equals the map's ID. Each table is
 * fetched once into a static field that every instance then shares. Dungeon IDs are appended later
 * through AddDungeon, while DungeonCnt, MaxStarCnt and StarCnt are left for callers to set.
 */
using System.Collections.Generic;
using DataProperty;

public class WonderLandMap
{
	public const int MaxBoxCnt = 3;
	public string Title;	//地图标题（描述界面用）
	public int DungeonCnt;		//地图中副本数量
	public int MaxStarCnt;
	public int StarCnt;		//已获取星级数量
	public string BG;	//地图图片资源编码
	private List<int> mList = new List<int>();
	public int ID;
	private static DataList mStarRewardData;
	private static DataList mPrayRewardData;
	public List<int> DungeonList
	{
		get { return mList; }
	}
	
	//当前地图的层次必要信息
	public RewardBoxInfo[] BoxInfo = new RewardBoxInfo[MaxBoxCnt];  //地图的三个宝箱信息
	public Dictionary<int, PrayReward> PrayRewardInfo = new Dictionary<int, PrayReward>();

	public WonderLandMap(int id)
	{
		if (mStarRewardData == null)
			mStarRewardData = DataListManager.inst.GetDataList("UnrealStarReward");

		ID = id;
		
		// Counts matching rows in table order; a fourth row for this area would index past
		// MaxBoxCnt and throw.
		int index = 0;

		for (int i = 0; i < mStarRewardData.Count; i++)
		{
			Data data = mStarRewardData.GetByIndex(i);
			if (data.GetInt("AreaID") == ID)
			{
				if (BoxInfo[index] == null)
					BoxInfo[index] = new RewardBoxInfo();
				
				BoxInfo[index].UnLockStarNum = data.GetInt("StarsNum");
				BoxInfo[index].AreaID = data.GetInt("AreaID");
				BoxInfo[index].Degree = data.GetInt("Degree");
				string reward = data.GetString("Reward_Preview");
				RewardBoxInfo.GetRewardList(BoxInfo[index], reward);
				index++;
			}
		}
		
		if (mPrayRewardData == null)
			mPrayRewardData = DataListManager.inst.GetDataList("UnrealPrayReward");

		for (int i = 0; i < mPrayRewardData.Count; i++)
		{
			Data data = mPrayRewardData.GetByIndex(i);
			
			if (data.GetInt("AreaID") == ID)
			{
				PrayReward reward = new PrayReward();
				reward.Degree = data.GetInt("Degree");
				reward.Multiple = data.GetInt("Multiple");
				// Each tier records the map's ID as its stage.
				reward.StageID = ID;
				List<string> rewards = new List<string>();
				string str = data.GetString("Reward");
				// Entries split on "|", and each one is parsed by PLAYER.ParseReward.
				string[] str1 = str.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string str2 in str1)
				{
					rewards.Add(str2);
				}
				
				foreach (string str3 in rewards)
				{
					PLAYER.RewardInfo info = PLAYER.ParseReward(str3);
					// One reward per type: a second entry of the same type in a row throws.
					reward.RewardList.Add(info.Type, info);
				}
				
				// Tiers are keyed by Degree, so two rows with the same Degree for this area throw.
				PrayRewardInfo.Add(reward.Degree, reward);
			}
		}
	}


	public void AddDungeon(int id)
	{
		mList.Add(id);
	}


}
