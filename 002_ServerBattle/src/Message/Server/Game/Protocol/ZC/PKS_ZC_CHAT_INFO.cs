/*
 * Represents one chat line as a protobuf-net message with eight required fields. They hold the
 * sender's camp, level, name and uid, the channel number, the text, and two face strings.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHAT_INFO")]
public class PKS_ZC_CHAT_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _camp;
		private int _chatChannel;
		private string _content;
		private string _faceUrl;
		private string _hardFace;
		private int _level;
		private string _name;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		/// <summary>
		/// chatChannel is a raw int with no enum, and nothing here restricts its range. Negative
		/// values cost ten bytes as plain varints.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatChannel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int chatChannel 
		{
			get { return _chatChannel;}
			set { _chatChannel = value;}
		}
			
		/// <summary>
		/// content is length-prefixed UTF-8, so the byte count can exceed the character count; for
		/// example, three CJK characters take nine bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		/// <summary>
		/// hardFace and faceUrl are independent strings, and each is written even when empty
		/// because of IsRequired.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"hardFace", DataFormat = ProtoBuf.DataFormat.Default)]
		public string hardFace 
		{
			get { return _hardFace;}
			set { _hardFace = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
