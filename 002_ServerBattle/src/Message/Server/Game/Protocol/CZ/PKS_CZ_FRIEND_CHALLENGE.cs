/*
 * Defines a protobuf-net contract with one required int, friendUid, on tag 1, plus an extension
 * store for undeclared tags.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_FRIEND_CHALLENGE")]
public class PKS_CZ_FRIEND_CHALLENGE : ProtoBuf.IExtensible
{
	#region Define
        private int _friendUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes friendUid go on the wire even at 0, which appears as 0x08 0x00 rather
		/// than an empty payload.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friendUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int friendUid 
		{
			get { return _friendUid;}
			set { _friendUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
