/*
 * Declares a protobuf-net message with ten required fields, tags 1 to 10 in property order: one
 * ulong, eight ints and one string. It appears as the Info field of
 * PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD, where it travels as a length-delimited sub-message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_PC")]
public class PKS_ZC_FAMILY_DUNGEON_PC : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Fields are declared in ordinal name order and the tag numbers follow that order. A new
        /// field therefore needs a fresh tag rather than a slot in the middle; renumbering breaks
        /// any reader built on the old numbers.
        /// </summary>
        private ulong _Damage;
		private int _camp;
		private int _dummyBLWeapon;
		private int _dummyHeadMiddle;
		private int _dummyHeadTop;
		private int _dummyRoot;
		private int _lastMount;
		private int _level;
		private string _name;
		private int _prestige;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Damage 
		{
			get { return _Damage;}
			set { _Damage = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		/// <summary>
		/// The four dummy ints are plain varints. A negative value would take ten bytes, because
		/// TwosComplement sign-extends to 64 bits.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dummyBLWeapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyBLWeapon 
		{
			get { return _dummyBLWeapon;}
			set { _dummyBLWeapon = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dummyHeadMiddle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadMiddle 
		{
			get { return _dummyHeadMiddle;}
			set { _dummyHeadMiddle = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dummyHeadTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadTop 
		{
			get { return _dummyHeadTop;}
			set { _dummyHeadTop = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dummyRoot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyRoot 
		{
			get { return _dummyRoot;}
			set { _dummyRoot = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"lastMount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastMount 
		{
			get { return _lastMount;}
			set { _lastMount = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		/// <summary>
		/// The name field is the only string here and is written as length-prefixed UTF-8. A
		/// five-letter ASCII name costs tag 0x4A, length 0x05 and five bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// Tag 10 still fits in one tag byte, 0x50; tags above 15 need two.
		/// </summary>
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"prestige", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int prestige 
		{
			get { return _prestige;}
			set { _prestige = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
