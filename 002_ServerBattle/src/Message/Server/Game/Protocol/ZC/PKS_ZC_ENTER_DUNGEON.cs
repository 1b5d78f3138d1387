/*
 * Carries ten required fields: Channel, DungeonId and DungeonUid, a RESULT code, a DungeonType, a
 * canQuickFinish flag, memberUid, a full PKS_ZC_CHAR_ALL_INFO in myself, reviveCount and a
 * startTime string. Two nested enums give Result and Type their named values, and both accept
 * unlisted numbers through EnumPassthru. The object is filled field by field and serialized as a
 * whole by protobuf-net; nothing here checks that the other fields agree with Result.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_DUNGEON")]
public class PKS_ZC_ENTER_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        private int _Channel;
		private int _DungeonId;
		private int _DungeonUid;
		/// <summary>
		/// Defaults: Result is SUCCESS and Type is Arena, since both enums map 0 to those members,
		/// so an unset message reads as a successful Arena entry.
		/// </summary>
		private PKS_ZC_ENTER_DUNGEON.RESULT _Result;
		private PKS_ZC_ENTER_DUNGEON.DungeonType _Type;
		private bool _canQuickFinish;
		private int _memberUid;
		/// <summary>
		/// myself starts null and is a nested message at field 8; it reads back null when field 8
		/// is absent from the wire.
		/// </summary>
		private PKS_ZC_CHAR_ALL_INFO _myself;
		private int _reviveCount;
		private string _startTime;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Channel 
		{
			get { return _Channel;}
			set { _Channel = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"DungeonUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonUid 
		{
			get { return _DungeonUid;}
			set { _DungeonUid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_DUNGEON.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_DUNGEON.DungeonType Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
			
		/// <summary>
		/// Required bool: false is written explicitly as varint 0 rather than left out.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"canQuickFinish", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool canQuickFinish 
		{
			get { return _canQuickFinish;}
			set { _canQuickFinish = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"myself", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHAR_ALL_INFO myself 
		{
			get { return _myself;}
			set { _myself = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"reviveCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int reviveCount 
		{
			get { return _reviveCount;}
			set { _reviveCount = value;}
		}
			
		/// <summary>
		/// startTime is plain text; no parsing or format rule is applied by this contract.
		/// </summary>
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"startTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string startTime 
		{
			get { return _startTime;}
			set { _startTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Values 0 to 5 are the wire numbers; reordering members is harmless, but changing a Value
		/// breaks peers that still use the old number.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"DungeonType", EnumPassthru = true)]
		public enum DungeonType
		{
			
			[ProtoBuf.ProtoEnum(Name=@"Arena", Value=0)]
			Arena = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"Runfor", Value=1)]
			Runfor = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"Dungeon", Value=2)]
			Dungeon = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"Treasure", Value=3)]
			Treasure = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"ForFun", Value=4)]
			ForFun = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"Wonderland", Value=5)]
			Wonderland = 5
			}
	
		/// <summary>
		/// Every member except SUCCESS = 0 is named FAIL_, so a test of Result != RESULT.SUCCESS
		/// catches all of them and any unknown number passed through.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_STAMINA", Value=1)]
			FAIL_NO_STAMINA = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_NUMBER", Value=2)]
			FAIL_NO_NUMBER = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_DUNGEON", Value=3)]
			FAIL_NO_DUNGEON = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_IN_TEAM", Value=4)]
			FAIL_IN_TEAM = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_TEAM", Value=5)]
			FAIL_NO_TEAM = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_TEAM_MEMBER_OFFLINE", Value=6)]
			FAIL_TEAM_MEMBER_OFFLINE = 6,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_TEAM_MEMBER_COUNT", Value=7)]
			FAIL_TEAM_MEMBER_COUNT = 7,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NOT_TEAM_CAPTAIN", Value=8)]
			FAIL_NOT_TEAM_CAPTAIN = 8,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_MEMBER_LEVEL", Value=9)]
			FAIL_MEMBER_LEVEL = 9,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NOT_SAMP_CAMP", Value=10)]
			FAIL_NOT_SAMP_CAMP = 10
			}
	
	#endregion
}
}
