/*
 * Declares no payload; protobuf-net writes an empty body, plus any unknown fields kept in
 * extensionObject from an earlier read.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTER_REMOVE_BROADCAST")]
public class PKS_ZC_MONSTER_REMOVE_BROADCAST : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
