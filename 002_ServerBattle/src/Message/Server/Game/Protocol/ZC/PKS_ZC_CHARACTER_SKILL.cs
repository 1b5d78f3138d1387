/*
 * Reports a skill event as one protobuf-net message. It holds an attacker id and a skill id, a
 * float position, angles and hold time, a list of damage entries, and a result code from the
 * nested enum. Eight fields are required scalars or enums, while the damage list is allocated up
 * front and filled in place.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_SKILL")]
public class PKS_ZC_CHARACTER_SKILL : ProtoBuf.IExtensible
{
	#region Define
        private float _HoldTime;
		private float _PosX;
		private float _PosY;
		private float _angleX;
		private float _angleY;
		private int _attacker_id;
		private readonly System.Collections.Generic.List<PKS_ZC_DAMAGE> _damage_list = new System.Collections.Generic.List<PKS_ZC_DAMAGE>();
		private int _skill_id;
		private PKS_ZC_CHARACTER_SKILL.RESULT_TYPE _type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"HoldTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float HoldTime 
		{
			get { return _HoldTime;}
			set { _HoldTime = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PosX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float PosX 
		{
			get { return _PosX;}
			set { _PosX = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PosY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float PosY 
		{
			get { return _PosY;}
			set { _PosY = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"angleX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float angleX 
		{
			get { return _angleX;}
			set { _angleX = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"angleY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float angleY 
		{
			get { return _angleY;}
			set { _angleY = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"attacker_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attacker_id 
		{
			get { return _attacker_id;}
			set { _attacker_id = value;}
		}
			
		/// <summary>
		/// This is the only field without IsRequired, and an empty damage list writes nothing at
		/// tag 7.
		/// </summary>
		[ProtoBuf.ProtoMember(7, Name=@"damage_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DAMAGE> damage_list
		{
			get { return _damage_list; }
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"skill_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skill_id 
		{
			get { return _skill_id;}
			set { _skill_id = value;}
		}
			
		/// <summary>
		/// The enum is written as a varint of its numeric value. SUCCESS (0) still appears on the
		/// wire because IsRequired is set.
		/// </summary>
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_CHARACTER_SKILL.RESULT_TYPE type 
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
		/// EnumPassthru lets protobuf-net accept numeric values outside the four declared members
		/// instead of failing. A peer can therefore send a code that this build does not name.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT_TYPE", EnumPassthru = true)]
		public enum RESULT_TYPE
		{
			
			/// <summary>
			/// The numeric values, not the names, go on the wire, so renumbering a member changes
			/// what every peer decodes.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"COOLDOWN_SKILL", Value=1)]
			COOLDOWN_SKILL = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NEEDCHARGE", Value=2)]
			NEEDCHARGE = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"NOTCOOLDOWN", Value=3)]
			NOTCOOLDOWN = 3
			}
	
	#endregion
}
}
