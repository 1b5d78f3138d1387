/*
 * A protobuf-net message carrying one required 64-bit unsigned id, card_uid, under tag 1. Unknown
 * fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CARD_EQUIP")]
public class PKS_CZ_CARD_EQUIP : ProtoBuf.IExtensible
{
	#region Define
        private ulong _card_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// As an unsigned varint, this field takes one byte for values up to 127 and up to ten
		/// bytes for ids of 2^63 and above.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong card_uid 
		{
			get { return _card_uid;}
			set { _card_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
