/*
 * Pairs a monsterTypeId with a list of PKS_ZC_REWARD_ITEM entries, serialized by protobuf-net as
 * repeated field 1 and required int field 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_MONSTER_REWARD")]
public class PKS_ZC_DUNGEON_MONSTER_REWARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is created once and has only a getter, so protobuf-net fills this same instance
        /// on read and callers add entries rather than replace it; an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _itemList = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private int _monsterTypeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> itemList
		{
			get { return _itemList; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"monsterTypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int monsterTypeId 
		{
			get { return _monsterTypeId;}
			set { _monsterTypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
