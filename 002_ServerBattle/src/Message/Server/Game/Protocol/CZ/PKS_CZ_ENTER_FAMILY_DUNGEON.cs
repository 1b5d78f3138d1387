/*
 * Single required int, DungeonId, at tag 1 as a plain varint. A 0 is still written, since the
 * field is required, and unknown fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ENTER_FAMILY_DUNGEON")]
public class PKS_CZ_ENTER_FAMILY_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        private int _DungeonId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
