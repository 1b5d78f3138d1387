/*
 * Serves as a field-less protobuf-net message whose whole content on the wire is whatever unknown
 * fields the extension store kept from an earlier decode.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"MSG_RZ_ROBOT_TEAM_DUNGEON")]
public class MSG_RZ_ROBOT_TEAM_DUNGEON : ProtoBuf.IExtensible
{
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
