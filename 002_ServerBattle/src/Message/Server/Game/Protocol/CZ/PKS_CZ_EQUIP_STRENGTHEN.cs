/*
 * Defines a protobuf-net contract with a required bool IsCostAll on tag 1 and a required ulong
 * ItemUid on tag 2. Neither property checks its value; whatever is set is encoded as given.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_STRENGTHEN")]
public class PKS_CZ_EQUIP_STRENGTHEN : ProtoBuf.IExtensible
{
	#region Define
        private bool _IsCostAll;
		private ulong _ItemUid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsCostAll", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsCostAll 
		{
			get { return _IsCostAll;}
			set { _IsCostAll = value;}
		}
			
		/// <summary>
		/// ItemUid is unsigned, so TwosComplement is the plain varint. A value of 300 encodes as
		/// key 0x10, then 0xAC 0x02.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
