/*
 * Declares a protobuf-net message with no fields of its own, so it encodes to zero bytes unless
 * unknown fields were captured in its lazily created extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"MSG_RECHARGE_CURRENCIES")]
public class MSG_RECHARGE_CURRENCIES : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
