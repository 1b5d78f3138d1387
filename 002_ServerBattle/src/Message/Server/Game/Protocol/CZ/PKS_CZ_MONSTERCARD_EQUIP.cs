/*
 * Sends two int lists through protobuf-net, CardSlots in field 1 and CardUids in field 2. The two
 * lists are separate collections, and nothing here links an entry in one to an entry in the other.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_MONSTERCARD_EQUIP")]
public class PKS_CZ_MONSTERCARD_EQUIP : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both lists are get-only, so deserialization adds to them, and an empty list adds no
        /// bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _CardSlots = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _CardUids = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"CardSlots", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> CardSlots
		{
			get { return _CardSlots; }
		}
			
		/// <summary>
		/// The list is unpacked, so CardUids [4] is written as 0x10 0x04.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"CardUids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> CardUids
		{
			get { return _CardUids; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
