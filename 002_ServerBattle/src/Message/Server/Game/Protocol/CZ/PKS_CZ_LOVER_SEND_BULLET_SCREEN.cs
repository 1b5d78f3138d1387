/*
 * Wraps a single BulletScreen string as required protobuf field 1 for protobuf-net; the class sets
 * no length or content limit.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LOVER_SEND_BULLET_SCREEN")]
public class PKS_CZ_LOVER_SEND_BULLET_SCREEN : ProtoBuf.IExtensible
{
	#region Define
        private string _BulletScreen;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Encoded as a length prefix plus UTF-8 bytes, so the encoded size follows the UTF-8 byte
		/// count of the text.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BulletScreen", DataFormat = ProtoBuf.DataFormat.Default)]
		public string BulletScreen 
		{
			get { return _BulletScreen;}
			set { _BulletScreen = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
