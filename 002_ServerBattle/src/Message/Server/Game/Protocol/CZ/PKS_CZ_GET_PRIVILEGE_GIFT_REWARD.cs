/*
 * Protobuf-net contract whose only payload is a signed 32-bit VipLevel at field 1, with unknown
 * fields preserved through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_PRIVILEGE_GIFT_REWARD")]
public class PKS_CZ_GET_PRIVILEGE_GIFT_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _VipLevel;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement means a plain varint: 5 takes one byte, but any negative value takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"VipLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int VipLevel 
		{
			get { return _VipLevel;}
			set { _VipLevel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
