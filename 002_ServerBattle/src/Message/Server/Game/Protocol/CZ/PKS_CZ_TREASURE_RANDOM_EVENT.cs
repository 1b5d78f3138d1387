/*
 * Carries a single ItemId integer in a protobuf-net message, with unknown fields kept for round
 * trips.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_TREASURE_RANDOM_EVENT")]
public class PKS_CZ_TREASURE_RANDOM_EVENT : ProtoBuf.IExtensible
{
	#region Define
        private int _ItemId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag 1 varint written even at 0; ids up to 127 take one byte, and larger ones grow by one
		/// byte per seven bits.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ItemId 
		{
			get { return _ItemId;}
			set { _ItemId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
