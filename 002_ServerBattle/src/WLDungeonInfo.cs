/*
 * Holds one dungeon's configuration and the player's progress in a mode placed by stage rather
 * than by map. StageID and IndexInStage place it within a stage. LockStatus and StarNum carry
 * progress, and four icons and two backgrounds cover its lock states. Reset clears only the
 * progress, leaving every configured field as it was.
 */
using System.Collections.Generic;
using DataProperty;

public class WLDungeonInfo
{
	public enum Status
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

	public Data WLDungeonData;
	public int ID; //副本ID
	public Status LockStatus; //参考DungeonInfo
	public int NameID;
	public string Name; //副本名字
	public int InstructionID;
	public string Instruction; //副本描述

	public string IconLock;
	public string IconCur;
	public string IconUnLock;
	public string IconPre;

	public int SceneID; //场景名字
	public List<MonsterInfo> MonsterList = new List<MonsterInfo>();
	public bool IsFirReward = true;
	public List<string> FirReward = new List<string>();
	public List<string> NormalReward = new List<string>();
	public List<int> Role = new List<int>();
	public List<PLAYER.VictoryCondition> VictoryCondition = new List<PLAYER.VictoryCondition>();
	public List<PLAYER.StarCondition> StarCondition = new List<PLAYER.StarCondition>();
	public int LevelReq; //等级限制
	public int DegreeLvReq; //层次限制
	public int PreMissionID;  //一个任务前置限制
	public int PreDungeonID; //前置副本（用于判断是否开启）
	public int NextDungeonID; //后续副本（用于判断一个副本是否通关）
	public int PowerCost;
	public string BGLock;
	public string BGUnLock;
	public string RoleDescription;
	//================副本向地图，种类区分信息======
	public int StageID;		//虚无之境藏宝图编码
	public int IndexInStage;	 //副本序号（若按地图位置排序，这时一个副本的序号）
	
	public int StarNum;		//副本星级
	public int storeGroup;
	//===================副本向地图，种类区分信息=======
    //======地图================
	
	
	public void Reset()
	{
		// Back to locked with no stars earned; rewards, requirements and names stay untouched.
		LockStatus = Status.Lock;
		StarNum = 0;
	}
}
