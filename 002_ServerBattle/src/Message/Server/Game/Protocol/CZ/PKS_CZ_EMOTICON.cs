/*
 * Single required int, emot_id, at tag 1, written as a varint. For example 12 serializes as 08 0C.
 * Unknown fields read from the wire are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EMOTICON")]
public class PKS_CZ_EMOTICON : ProtoBuf.IExtensible
{
	#region Define
        private int _emot_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emot_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int emot_id 
		{
			get { return _emot_id;}
			set { _emot_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
