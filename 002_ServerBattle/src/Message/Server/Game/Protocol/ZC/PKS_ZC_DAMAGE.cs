/*
 * Defines a protobuf-net message of seven required fields: damage, damage_fixed and hp_result
 * ints, is_critical and is_hit flags, a target_id, and a type from the nested RESULT_TYPE enum.
 * RESULT_TYPE names the outcomes 0 to 4 and lets unknown numbers through.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DAMAGE")]
public class PKS_ZC_DAMAGE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Fields are written in tag order 1 to 7 regardless of this declaration order. Every one
        /// is emitted even at its default, so a damage of zero still appears.
        /// </summary>
        private int _damage;
		private int _damage_fixed;
		private int _hp_result;
		private bool _is_critical;
		private bool _is_hit;
		private int _target_id;
		private PKS_ZC_DAMAGE.RESULT_TYPE _type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int damage 
		{
			get { return _damage;}
			set { _damage = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"damage_fixed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int damage_fixed 
		{
			get { return _damage_fixed;}
			set { _damage_fixed = value;}
		}
			
		/// <summary>
		/// hp_result is a plain varint int with no lower bound, so a negative value is carried as
		/// sent, at ten bytes each.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hp_result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp_result 
		{
			get { return _hp_result;}
			set { _hp_result = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_critical", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool is_critical 
		{
			get { return _is_critical;}
			set { _is_critical = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"is_hit", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool is_hit 
		{
			get { return _is_hit;}
			set { _is_hit = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"target_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int target_id 
		{
			get { return _target_id;}
			set { _target_id = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_DAMAGE.RESULT_TYPE type 
		{
			get { return _type;}
			set { _type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru keeps undefined numbers: a wire value of 7 becomes (RESULT_TYPE)7 instead
		/// of an error. NONE through DODGE are therefore not the only values type can hold.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT_TYPE", EnumPassthru = true)]
		public enum RESULT_TYPE
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
			NONE = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"DEAD", Value=1)]
			DEAD = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"ADDHP", Value=2)]
			ADDHP = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"BLOCKED", Value=3)]
			BLOCKED = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"DODGE", Value=4)]
			DODGE = 4
			}
	
	#endregion
}
}
