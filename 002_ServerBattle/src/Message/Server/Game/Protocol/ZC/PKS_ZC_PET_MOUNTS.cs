/*
 * Holds a single RESULT for a pet-mount action, in which the only failure named is LEADER_ERROR.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_MOUNTS")]
public class PKS_ZC_PET_MOUNTS : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_PET_MOUNTS.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Being required and enum-typed, the value is written as a varint even for SUCCESS. A
		/// freshly built instance therefore encodes to two bytes: one tag byte and one value byte.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_MOUNTS.RESULT Result 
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
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"LEADER_ERROR", Value=1)]
			LEADER_ERROR = 1
			}
	
	#endregion
}
}
