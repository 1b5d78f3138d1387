/*
 * Defines a protobuf-net message whose only field is a repeated list of ints, itemList, at tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_LOTTERY_LIST")]
public class PKS_ZC_DUNGEON_LOTTERY_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is not packed, so each int is written with its own tag. It is created eagerly,
        /// and reading appends into it.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _itemList = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> itemList
		{
			get { return _itemList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
