/*
 * Carries a single required outcome code at tag 1, typed as the nested RESULT enum and serialized
 * by protobuf-net as its underlying int. Unknown fields survive in the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACTIVATION_CODE")]
public class PKS_ZC_ACTIVATION_CODE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ACTIVATION_CODE.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ACTIVATION_CODE.RESULT Result 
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
		/// Values run from 0 to 8, with SUCCESS at 0. Since 0 is also the default of an unset
		/// Result, a newly constructed message reads as SUCCESS until Result is assigned.
		/// EnumPassthru keeps out-of-range numbers instead of rejecting them.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"CHANEL_ERROR", Value=1)]
			CHANEL_ERROR = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"CHECKING", Value=2)]
			CHECKING = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"ERROR", Value=3)]
			ERROR = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"HAS_BEEN_USED", Value=4)]
			HAS_BEEN_USED = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_FIND", Value=5)]
			NOT_FIND = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_START", Value=6)]
			NOT_START = 6,

			
			[ProtoBuf.ProtoEnum(Name=@"SAME_TYPE", Value=7)]
			SAME_TYPE = 7,

			
			[ProtoBuf.ProtoEnum(Name=@"TIME_OUT", Value=8)]
			TIME_OUT = 8
			}
	
	#endregion
}
}
