/*
 * Wraps one event identifier as the sole field of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_TREASURE_KILL_MONSTER")]
public class PKS_CZ_TREASURE_KILL_MONSTER : ProtoBuf.IExtensible
{
	#region Define
        private int _EventId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Always emitted as a tag 1 varint; the Name attribute affects only the contract
		/// description, not the bytes on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EventId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int EventId 
		{
			get { return _EventId;}
			set { _EventId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
