/*
 * Defines a protobuf-net message with three required integer ids in fields 1, 2 and 4 and a
 * repeated list of PKS_ZC_DAMAGE entries in field 3. The list sits between buff_id and skill_id on
 * the wire. Every property is a plain accessor with no validation.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_BUFFDAMAGE")]
public class PKS_ZC_CHARACTER_BUFFDAMAGE : ProtoBuf.IExtensible
{
	#region Define
        private int _attacker_id;
		private int _buff_id;
		/// <summary>
		/// Never null. Incoming damage entries are appended to this list, since there is no setter
		/// to replace it.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_DAMAGE> _damage_list = new System.Collections.Generic.List<PKS_ZC_DAMAGE>();
		private int _skill_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attacker_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attacker_id 
		{
			get { return _attacker_id;}
			set { _attacker_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buff_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int buff_id 
		{
			get { return _buff_id;}
			set { _buff_id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"damage_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DAMAGE> damage_list
		{
			get { return _damage_list; }
		}
			
		/// <summary>
		/// A required varint, written even when zero.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skill_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skill_id 
		{
			get { return _skill_id;}
			set { _skill_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
