/*
 * Holds one dungeon's configuration and the player's progress in it, and implements IAccess,
 * mapping its ID explicitly. Entry rules hang on DungeonType: LimitRow turns the type into a row
 * of the Limit table, which OpenLevel reads for a level and CanEnter hands to
 * Util.Verification.Verify along with the level and main-quest checks. Go opens the entry panel on
 * this dungeon, and Description reads the DungeonText table by ID instead of using Instruction.
 */
using System.Collections.Generic;
using DataProperty;

public partial class DungeonInfo : IAccess
{
	public enum Stat
	{
		Lock = 0,
		UnLock,
		Processing
	}

	public struct MonsterInfo
	{
		public bool IsBoss;
		public int ID;
	}

	public Data DungeonData;
	public int ID; //副本ID
	/// <summary>
	/// Defaults to type 1, which LimitRow maps to Limit row 59.
	/// </summary>
	public int DungeonType = 1;
	public Stat DungeonStat;
	public int NameID;
	public string Name; //副本名字
	public int InstructionID;
	public string Instruction; //副本描述
	public string IconName; //小图标
	public string AtlasName;
	public int SceneID; //场景名字
	public List<MonsterInfo> MonsterList = new List<MonsterInfo>();
	public List<string> Reward = new List<string>();
	public bool IsFirReward = true;
	public List<string> FirReward = new List<string>();
	public List<int> Role = new List<int>();
	public List<PLAYER.VictoryCondition> VictoryCondition = new List<PLAYER.VictoryCondition>();
	public List<PLAYER.StarCondition> StarCondition = new List<PLAYER.StarCondition>();
	public int LevelReq; //等级限制
	public int LeastPCCnt; //最小PC数
	public int TaskReq;  //任务限制
	public int PreMissionID;  //一个任务前置限制
	public int PreDungeonID; //前置副本（用于判断是否开启）
	public int NextDungeonID; //后续副本（用于判断一个副本是否通关）
	public int MaxEnterCnt;
	public int RestEnterCnt;
	public int BuyRestTime;
	public int PowerCost;
	public int MaxJoinNum;
	public string RoleDescription;

    public int MapID;
	public int IndexInMap;	 //副本序号（若按地图位置排序，这时一个副本的序号）
	public int StarNum;		//副本星级
	public int storeGroup;
    //======地图================
    public int OpenLevel
	{
		get
		{
			// Each type reads the Limit row that CanEnter checks; types without one read row 6.
			Data LimitData = DataListManager.inst.GetData("Limit", LimitRow != 0 ? LimitRow : 6);

			int level = LimitData.GetInt("level");
			// Returns the larger gate first: with a Limit level of 20, a player at level 15 sees
			// 20, while a player at 25 sees LevelReq, even if LevelReq is lower.
			if (level > PLAYER.CurrentActorInfo.level)
				return level;

			return LevelReq;
		}
	}
	
	// The Limit row that gates entry to this dungeon's type; 0 for a type with none.
	int LimitRow
	{
		get
		{
			// Case order has no effect; type 23 sitting before 14 changes nothing.
			switch(DungeonType)
			{
				case 1: return 59;
				case 2: return 6;
				case 6: return 69;
				case 7: return 70;
				case 8: return 71;
				case 9: return 92;
				case 10: return 93;
				case 11: return 94;
				case 23: return 130;
				case 14: return 95;
				case 15: return 96;
				default: return 0;
			}
		}
	}

	public bool CanEnter
	{
		get
        {
			// Types without a Limit row leave verifyActor false, so CanEnter is always false for them.
			bool verifyActor = LimitRow != 0 && Util.Verification.Verify(LimitRow, PLAYER.CurrentActor);
			
			// Equal levels pass: LevelReq 10 admits a player at level 10.
			bool leastPcCnt = LevelReq <= PLAYER.CurrentActorInfo.level;
			// Strictly less: with TaskReq equal to the current main quest ID the dungeon stays
			// closed until a later quest is current.
			bool task = TaskReq < QuestManager.curMainQuest.ID;
			
			return verifyActor && leastPcCnt && task;
		}
	}

	//===================================


	int IAccess.ID
	{
		get	{ return ID; }
	}
	public string CNName
	{
		get { return Name; }
	}
	
	public bool IsOpen
	{
		// Both UnLock and Processing count as open.
		get { return DungeonStat != Stat.Lock; }
	}

	public void Go(System.EventHandler handler = null)
	{
		Panel_DungeonEntry p = UI.GetPanel<Panel_DungeonEntry>();
		// The ID must be set before Invalidate so the panel rebuilds from this dungeon before it
		// is shown.
		p.ID = ID;
		p.Invalidate();
		p.SetVisible(true);
		p.OpenForPet();
	}

	public string Icon
	{
		get { return IconName; }
	}

	public string Description //为局内描述需求
	{
		get
		{
			Data DungeonTextData = DataListManager.inst.GetData("DungeonText", ID);
	  		return DungeonTextData.GetString("DescriptionCHS");
		}
	}

	public string Altas
	{
		get { return AtlasName; }
	}
}
