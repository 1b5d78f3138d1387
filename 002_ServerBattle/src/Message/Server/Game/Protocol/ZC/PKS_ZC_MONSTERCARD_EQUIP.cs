/*
 * Carries a required CardUid and SlotIndex, both ints, under tags 1 and 2 of a protobuf-net
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_EQUIP")]
public class PKS_ZC_MONSTERCARD_EQUIP : ProtoBuf.IExtensible
{
	#region Define
        private int _CardUid;
		private int _SlotIndex;
	#endregion
		

	#region Property
			
		/// <summary>
		/// For CardUid 1000 and SlotIndex 2 the body is five bytes: a tag byte and two varint bytes
		/// for 1000, then a tag byte and one byte for 2.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CardUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CardUid 
		{
			get { return _CardUid;}
			set { _CardUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SlotIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SlotIndex 
		{
			get { return _SlotIndex;}
			set { _SlotIndex = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
