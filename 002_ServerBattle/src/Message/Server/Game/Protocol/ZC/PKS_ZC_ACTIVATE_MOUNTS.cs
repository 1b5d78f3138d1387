/*
 * Carries only an outcome code for a mount activation, as one protobuf-net message whose single
 * field is the nested RESULT enum. Zero means SUCCESS, and each nonzero value names a distinct
 * failure reason.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACTIVATE_MOUNTS")]
public class PKS_ZC_ACTIVATE_MOUNTS : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ACTIVATE_MOUNTS.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The enum goes out as its integer value in a varint, so RESULT.GOLD_ERROR is written as
		/// 4. Because the member is required, SUCCESS (0) is still emitted.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ACTIVATE_MOUNTS.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Keeps wire fields whose numbers this class does not declare, so they survive a read and
		/// a re-write. The helper allocates it lazily, only when createIfMissing is true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1,
			
			[ProtoBuf.ProtoEnum(Name=@"LEVEL_ERROR", Value=2)]
			LEVEL_ERROR = 2,
			
			[ProtoBuf.ProtoEnum(Name=@"VIP_LEVEL_ERROR", Value=3)]
			VIP_LEVEL_ERROR = 3,
			
			[ProtoBuf.ProtoEnum(Name=@"GOLD_ERROR", Value=4)]
			GOLD_ERROR = 4,
			
			[ProtoBuf.ProtoEnum(Name=@"DIAMOND_ERROR", Value=5)]
			DIAMOND_ERROR = 5,
			
			[ProtoBuf.ProtoEnum(Name=@"LEADER_ERROR", Value=6)]
			LEADER_ERROR = 6,
			
			[ProtoBuf.ProtoEnum(Name=@"CAMP_COIN_ERROR", Value=7)]
			CAMP_COIN_ERROR = 7,
			
			[ProtoBuf.ProtoEnum(Name=@"WONLDERLAND_ERROR", Value=8)]
			WONLDERLAND_ERROR = 8
			}
	
	#endregion
}
}
