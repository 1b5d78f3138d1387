/*
 * A protobuf-net contract with no fields, unlike PKS_CZ_ADD_WONDERLAND_C_NUMBER, which carries a
 * Number. An instance encodes to no bytes, and unknown fields go to extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ADD_WONDERLAND_R_NUMBER")]
public class PKS_CZ_ADD_WONDERLAND_R_NUMBER : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
