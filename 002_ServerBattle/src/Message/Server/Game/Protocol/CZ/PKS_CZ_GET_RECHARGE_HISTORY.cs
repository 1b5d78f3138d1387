/*
 * Protobuf-net contract carrying one int, Page, as required field 1; unknown incoming fields are
 * kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_RECHARGE_HISTORY")]
public class PKS_CZ_GET_RECHARGE_HISTORY : ProtoBuf.IExtensible
{
	#region Define
        private int _Page;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Being required, a Page of 0 is still emitted; values up to 127 fit in a single varint
		/// byte.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Page 
		{
			get { return _Page;}
			set { _Page = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
