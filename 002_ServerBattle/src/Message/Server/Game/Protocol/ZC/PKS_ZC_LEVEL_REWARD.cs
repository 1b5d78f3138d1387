/*
 * Carries one required int, ReceiveLevel, in field 1 as a plain varint. For example, ReceiveLevel
 * 10 encodes as 0x08 0x0A, and 0 is still written because of IsRequired.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LEVEL_REWARD")]
public class PKS_ZC_LEVEL_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _ReceiveLevel;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ReceiveLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ReceiveLevel 
		{
			get { return _ReceiveLevel;}
			set { _ReceiveLevel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
