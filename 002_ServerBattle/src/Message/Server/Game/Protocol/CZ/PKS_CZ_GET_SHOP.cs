/*
 * Protobuf-net contract whose one field, shop_type, travels as required int field 1; other fields
 * seen on input survive via the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_SHOP")]
public class PKS_CZ_GET_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private int _shop_type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Varint encoding: shop_type 1 encodes as the tag byte 0x08 followed by 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shop_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int shop_type 
		{
			get { return _shop_type;}
			set { _shop_type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
