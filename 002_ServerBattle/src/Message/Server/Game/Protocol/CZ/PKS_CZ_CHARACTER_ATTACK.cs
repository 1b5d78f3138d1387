/*
 * A protobuf-net message carrying two required integers, target_instance_id under tag 1 and
 * target_type under tag 2. Unknown fields round-trip through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_ATTACK")]
public class PKS_CZ_CHARACTER_ATTACK : ProtoBuf.IExtensible
{
	#region Define
        private int _target_instance_id;
		private int _target_type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both ints are varints written even when 0. For example, target 42 with type 1 encodes as
		/// four bytes: 08 2A 10 01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_instance_id 
		{
			get { return _target_instance_id;}
			set { _target_instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"target_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_type 
		{
			get { return _target_type;}
			set { _target_type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
