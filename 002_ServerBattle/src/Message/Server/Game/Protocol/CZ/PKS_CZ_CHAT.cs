/*
 * Carries four required fields as a protobuf-net contract: two ints written as plain varints and
 * two strings written length-prefixed as UTF-8. Fields the contract does not know are kept in the
 * extension object, so a read-then-write round trip does not drop them.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHAT")]
public class PKS_CZ_CHAT : ProtoBuf.IExtensible
{
	#region Define
        private int _chatChannel;
		private string _content;
		private string _hardFace;
		private int _param;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag 1 as a varint: a chatChannel of 5 goes out as 08 05. A negative value takes ten
		/// bytes under two's-complement encoding.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatChannel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int chatChannel 
		{
			get { return _chatChannel;}
			set { _chatChannel = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
			
		/// <summary>
		/// Tag 3 is length-delimited, so its key byte is 1A. Because the field is required, it is
		/// written even when it holds its default.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hardFace", DataFormat = ProtoBuf.DataFormat.Default)]
		public string hardFace 
		{
			get { return _hardFace;}
			set { _hardFace = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"param", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int param 
		{
			get { return _param;}
			set { _param = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
