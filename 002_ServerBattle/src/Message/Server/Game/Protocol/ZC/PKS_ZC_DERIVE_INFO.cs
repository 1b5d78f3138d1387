/*
 * Defines a protobuf-net message with four required ints, instance_id, owner_instance_id, angle
 * and type_id, and a required nested PKS_ZC_VEC2 pos. PKS_ZC_DERIVE_INFOList and
 * PKS_ZC_DERIVE_SIMPLE_INFO both embed this type.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DERIVE_INFO")]
public class PKS_ZC_DERIVE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private int _owner_instance_id;
		/// <summary>
		/// angle is stored as an int, so only whole values travel. A negative angle costs ten bytes
		/// as a varint.
		/// </summary>
		private int _angle;
		/// <summary>
		/// pos is the only reference-typed field and starts null. When set, it is written as a
		/// length-prefixed embedded message at tag 4.
		/// </summary>
		private PKS_ZC_VEC2 _pos;
		private int _type_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"owner_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner_instance_id 
		{
			get { return _owner_instance_id;}
			set { _owner_instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"angle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int angle 
		{
			get { return _angle;}
			set { _angle = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pos", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_VEC2 pos 
		{
			get { return _pos;}
			set { _pos = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type_id 
		{
			get { return _type_id;}
			set { _type_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
