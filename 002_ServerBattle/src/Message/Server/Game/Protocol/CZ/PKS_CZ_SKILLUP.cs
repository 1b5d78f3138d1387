/*
 * Wraps one skill identifier as the only field of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SKILLUP")]
public class PKS_CZ_SKILLUP : ProtoBuf.IExtensible
{
	#region Define
        private int _skillid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Always serialized under tag 1 as a varint; a skillid of 1 encodes as the key byte 0x08
		/// followed by 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skillid 
		{
			get { return _skillid;}
			set { _skillid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
