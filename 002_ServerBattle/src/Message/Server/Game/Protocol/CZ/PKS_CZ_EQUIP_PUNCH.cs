/*
 * Defines a protobuf-net contract with two required varint fields, ItemUid on tag 1 and SlotId on
 * tag 2. An extension store keeps any unknown tags so they survive a read followed by a write.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_PUNCH")]
public class PKS_CZ_EQUIP_PUNCH : ProtoBuf.IExtensible
{
	#region Define
        private ulong _ItemUid;
		private int _SlotId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		/// <summary>
		/// Tag 2 with wire type 0 gives key byte 0x10, so SlotId = 3 goes out as 0x10 0x03. Under
		/// TwosComplement a negative SlotId takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SlotId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SlotId 
		{
			get { return _SlotId;}
			set { _SlotId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
