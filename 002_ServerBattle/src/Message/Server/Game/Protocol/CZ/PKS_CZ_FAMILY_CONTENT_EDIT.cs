/*
 * Defines a protobuf-net contract with a required string content on tag 1 and a required int type
 * on tag 2. Unknown tags are kept in the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_FAMILY_CONTENT_EDIT")]
public class PKS_CZ_FAMILY_CONTENT_EDIT : ProtoBuf.IExtensible
{
	#region Define
        private string _content;
		private int _type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The string goes out length-delimited as UTF-8 under key 0x0A. For example, "ab" becomes
		/// 0x0A 0x02 0x61 0x62, where the second byte is the byte count, not the character count.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type 
		{
			get { return _type;}
			set { _type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
