/*
 * A protobuf-net message carrying a required flag, isExist, under tag 1 and a required integer,
 * owner_instance_id, under tag 2. Unknown fields are retained via the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_PET")]
public class PKS_CZ_CHARACTER_PET : ProtoBuf.IExtensible
{
	#region Define
        private bool _isExist;
		private int _owner_instance_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// isExist is always written, so false travels as an explicit varint 0. This field uses tag
		/// 1 here, whereas the APC message puts isExist at tag 2.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isExist", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isExist 
		{
			get { return _isExist;}
			set { _isExist = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"owner_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner_instance_id 
		{
			get { return _owner_instance_id;}
			set { _owner_instance_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
