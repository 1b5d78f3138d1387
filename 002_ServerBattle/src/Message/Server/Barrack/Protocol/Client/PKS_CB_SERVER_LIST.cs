/*
 * Carries one required int, page, as protobuf field 1; page 0 is still written, as 08 00, and
 * unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_SERVER_LIST")]
public class PKS_CB_SERVER_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// No range is set on page here, and a negative value encodes as a ten-byte varint.
        /// </summary>
        private int _page;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int page 
		{
			get { return _page;}
			set { _page = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
