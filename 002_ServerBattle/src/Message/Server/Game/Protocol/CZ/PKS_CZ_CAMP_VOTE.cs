/*
 * A protobuf-net message carrying one required integer, PcUid, under tag 1. Extra incoming fields
 * are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CAMP_VOTE")]
public class PKS_CZ_CAMP_VOTE : ProtoBuf.IExtensible
{
	#region Define
        private int _PcUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// PcUid is a 32-bit signed varint, so any id needing more than 31 bits cannot be carried
		/// in this message.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PcUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int PcUid 
		{
			get { return _PcUid;}
			set { _PcUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
