/*
 * Pairs an item id with a count as two required ints in a protobuf-net contract: count is field 1
 * and itemId is field 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_BAR_ITEM")]
public class PKS_ZC_FAMILY_BAR_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _count;
		private int _itemId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, a count of 0 is still written as 0x08 0x00, and a
		/// negative count would take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int count 
		{
			get { return _count;}
			set { _count = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int itemId 
		{
			get { return _itemId;}
			set { _itemId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
