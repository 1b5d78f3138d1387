/*
 * Holds three required ints, EquipIndex, Level and TypeId, and an optional ulong Uid at tags 1 to
 * 4 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MOUNT_PET")]
public class PKS_ZC_MOUNT_PET : ProtoBuf.IExtensible
{
	#region Define
        private int _EquipIndex;
		private int _Level;
		private int _TypeId;
		private ulong _Uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The required ints are always written, so with small values tags 1 to 3 add six bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EquipIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int EquipIndex 
		{
			get { return _EquipIndex;}
			set { _EquipIndex = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
			
		/// <summary>
		/// Not required, so protobuf-net leaves out a Uid of 0 and the reader keeps the default 0;
		/// a full 64-bit value such as ulong.MaxValue takes ten varint bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
