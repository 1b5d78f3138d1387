/*
 * Groups three required values in a protobuf-net message: an int ItemNum and two ulong
 * identifiers, ItemUid and Uid, under fields 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PET_GAIN_EXP")]
public class PKS_CZ_PET_GAIN_EXP : ProtoBuf.IExtensible
{
	#region Define
        private int _ItemNum;
		private ulong _ItemUid;
		private ulong _Uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// ItemNum is a signed int, so a negative count serializes as a ten-byte varint rather than
		/// failing.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ItemNum 
		{
			get { return _ItemNum;}
			set { _ItemNum = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		/// <summary>
		/// Uid uses key 0x18, so ItemNum 2, ItemUid 9 and Uid 4 encode as 08 02 10 09 18 04.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
