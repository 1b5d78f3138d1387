/*
 * Protobuf-net message with nine required fields numbered 1 to 9: hp and hp_max, three int ids,
 * two int flags, a ulong pet_uid, a PKS_ZC_VEC2 pos and type_id. The ints and the ulong are
 * varints, and pos is an embedded sub-message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_INFO")]
public class PKS_ZC_PET_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _hp;
		private int _hp_max;
		private int _instance_id;
		/// <summary>
		/// isEquip and isExist are ints, not bools, so values other than 0 and 1 are carried
		/// unchanged.
		/// </summary>
		private int _isEquip;
		private int _isExist;
		private int _owner_instance_id;
		/// <summary>
		/// The instance_id and owner_instance_id fields are ints, while pet_uid is a 64-bit
		/// unsigned varint.
		/// </summary>
		private ulong _pet_uid;
		/// <summary>
		/// Null until assigned, because this type never creates a PKS_ZC_VEC2.
		/// </summary>
		private PKS_ZC_VEC2 _pos;
		private int _type_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// hp and hp_max are separate fields, and nothing here keeps hp within hp_max. A sender can
		/// set hp to 120 with hp_max at 100, and both go out as given.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp 
		{
			get { return _hp;}
			set { _hp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hp_max", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp_max 
		{
			get { return _hp_max;}
			set { _hp_max = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isEquip", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isEquip 
		{
			get { return _isEquip;}
			set { _isEquip = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isExist", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isExist 
		{
			get { return _isExist;}
			set { _isExist = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"owner_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner_instance_id 
		{
			get { return _owner_instance_id;}
			set { _owner_instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pet_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong pet_uid 
		{
			get { return _pet_uid;}
			set { _pet_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"pos", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_VEC2 pos 
		{
			get { return _pos;}
			set { _pos = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"type_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
