/*
 * A protobuf-net message describing a skill use: two angle floats, a repeated integer list, two
 * position floats, a skill id, and a target instance id and type. Every scalar is required and
 * written on each serialize. The list is optional, and unknown fields are kept in the extension
 * object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_SKILL")]
public class PKS_CZ_CHARACTER_SKILL : ProtoBuf.IExtensible
{
	#region Define
        private float _angleX;
		private float _angleY;
		/// <summary>
		/// The list is readonly and created with the object, so it is never null. Deserialization
		/// adds elements to this same instance, and callers fill it through the getter.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _panList = new System.Collections.Generic.List<int>();
		private float _posX;
		private float _posY;
		private int _skill_id;
		private int _target_instance_id;
		private int _target_type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The four float fields use fixed 32-bit encoding, so angles and positions cost five bytes
		/// each, including the tag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"angleX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float angleX 
		{
			get { return _angleX;}
			set { _angleX = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"angleY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float angleY 
		{
			get { return _angleY;}
			set { _angleY = value;}
		}
			
		/// <summary>
		/// This field is repeated and not required, so an empty list writes nothing. Since IsPacked
		/// is not set, each element gets its own tag: for example, three small values take six
		/// bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, Name=@"panList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> panList
		{
			get { return _panList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posX 
		{
			get { return _posX;}
			set { _posX = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"posY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posY 
		{
			get { return _posY;}
			set { _posY = value;}
		}
			
		/// <summary>
		/// skill_id, target_instance_id and target_type are varints. Tags 6 to 8 must stay fixed
		/// for the peer to decode them.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skill_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skill_id 
		{
			get { return _skill_id;}
			set { _skill_id = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"target_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_instance_id 
		{
			get { return _target_instance_id;}
			set { _target_instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"target_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
