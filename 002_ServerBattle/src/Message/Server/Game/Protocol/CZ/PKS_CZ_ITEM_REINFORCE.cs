/*
 * Protobuf-net contract holding a required ulong item_uid at field 1 and a required int slot_id at
 * field 2, plus the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ITEM_REINFORCE")]
public class PKS_CZ_ITEM_REINFORCE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _item_uid;
		private int _slot_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// item_uid is an unsigned varint of one to ten bytes depending on its size.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong item_uid 
		{
			get { return _item_uid;}
			set { _item_uid = value;}
		}
			
		/// <summary>
		/// slot_id is a signed varint without zigzag, so a negative slot costs ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int slot_id 
		{
			get { return _slot_id;}
			set { _slot_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
