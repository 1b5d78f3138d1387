/*
 * Serves as a protobuf-net message without declared fields. Its only state is the lazily created
 * extension store, which preserves any unrecognised incoming fields across round trips.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"MSG_ZR_RUNFOR_CHALLENGE")]
public class MSG_ZR_RUNFOR_CHALLENGE : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
