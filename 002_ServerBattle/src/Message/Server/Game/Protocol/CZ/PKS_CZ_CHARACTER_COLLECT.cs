/*
 * A protobuf-net message carrying one required integer, TargetId, under tag 1. Extra fields from
 * the wire are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_COLLECT")]
public class PKS_CZ_CHARACTER_COLLECT : ProtoBuf.IExtensible
{
	#region Define
        private int _TargetId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TargetId is always written as a varint. Ids from 0 to 127 take a single byte after the
		/// tag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TargetId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TargetId 
		{
			get { return _TargetId;}
			set { _TargetId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
