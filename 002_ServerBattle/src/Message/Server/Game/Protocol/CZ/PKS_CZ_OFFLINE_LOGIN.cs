/*
 * Sends a required token string in field 1 and a required uid int in field 2 through protobuf-net,
 * with no checks on either value.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_OFFLINE_LOGIN")]
public class PKS_CZ_OFFLINE_LOGIN : ProtoBuf.IExtensible
{
	#region Define
        private string _token;
		private int _uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The token goes out as a length prefix plus UTF-8 bytes under tag 0x0A, followed by uid
		/// under tag 0x10.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"token", DataFormat = ProtoBuf.DataFormat.Default)]
		public string token 
		{
			get { return _token;}
			set { _token = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
