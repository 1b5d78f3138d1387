/*
 * Protobuf-net message whose single required field, Result, is the nested RESULT enum with FAIL =
 * 0 and OK = 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_GAIN_EXP")]
public class PKS_ZC_PET_GAIN_EXP : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Starts as FAIL because that is the enum's 0 value, so a message sent without setting
        /// Result reports FAIL.
        /// </summary>
        private PKS_ZC_PET_GAIN_EXP.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_GAIN_EXP.RESULT Result 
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
		/// EnumPassthru passes through decoded numbers other than 0 and 1 rather than rejecting
		/// them.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=0)]
			FAIL = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"OK", Value=1)]
			OK = 1
			}
	
	#endregion
}
}
