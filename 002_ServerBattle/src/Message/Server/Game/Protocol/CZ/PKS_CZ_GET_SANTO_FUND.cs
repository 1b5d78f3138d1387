/*
 * Protobuf-net contract holding a single RechargeType int as required field 1, with unrecognized
 * fields parked in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_SANTO_FUND")]
public class PKS_CZ_GET_SANTO_FUND : ProtoBuf.IExtensible
{
	#region Define
        private int _RechargeType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired forces the field onto the wire even when it is 0, so an encoded instance is
		/// never empty.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RechargeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
