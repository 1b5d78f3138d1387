/*
 * Carries an edited content string, an int result and an int type as three required fields of a
 * protobuf-net contract.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_CONTENT_EDIT")]
public class PKS_ZC_FAMILY_CONTENT_EDIT : ProtoBuf.IExtensible
{
	#region Define
        private string _content;
		private int _result;
		private int _type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// content is written as a length-prefixed UTF-8 string, so "abc" costs tag 0x0A, length
		/// 0x03 and three bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		/// <summary>
		/// type is only an int, and this contract does not limit which values it takes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
