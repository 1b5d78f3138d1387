/*
 * A required bool flag at tag 1, then a 64-bit varint item id and an int slot id at tags 2 and 3.
 * Every field is always written, and unknown fields survive in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_EXCISE")]
public class PKS_CZ_EQUIP_EXCISE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Written as one varint byte at tag 1: true gives 08 01, and false still gives 08 00.
        /// </summary>
        private bool _IsVip;
		private ulong _ItemUid;
		private int _SlotId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsVip", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsVip 
		{
			get { return _IsVip;}
			set { _IsVip = value;}
		}
			
		/// <summary>
		/// The tag 2 key byte is 10, so an id of 300 is written as 10 AC 02.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SlotId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
