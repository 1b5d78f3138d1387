/*
 * A protobuf-net message with no fields: an instance encodes to no bytes of its own, so its type
 * alone carries meaning; unknown fields go to extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_LAST_MAIN_IDS")]
public class PKS_CB_LAST_MAIN_IDS : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
