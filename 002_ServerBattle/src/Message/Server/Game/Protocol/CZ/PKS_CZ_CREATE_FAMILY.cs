/*
 * Two required strings, declaration at tag 1 and name at tag 2, each written length-prefixed as
 * UTF-8. Unknown incoming fields are preserved through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CREATE_FAMILY")]
public class PKS_CZ_CREATE_FAMILY : ProtoBuf.IExtensible
{
	#region Define
        private string _declaration;
		private string _name;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"declaration", DataFormat = ProtoBuf.DataFormat.Default)]
		public string declaration 
		{
			get { return _declaration;}
			set { _declaration = value;}
		}
			
		/// <summary>
		/// Tag 2, length-delimited: a name of "ab" goes out as 12 02 61 62, which is the key byte,
		/// the byte length, then the UTF-8 bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
