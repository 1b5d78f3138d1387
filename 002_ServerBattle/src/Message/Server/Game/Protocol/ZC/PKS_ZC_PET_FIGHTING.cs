/*
 * Protobuf-net message whose single required field, Result, is the nested RESULT enum, sent as
 * field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_FIGHTING")]
public class PKS_ZC_PET_FIGHTING : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Defaults to SUCCEEDED, the enum's 0 value, until set. Because the field is required, it
        /// is written even then.
        /// </summary>
        private PKS_ZC_PET_FIGHTING.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_FIGHTING.RESULT Result 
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
		/// EnumPassthru lets a decoded number other than 0 reach Result instead of raising an
		/// error.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCEEDED", Value=0)]
			SUCCEEDED = 0
			}
	
	#endregion
}
}
