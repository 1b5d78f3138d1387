/*
 * Encodes one movement record as a protobuf-net message. It holds two PKS_ZC_VEC2 sub-messages,
 * two floats, two ints and a MoveType enum under tags 1 to 7, and all of them are required.
 * MoveType is nested here and marked EnumPassthru, so numbers outside its three named values still
 * decode. PKS_ZC_FieldObject_Position carries a list of these records.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FieldObject_MOVE")]
public class PKS_ZC_FieldObject_MOVE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// destination and position are reference-typed sub-messages, so they are null on a new
        /// instance, and each is written as a length-prefixed nested message.
        /// </summary>
        private PKS_ZC_VEC2 _destination;
		private float _duration;
		private int _instance_id;
		private PKS_ZC_FieldObject_MOVE.MoveType _movetype;
		private PKS_ZC_VEC2 _position;
		private float _speed_scale;
		private int _target_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"destination", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_VEC2 destination 
		{
			get { return _destination;}
			set { _destination = value;}
		}
			
		/// <summary>
		/// FixedSize floats always take exactly four bytes after the tag, whatever the value.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"duration", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float duration 
		{
			get { return _duration;}
			set { _duration = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// The enum is written as a plain varint of its underlying int value.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"movetype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_FieldObject_MOVE.MoveType movetype 
		{
			get { return _movetype;}
			set { _movetype = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"position", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_VEC2 position 
		{
			get { return _position;}
			set { _position = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"speed_scale", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float speed_scale 
		{
			get { return _speed_scale;}
			set { _speed_scale = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"target_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_id 
		{
			get { return _target_id;}
			set { _target_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets a wire value that has no named member, such as 5, decode as
		/// (MoveType)5 instead of failing, so a switch over movetype needs a default branch.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"MoveType", EnumPassthru = true)]
		public enum MoveType
		{
			
			[ProtoBuf.ProtoEnum(Name=@"COMMON", Value=0)]
			COMMON = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"KnockFly", Value=1)]
			KnockFly = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"Charge", Value=2)]
			Charge = 2
			}
	
	#endregion
}
}
