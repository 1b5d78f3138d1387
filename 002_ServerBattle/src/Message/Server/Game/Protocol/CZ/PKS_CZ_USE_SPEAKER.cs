/*
 * Carries a content string, a hardFace string and a 64-bit unsigned item uid as three required
 * fields of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_USE_SPEAKER")]
public class PKS_CZ_USE_SPEAKER : ProtoBuf.IExtensible
{
	#region Define
        private string _content;
		private string _hardFace;
		private ulong _itemUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tags 1 and 2 are length-prefixed UTF-8 strings, written in tag order.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string content 
		{
			get { return _content;}
			set { _content = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hardFace", DataFormat = ProtoBuf.DataFormat.Default)]
		public string hardFace 
		{
			get { return _hardFace;}
			set { _hardFace = value;}
		}
			
		/// <summary>
		/// A ulong with TwosComplement is a plain unsigned varint, so values at or above 2^63 take
		/// the full ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong itemUid 
		{
			get { return _itemUid;}
			set { _itemUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
