/*
 * Bundles a shop_type integer and a shoudongRefresh flag into one protobuf-net message; both are
 * required fields written in tag order.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_OPEN_SHOP")]
public class PKS_CZ_OPEN_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private int _shop_type;
		private bool _shoudongRefresh;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A negative shop_type costs ten bytes, because TwosComplement sign-extends the int to 64
		/// bits before varint encoding.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shop_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int shop_type 
		{
			get { return _shop_type;}
			set { _shop_type = value;}
		}
			
		/// <summary>
		/// The bool is a varint of 0 or 1 under key 0x10, so false still adds two bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shoudongRefresh", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool shoudongRefresh 
		{
			get { return _shoudongRefresh;}
			set { _shoudongRefresh = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
