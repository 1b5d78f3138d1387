/*
 * Defines an empty protobuf-net contract: decoding stores any incoming fields in the extension
 * store, and encoding writes back only those preserved fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"MSG_RZ_CHAR_FAMILY_INFO")]
public class MSG_RZ_CHAR_FAMILY_INFO : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
