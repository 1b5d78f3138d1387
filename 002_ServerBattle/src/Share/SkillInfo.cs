/*
 * Holds one skill's table data plus its cooldown and equip state. SetBasicInfo looks the id up in
 * the Skill and SkillExpand tables and copies their columns into public fields; a missing row
 * leaves its fields at defaults such as -1. Static helpers convert between basic and combo skill
 * ids, read a job's basic skill ids and map an id back to its origin skill.
 */
using System;
using System.Collections.Generic;
using DataProperty;

namespace Share
{
	public class SkillInfo
	{
		public int skillID;
		public int Slot = -1;
		public int MaxLevel = -1;
		//前一个阶段的技能的最大等级
		public int LastSkillMaxLevel = -1;
        //升级金币条件是否通过
        public bool LevelUpGoldPass = false;
        //升级等级条件是否通过
        public bool LevelUpLevelPass = false;
        //技能升级需要的材料数量是否足够，
        public bool UpgradePass = false;
        //技能等级已经是最高
        public bool LevelUpMaxPass = false;

		public List<string> NextJobList = new List<string>();
		public int Level = -1;
		public int isNeedTarget;
        public string SkillType;
        public string Start;
		public bool IsLocked = true;
		public int OpenLevel = -1;
        //解锁的等级
        public int UnLockLevel = -1;
        public string skillName;
		public string icon;
		public string AtlasName;
		public float CastRange;
		public int Pan;
        public int totalCooltime = -1;
		public int UpgradeItemID;
		public int UpgradeNeedNum;
		public bool IsUltimate = false;
		public bool IsMedicine = false;
		public int ColorLevel;
		public string Description;
		public string Note;
		public System.DateTime LastTime = DateTime.MinValue;
		private Data expand;
		private Data data;
		public Data Info { get { return data; } }
		/// <summary>
		/// On cooldown while fewer than totalCooltime + 0.03 seconds have passed since LastTime.
		/// Assigning any value, true or false, just stamps LastTime with now. LastTime starts at
		/// MinValue and totalCooltime at -1, so a fresh or tableless skill is not on cooldown.
		/// </summary>
		public bool IsOnCD { get { return ( System.DateTime.Now - LastTime ).TotalSeconds < totalCooltime + 0.03f; } set { LastTime = System.DateTime.Now; } }
		public bool IsEquipped { get { return Slot != -1; } }

		public SkillInfo( int id )
		{
			SetBasicInfo( id );
		}

		public SkillInfo( int skillid, int level, int cooltime, int slot )
		{
			Level = level;
			Slot = slot;
			SetBasicInfo( skillid );
		}

		void SetBasicInfo( int id )
		{
			// skillID is set first. Each table is bound only when its row exists, so a missing
			// row's fields keep their defaults.
			skillID = id;
			expand = DataListManager.inst.GetData( "SkillExpand", id );
			data = DataListManager.inst.GetData( "Skill", id );
			if( data != null )
				BindStats();
			if( expand != null )
				BindExpand();
		}

		/// <summary>
		/// Keeps the part before ':' in each '|'-separated entry, so A:1|B:2 yields A and B.
		/// </summary>
		List<string> GetNextJobList( string str )
		{
			List<string> list = new List<string>();
			string[] jobs = str.Split( '|' );
			foreach( string job in jobs )
			{
				string[] key = job.Split( ':' );
				list.Add( key[0] );
			}
			return list;

		}

		void BindExpand()
		{
			ColorLevel = expand.GetInt( "ColorLevel" );
			MaxLevel = expand.GetInt( "MaxLevel" );
			OpenLevel = expand.GetInt( "OpenLevel" );
            UnLockLevel = this.OpenLevel;
			UpgradeItemID = expand.GetInt( "ItemId" );
			UpgradeNeedNum = expand.GetInt( "Num" );
			LastSkillMaxLevel = expand.GetInt( "LastSkillMaxLevel" );
			// Type 1 marks ultimate and 2 medicine; any other value leaves both false.
			IsUltimate = expand.GetInt( "Type" ) == 1;
			IsMedicine = expand.GetInt( "Type" ) == 2;
			NextJobList = GetNextJobList( expand.GetString( "NextId" ) );
		}

		void BindStats()
		{
			skillName = data.GetString( "SkillName" );
			icon = data.GetString( "icon" );
			AtlasName = data.GetString( "AtlasName" );
			totalCooltime = data.GetInt( "CoolTime" );
			isNeedTarget = data.GetInt( "IsNeedTarget" );
            SkillType = data.GetString("SplashType");
            Start = data.GetString("Start");
			Description = data.GetString( "description" );
			Note = data.GetString( "Note" );
			CastRange = ( float )data.GetFloat( "CastRange" );
			Pan = data.GetInt( "Pan" );

		}

		/// <summary>
		/// A combo id keeps the shared prefix (id / 100) and puts the two last digits, in ascending
		/// order, in the tens and units. 1203 and 1201 give 12*100 + 1*10 + 3 = 1213, in either
		/// argument order.
		/// </summary>
		public static int CalComboSkillID( int firBasicID, int secBasicID )
		{
			int firSlot = firBasicID % 10;
			int secSlot = secBasicID % 10;
			int preID = firBasicID / 100;
			if( firSlot < secSlot )
				return preID * 100 + firSlot * 10 + secSlot;
			else
				return preID * 100 + secSlot * 10 + firSlot;
		}

		/// <summary>
		/// Inverse of CalComboSkillID: 1213 gives prefix 12 and digits 1 and 3, so 1201 and 1203.
		/// </summary>
		public static void GetBasicIDsFromComboSkillID( int comboID, out int firID, out int secID )
		{
			int basicID = comboID / 100;
			int firSlot = ( comboID / 10 ) % 10;
			int secSlot = comboID % 10;
			firID = basicID * 100 + firSlot;
			secID = basicID * 100 + secSlot;
		}

		public static bool IsComboSkill( int skillID )
		{
			// A combo id has a non-zero tens digit, so 1213 is a combo and 1203 is not.
			int comboKey = ( skillID % 100 ) / 10;
			if( comboKey != 0 )
				return true;
			else
				return false;
		}
		//Job skill management
		public static int[] GetBasicSkillIDsByJob( string job )
		{
			Data job_data = DataListManager.inst.GetData( "Job", job );
			// Reads UsefulSkillCnt, then the columns BasicSkill1 up to BasicSkill<count> in order.
			int num = job_data.GetInt( "UsefulSkillCnt" );
			int[] ret = new int[num];
			for( int i = 0; i < num; i++ )
			{
				ret[i] = job_data.GetInt( "BasicSkill" + ( i + 1 ).ToString() );
			}
			return ret;
		}

		public static SkillInfo GetOriginSkill( int skillID )
		{
			// Ids of 10000 or more drop their last digit to find the owning skill in PLAYER, so
			// 12035 looks up 1203. Smaller ids give null.
			if( skillID / 10000 > 0 )
			{
				int basic_skill = skillID / 10;
				return PLAYER.GetSkillInfoByID( basic_skill );
			}
			return null;
		}
	}
}
