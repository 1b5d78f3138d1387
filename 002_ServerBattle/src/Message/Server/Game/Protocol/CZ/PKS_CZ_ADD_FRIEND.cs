/*
 * Carries one required int, friend_uid, as protobuf field 1 in plain varint form; unknown fields
 * are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ADD_FRIEND")]
public class PKS_CZ_ADD_FRIEND : ProtoBuf.IExtensible
{
	#region Define
        private int _friend_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// friend_uid 42 encodes as 08 2A, while a negative uid would take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friend_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int friend_uid 
		{
			get { return _friend_uid;}
			set { _friend_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
