/*
 * Carries two required enums, ErrorCode in field 1 and Result in field 2. Each enum has its own
 * zero value, NOT_BEST_PARTNER and SUCCESS, so a new instance holds both until they are set.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_GET_ENGAGEMENT")]
public class PKS_ZC_LOVER_GET_ENGAGEMENT : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// ErrorCode is written on every message, including a successful one, because IsRequired
        /// emits its default 0.
        /// </summary>
        private PKS_ZC_LOVER_GET_ENGAGEMENT.Error_INFO _ErrorCode;
		private PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ErrorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_LOVER_GET_ENGAGEMENT.Error_INFO ErrorCode 
		{
			get { return _ErrorCode;}
			set { _ErrorCode = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT Result 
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
		/// Error_INFO defines only 0; EnumPassthru keeps any other number received as a raw value.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Error_INFO", EnumPassthru = true)]
		public enum Error_INFO
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NOT_BEST_PARTNER", Value=0)]
			NOT_BEST_PARTNER = 0
			}
	
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1
			}
	
	#endregion
}
}
