/*
 * Pairs an order identifier string with an integer recharge type in a protobuf-net message; both
 * fields are required and written in tag order.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SAVE_ORDER")]
public class PKS_CZ_SAVE_ORDER : ProtoBuf.IExtensible
{
	#region Define
        private string _OrderId;
		private int _RechargeType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// DataFormat.Default for a string means a length prefix followed by the UTF-8 bytes, under
		/// tag 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"OrderId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string OrderId 
		{
			get { return _OrderId;}
			set { _OrderId = value;}
		}
			
		/// <summary>
		/// Tag 2 varint, written on every serialization, even when it is 0.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RechargeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RechargeType 
		{
			get { return _RechargeType;}
			set { _RechargeType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
