/*
 * Declares a fieldless protobuf-net contract. An instance writes nothing unless the extension
 * store has been filled from a previous read.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_DUNGEONSTATE")]
public class PKS_CZ_GET_DUNGEONSTATE : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
