/*
 * Pairs a PetUid with a Result code. Both are required fields and are written on every send.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_REVIVE")]
public class PKS_ZC_PET_REVIVE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _PetUid;
		private PKS_ZC_PET_REVIVE.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The ulong travels as an unsigned varint, so values of 2^63 and above take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PetUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong PetUid 
		{
			get { return _PetUid;}
			set { _PetUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_REVIVE.RESULT Result 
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
		/// Only OK = 0 is defined. EnumPassthru lets any other wire number through unchanged, so a
		/// reader that sees 2 gets (RESULT)2 instead of an error, and code branching on RESULT has
		/// to expect values that have no name.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0
			}
	
	#endregion
}
}
