/*
 * Carries one required memberUid as protobuf field 1 through protobuf-net, along with storage for
 * any extra fields received.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_KICK_FAMILY_MEMBER")]
public class PKS_CZ_KICK_FAMILY_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _memberUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The value is always written, so a memberUid of 0 still appears on the wire as 0x08 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
