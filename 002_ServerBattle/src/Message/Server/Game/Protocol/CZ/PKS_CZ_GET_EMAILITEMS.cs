/*
 * Defines a protobuf-net contract with a required uint IsGetAll on tag 1 and a required ulong
 * ItemUid on tag 2. Both fields are unsigned varints, always written.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_EMAILITEMS")]
public class PKS_CZ_GET_EMAILITEMS : ProtoBuf.IExtensible
{
	#region Define
        private uint _IsGetAll;
		private ulong _ItemUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsGetAll is a uint rather than a bool, so any value up to 4294967295 passes through. 1
		/// encodes as 0x08 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsGetAll", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public uint IsGetAll 
		{
			get { return _IsGetAll;}
			set { _IsGetAll = value;}
		}
			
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
