/*
 * Protobuf-net contract pairing a required int ItemType with a list of PKS_ZC_ITEM entries. An
 * empty list writes nothing, so a message may carry the type alone.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_UPDATE")]
public class PKS_ZC_ITEM_UPDATE : ProtoBuf.IExtensible
{
	#region Define
        private int _ItemType;
		/// <summary>
		/// The list is readonly and created up front; deserialization appends entries to it, and
		/// callers add to it rather than replace it.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_ITEM> _items_list = new System.Collections.Generic.List<PKS_ZC_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ItemType 
		{
			get { return _ItemType;}
			set { _ItemType = value;}
		}
			
		/// <summary>
		/// Each PKS_ZC_ITEM is written as its own repeated field-2 entry, in list order.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"items_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ITEM> items_list
		{
			get { return _items_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
