/*
 * A protobuf-net message carrying one required integer, target_instance_id, under tag 1. Unknown
 * fields round-trip through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_TRIGGER")]
public class PKS_CZ_CHARACTER_TRIGGER : ProtoBuf.IExtensible
{
	#region Define
        private int _target_instance_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This field is written even when 0. As a varint, a negative id expands to ten bytes,
		/// while small positive ids take one.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_instance_id 
		{
			get { return _target_instance_id;}
			set { _target_instance_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
