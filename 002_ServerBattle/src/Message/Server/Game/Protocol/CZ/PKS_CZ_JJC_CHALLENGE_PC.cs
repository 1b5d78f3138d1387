/*
 * Protobuf-net contract holding a single required int, challenge_uid, at field 1, with unknown
 * fields preserved via the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_JJC_CHALLENGE_PC")]
public class PKS_CZ_JJC_CHALLENGE_PC : ProtoBuf.IExtensible
{
	#region Define
        private int _challenge_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Varint without zigzag: a challenge_uid of 128 encodes as 0x08 0x80 0x01, and -1 takes
		/// eleven bytes with its tag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"challenge_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int challenge_uid 
		{
			get { return _challenge_uid;}
			set { _challenge_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
