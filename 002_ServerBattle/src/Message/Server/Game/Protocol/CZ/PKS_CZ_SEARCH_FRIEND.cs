/*
 * Sends one Name string as the required tag 1 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SEARCH_FRIEND")]
public class PKS_CZ_SEARCH_FRIEND : ProtoBuf.IExtensible
{
	#region Define
        private string _Name;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Encoded as a length prefix followed by the UTF-8 bytes, so an empty string costs two
		/// bytes: the key 0x0A and a zero length.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
