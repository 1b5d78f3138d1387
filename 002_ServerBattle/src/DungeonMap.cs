/*
 * Groups one map's normal, elite and team dungeon IDs with the star-reward boxes for its normal
 * and elite modes. Mode 1 means normal and mode 2 elite throughout. InitBoxReward fills the box
 * arrays from StageStarReward rows whose AreaID equals Index. IsHaveEvent, GetTotalStar and
 * GetPassedStar then read those boxes, the counts and PLAYER's dungeon dictionaries. Index must be
 * set before InitBoxReward, and the boxes must be filled before IsHaveEvent reads their Status.
 */
using System.Collections.Generic;
using DataProperty;

//副本地图信息（用于普通探险和精英探险）
public class DungeonMap
{
	public static int MaxBoxCnt = 3;
	public int Index;
	public string Title;
	public string BG;
	public string EliteBG;
	private List<int> mNormalList = new List<int>();
	public List<int> NormalList
	{
		get { return mNormalList; }
	}
	private List<int> mEliteList = new List<int>();
	public List<int> EliteList
	{
		get { return mEliteList; }
	}
	private List<int> mTeamList = new List<int>();
	public List<int> TeamList
	{
		get { return mTeamList; }
	}
	public int NormalCnt;		//副本总数
	public int EliteCnt;
	public int UnlockLevel;		//开启等级需求
    /// <summary>
    /// Slots stay null until InitBoxReward fills them.
    /// </summary>
    public RewardBoxInfo[] NormalBoxInfo = new RewardBoxInfo[MaxBoxCnt];	//之后每个地图的星级宝箱数
    public RewardBoxInfo[] EliteBoxInfo = new RewardBoxInfo[MaxBoxCnt];

	public int NormalOpenedBoxCnt;	//已开启的宝箱数
	public int EliteOpenedBoxCnt;

	public void AddNormal(int id)
	{
		mNormalList.Add(id);
	}

	public void AddElite(int id)
	{
		mEliteList.Add(id);
	}

	public void AddTeam(int id)
	{
		mTeamList.Add(id);
	}

	public void InitBoxReward()
	{
		DataList list = DataListManager.inst.GetDataList("StageStarReward");
		// Normal and elite rows are counted apart: the first matching row of a type fills slot 0,
		// the next slot 1. More than MaxBoxCnt rows for one area and type would index past the
		// array and throw.
		int index1 = 0, index2 = 0;
		for (int i = 0; i < list.Count; ++i)
		{		 
			Data data = list.GetByIndex(i);
			RewardBoxInfo[] infos = null;
			int index = 0;
			if (data.GetInt("AreaID") == this.Index && data.GetInt("StageType") == 1)
			{
				infos = NormalBoxInfo;
				index1++;
				index = index1 - 1;
			}
			else if (data.GetInt("AreaID") == this.Index && data.GetInt("StageType") == 2)
			{
				infos = EliteBoxInfo;
				index2++;
				index = index2 - 1;
			}
				
			// Rows of other areas or stage types leave infos null and are skipped.
			if (infos != null)
			{
				infos[index] = new RewardBoxInfo();
				infos[index].UnLockStarNum = data.GetInt("StarsNum");
				infos[index].AreaID = data.GetInt("AreaID");
				string reward = data.GetString("Reward_Preview");
				RewardBoxInfo.GetRewardList(infos[index], reward);
			}
		}
	}

	public bool IsHaveEvent(int mode)
	{
		bool have = false;
		RewardBoxInfo[] boxInfo = null;
		// Only modes 1 and 2 pick an array; any other mode leaves boxInfo null, and the loop below
		// then throws, as it does on an unfilled slot.
		if (mode == 1)
			boxInfo = NormalBoxInfo;
		else if (mode == 2)
			boxInfo = EliteBoxInfo;

		for (int i = 0; i < MaxBoxCnt; i++)
		{
			// Stops at the first box whose status is UNOPEN.
			if (boxInfo[i].Status == RewardBoxStatus.UNOPEN)
			{
				have = true;
				break;
			}
		}

		return have;
	}

	/// <summary>
	/// Returns the stars that the mode's stages can win, three a stage; other modes give 0.
	/// </summary>
	public int GetTotalStar(int mode)
	{
		int star = 0;
		if (mode == 1)
			star = NormalCnt * DEF_DUNGEON.StarNum;
		else if (mode == 2)
			star = EliteCnt * DEF_DUNGEON.StarNum;
		return star;
	}

	public int GetPassedStar(int mode)
	{
		int star = 0;
		List<int> list = null;
		Dictionary<int, DungeonInfo> infos = null;
		// As in IsHaveEvent, only modes 1 and 2 set list and infos.
		if (mode == 1)
		{
			list = mNormalList;
			infos = PLAYER.TotalNormalDungeonInfo;
		}
		else if (mode == 2)
		{
			list = mEliteList;
			infos = PLAYER.TotalEliteDungeonInfo;
		}

		for (int i = 0; i < list.Count; i++)
		{
			// The dictionary indexer needs every listed ID as a key; the null check only skips
			// keys stored with a null value.
			DungeonInfo info = infos[list[i]];
			if (info != null)
				star += info.StarNum;
		}
		return star;
	}
}
