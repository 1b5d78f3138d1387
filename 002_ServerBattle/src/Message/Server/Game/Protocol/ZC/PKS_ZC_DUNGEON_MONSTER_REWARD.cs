using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_MONSTER_REWARD")]
public class PKS_ZC_DUNGEON_MONSTER_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<ItemListItem> _itemList = new System.Collections.Generic.List<ItemListItem>();
		private int _monsterTypeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ItemListItem> itemList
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
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"ItemListItem")]
		public class ItemListItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _Number;
				private int _RewardId;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Number 
				{
					get { return _Number;}
					set { _Number = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int RewardId 
				{
					get { return _RewardId;}
					set { _RewardId = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
