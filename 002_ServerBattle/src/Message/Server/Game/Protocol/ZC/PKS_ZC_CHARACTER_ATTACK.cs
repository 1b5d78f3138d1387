/*
 * Defines a protobuf-net message with two required integers, attack_speed and attacker_id, and a
 * repeated list of PKS_ZC_DAMAGE entries. The scalars are plain get/set properties. The list is
 * created with the object and reached only through its getter, so deserialization fills that same
 * list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_ATTACK")]
public class PKS_ZC_CHARACTER_ATTACK : ProtoBuf.IExtensible
{
	#region Define
        private int _attack_speed;
		private int _attacker_id;
		/// <summary>
		/// Never null. An empty list sends no field 3 at all, which a reader sees the same as an
		/// empty list.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_DAMAGE> _damage_list = new System.Collections.Generic.List<PKS_ZC_DAMAGE>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attack_speed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attack_speed 
		{
			get { return _attack_speed;}
			set { _attack_speed = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attacker_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attacker_id 
		{
			get { return _attacker_id;}
			set { _attacker_id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"damage_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DAMAGE> damage_list
		{
			get { return _damage_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
