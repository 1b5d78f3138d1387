/*
 * Carries a list of PKS_ZC_DUNGEON_REWARD entries together with a RESULT code. The list is
 * repeated field 1 and is filled in place on deserialization; Result is a required varint at field
 * 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_RAIDS")]
public class PKS_ZC_DUNGEON_RAIDS : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_DUNGEON_REWARD> _Raids = new System.Collections.Generic.List<PKS_ZC_DUNGEON_REWARD>();
		/// <summary>
		/// Defaults to 0, which is SUCCESS, so a new message reports success unless Result is set.
		/// </summary>
		private PKS_ZC_DUNGEON_RAIDS.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Raids", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DUNGEON_REWARD> Raids
		{
			get { return _Raids; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_DUNGEON_RAIDS.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets protobuf-net read a number outside these four members into RESULT
		/// as-is instead of throwing, so a receiver must handle unknown codes.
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

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_RAID_LOTTERY", Value=3)]
			FAIL_NO_RAID_LOTTERY = 3
			}
	
	#endregion
}
}
