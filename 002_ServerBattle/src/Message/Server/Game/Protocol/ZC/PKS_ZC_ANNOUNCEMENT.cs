/*
 * Holds one required string, content, under tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ANNOUNCEMENT")]
public class PKS_ZC_ANNOUNCEMENT : ProtoBuf.IExtensible
{
	#region Define
        private string _content;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it holds an empty string, so tag
		/// 1 appears on the wire; the text goes out length-delimited as UTF-8.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
