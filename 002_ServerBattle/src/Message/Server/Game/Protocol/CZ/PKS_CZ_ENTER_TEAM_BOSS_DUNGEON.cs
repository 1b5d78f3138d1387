/*
 * Single required int, dungeonId, at tag 1, written as a varint. For example 101 serializes as 08
 * 65. Unknown fields from the wire are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ENTER_TEAM_BOSS_DUNGEON")]
public class PKS_CZ_ENTER_TEAM_BOSS_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        private int _dungeonId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dungeonId 
		{
			get { return _dungeonId;}
			set { _dungeonId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
