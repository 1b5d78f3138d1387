/*
 * A protobuf-net message holding three required fields: instance_uid, the isExist flag, and
 * owner_instance_id. All three are always written in tag order, and undeclared fields are retained
 * in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_APC")]
public class PKS_CZ_CHARACTER_APC : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_uid;
		private bool _isExist;
		private int _owner_instance_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tags follow the field order 1 to 3. Only these numbers, not the names, identify fields
		/// on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_uid 
		{
			get { return _instance_uid;}
			set { _instance_uid = value;}
		}
			
		/// <summary>
		/// isExist is required, so false is written as a varint 0. A reader always sees an explicit
		/// value rather than an absent field.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isExist", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isExist 
		{
			get { return _isExist;}
			set { _isExist = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"owner_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
