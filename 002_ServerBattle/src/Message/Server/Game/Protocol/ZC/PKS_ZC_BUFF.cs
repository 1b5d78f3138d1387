/*
 * Wire message for one buff instance: an unsigned instance id, caster and owner instance ids, an
 * id and level, and two float durations. Every member is marked required, so each of the seven
 * values is written even when it is zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BUFF")]
public class PKS_ZC_BUFF : ProtoBuf.IExtensible
{
	#region Define
        private uint _buff_instanceid;
		private int _caster_instance_id;
		private float _hold_time;
		private int _id;
		private int _level;
		private int _owner_instance_id;
		private float _remnanttime;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A uint with varint encoding: a value of 300 takes two bytes (AC 02) after the key byte
		/// 08 for tag 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buff_instanceid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public uint buff_instanceid 
		{
			get { return _buff_instanceid;}
			set { _buff_instanceid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"caster_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int caster_instance_id 
		{
			get { return _caster_instance_id;}
			set { _caster_instance_id = value;}
		}
			
		/// <summary>
		/// FixedSize floats always take four bytes after the key; for tag 3 the key byte is 1D,
		/// which is tag 3 shifted left by three plus wire type 5.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hold_time", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float hold_time 
		{
			get { return _hold_time;}
			set { _hold_time = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id 
		{
			get { return _id;}
			set { _id = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"owner_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner_instance_id 
		{
			get { return _owner_instance_id;}
			set { _owner_instance_id = value;}
		}
			
		/// <summary>
		/// remnanttime at tag 7 is also four fixed bytes, after key byte 3D, whatever the value.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"remnanttime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float remnanttime 
		{
			get { return _remnanttime;}
			set { _remnanttime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
