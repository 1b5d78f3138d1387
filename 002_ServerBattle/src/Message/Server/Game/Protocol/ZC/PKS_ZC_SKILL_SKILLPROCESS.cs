/*
 * Carries two x/z coordinate pairs, input_posX/input_posZ and posX/posZ, plus a 64-bit
 * instance_id, as five required protobuf-net fields. The floats use fixed four-byte encoding and
 * the id uses a varint.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SKILL_SKILLPROCESS")]
public class PKS_ZC_SKILL_SKILLPROCESS : ProtoBuf.IExtensible
{
	#region Define
        private float _input_posX;
		private float _input_posZ;
		private long _instance_id;
		private float _posX;
		private float _posZ;
	#endregion
		

	#region Property
			
		/// <summary>
		/// FixedSize on a float gives wire type 5, so each coordinate always costs a one-byte key
		/// plus four bytes; tag 1, for example, uses key 0x0D.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"input_posX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float input_posX 
		{
			get { return _input_posX;}
			set { _input_posX = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"input_posZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float input_posZ 
		{
			get { return _input_posZ;}
			set { _input_posZ = value;}
		}
			
		/// <summary>
		/// A long with TwosComplement is a varint of up to ten bytes, so the id is not truncated to
		/// 32 bits on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public long instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posX 
		{
			get { return _posX;}
			set { _posX = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"posZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posZ 
		{
			get { return _posZ;}
			set { _posZ = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
