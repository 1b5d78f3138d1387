/*
 * Describes a reward message: a RESULT code, a repeated list of reward items, a star count and
 * star state string, and two nested sub-messages. TeamBossRewardInfo is declared inside this type
 * and carries its own rewards, a hero name, a rank and a list of PKS_ZC_DAMAGE_RANK entries;
 * TEAM_DEFEND_EXT_REWARD is a separate type referenced by field 6. Each level keeps its own
 * extension store, so unknown fields round-trip at the level where they were read.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_REWARD")]
public class PKS_ZC_DUNGEON_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_DUNGEON_REWARD.RESULT _Result;
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Rewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private int _StarCount;
		private string _StarState;
		/// <summary>
		/// Both sub-message fields start as null because nothing in this type constructs them;
		/// reading teamBossReward or teamDefendReward after a deserialization that lacked the field
		/// gives null.
		/// </summary>
		private TeamBossRewardInfo _teamBossReward;
		private TEAM_DEFEND_EXT_REWARD _teamDefendReward;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_DUNGEON_REWARD.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Rewards
		{
			get { return _Rewards; }
		}
			
		/// <summary>
		/// StarCount and StarState are both required; StarState is a free string and no format is
		/// parsed or checked here.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StarCount 
		{
			get { return _StarCount;}
			set { _StarCount = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StarState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string StarState 
		{
			get { return _StarState;}
			set { _StarState = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"teamBossReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public TeamBossRewardInfo teamBossReward 
		{
			get { return _teamBossReward;}
			set { _teamBossReward = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"teamDefendReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public TEAM_DEFEND_EXT_REWARD teamDefendReward 
		{
			get { return _teamDefendReward;}
			set { _teamDefendReward = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Nested contract for field 5; its Rewards list is field 1 inside this sub-message and is
		/// separate from the outer Rewards list at field 2.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"TeamBossRewardInfo")]
		public class TeamBossRewardInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Rewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
				private string _heroName;
				private int _rank;
				/// <summary>
				/// rankList is repeated field 4 of the sub-message and, like Rewards, is a
				/// getter-only list that protobuf-net appends to on read.
				/// </summary>
				private readonly System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK> _rankList = new System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK>();
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
				public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Rewards
				{
					get { return _Rewards; }
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"heroName", DataFormat = ProtoBuf.DataFormat.Default)]
				public string heroName 
				{
					get { return _heroName;}
					set { _heroName = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rank 
				{
					get { return _rank;}
					set { _rank = value;}
				}
					
				[ProtoBuf.ProtoMember(4, Name=@"rankList", DataFormat = ProtoBuf.DataFormat.Default)]
				public System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK> rankList
				{
					get { return _rankList; }
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
		/// <summary>
		/// This RESULT declares only SUCCESS = 0; with EnumPassthru any other number received is
		/// kept as an undeclared RESULT value.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
