/*
 * Protobuf-net reply with a required int CampId at tag 1 and a required Result at tag 2. Result is
 * typed by a nested enum of four codes, numbered 0 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REPLACE_CAMP")]
public class PKS_ZC_REPLACE_CAMP : ProtoBuf.IExtensible
{
	#region Define
        private int _CampId;
		private PKS_ZC_REPLACE_CAMP.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CampId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CampId 
		{
			get { return _CampId;}
			set { _CampId = value;}
		}
			
		/// <summary>
		/// Result is encoded as its underlying int; for example, NO_DIAMOND travels as the varint
		/// 2, and passthru keeps numbers beyond 3 intact.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_REPLACE_CAMP.RESULT Result 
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
		/// SUCCESS is 0, so a newly constructed message reports success until Result is set.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"IS_LEADER", Value=1)]
			IS_LEADER = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NO_DIAMOND", Value=2)]
			NO_DIAMOND = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"IN_FAMILY", Value=3)]
			IN_FAMILY = 3
			}
	
	#endregion
}
}
