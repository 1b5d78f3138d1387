/*
 * Carries a required memberUid and an int result, and declares the EnterTeamBossDungeonResult enum
 * with eight members numbered 0 to 7.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_TEAM_BOSS_DUNGEON")]
public class PKS_ZC_ENTER_TEAM_BOSS_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        private int _memberUid;
		/// <summary>
		/// result is an int, not the nested enum, so it carries any number; a caller comparing it
		/// must cast, for example (int)EnterTeamBossDungeonResult.BOSS_CLOSE is 4.
		/// </summary>
		private int _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// memberUid is a 32-bit int, the same name and type as in PKS_ZC_ENTER_DUNGEON.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// SELF_LEVEL_INVALID takes the value 0, which is also the int default, so an unset result
		/// equals that code when compared as this enum.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"EnterTeamBossDungeonResult", EnumPassthru = true)]
		public enum EnterTeamBossDungeonResult
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SELF_LEVEL_INVALID", Value=0)]
			SELF_LEVEL_INVALID = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"OFFLINE", Value=1)]
			OFFLINE = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"ACTIVE_FREQ_NOT_ENOUGH", Value=2)]
			ACTIVE_FREQ_NOT_ENOUGH = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"REACH_MAX_MEMBER", Value=3)]
			REACH_MAX_MEMBER = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"BOSS_CLOSE", Value=4)]
			BOSS_CLOSE = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_HAVE_CAMP", Value=5)]
			NOT_HAVE_CAMP = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"ALREADY_HAVE_RECORDE", Value=6)]
			ALREADY_HAVE_RECORDE = 6,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_SAME_CAMP", Value=7)]
			NOT_SAME_CAMP = 7
			}
	
	#endregion
}
}
