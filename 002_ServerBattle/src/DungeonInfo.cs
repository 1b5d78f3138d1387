using System.Collections.Generic;
using DataProperty;

/// <summary>
/// One stage's table data plus the player's progress on it; exposed through IAccess by ID, name,
/// icon and atlas.
/// </summary>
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
			Data LimitData;
			// Each type reads the same Limit row that CanEnter checks; other types read row 6.
			int limitRow = 6;
			switch(DungeonType)
			{
				case 1: limitRow = 59; break;
				case 6: limitRow = 69; break;
				case 7: limitRow = 70; break;
				case 8: limitRow = 71; break;
				case 9: limitRow = 92; break;
				case 10: limitRow = 93; break;
				case 11: limitRow = 94; break;
				case 23: limitRow = 130; break;
				case 14: limitRow = 95; break;
				case 15: limitRow = 96; break;
			}
			LimitData = DataListManager.inst.GetData("Limit", limitRow);

			int level = LimitData.GetInt("level");
			// While the actor is below the table's level, that level is shown instead of LevelReq.
			if (level > PLAYER.CurrentActorInfo.level)
				return level;

			return LevelReq;
		}
	}
	
	public bool CanEnter
	{
		get
        {
			bool verifyActor = false;

			// Types without a case leave verifyActor false, so CanEnter is always false for them.
			switch(DungeonType)
            {
				case 1:
					verifyActor = Util.Verification.Verify(59, PLAYER.CurrentActor);
					break;
				case 2:
					verifyActor = Util.Verification.Verify(6, PLAYER.CurrentActor);
					break;
				case 6:
					verifyActor = Util.Verification.Verify(69, PLAYER.CurrentActor);
					break;
				case 7:
					verifyActor = Util.Verification.Verify(70, PLAYER.CurrentActor);
					break;
				case 8:
					verifyActor = Util.Verification.Verify(71, PLAYER.CurrentActor);
					break;
				case 9:
					verifyActor = Util.Verification.Verify(92, PLAYER.CurrentActor);
					break;
				case 10:
					verifyActor = Util.Verification.Verify(93, PLAYER.CurrentActor);
					break;
				case 11:
					verifyActor = Util.Verification.Verify(94, PLAYER.CurrentActor);
					break;
				case 23:
					verifyActor = Util.Verification.Verify(130, PLAYER.CurrentActor);
					break;
				case 14:
					verifyActor = Util.Verification.Verify(95, PLAYER.CurrentActor);
					break;
				case 15:
					verifyActor = Util.Verification.Verify(96, PLAYER.CurrentActor);
					break;
            }
			
			// Despite the name, this compares LevelReq with the actor level; LeastPCCnt is not
			// read here.
			bool leastPcCnt = LevelReq <= PLAYER.CurrentActorInfo.level;
			// Strict: the current main quest ID must be greater than TaskReq, so equal IDs do not
			// pass.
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
		// ID must be set before Invalidate so the panel redraws for this stage.
		Panel_DungeonEntry p = UI.GetPanel<Panel_DungeonEntry>();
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
			// Reads DungeonText on every access; nothing is cached.
			Data DungeonTextData = DataListManager.inst.GetData("DungeonText", ID);
	  		return DungeonTextData.GetString("DescriptionCHS");
		}
	}

	public string Altas
	{
		get { return AtlasName; }
	}
}
