/*
 * A protobuf-net message carrying one required integer, dungeonType, under tag 1. Unknown fields
 * survive a read-write round trip through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_BUY_TEAM_DUNGEON_COUNT")]
public class PKS_CZ_BUY_TEAM_DUNGEON_COUNT : ProtoBuf.IExtensible
{
	#region Define
        private int _dungeonType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The field is required, so a value of 0 is still serialized. Negative values inflate to
		/// ten varint bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dungeonType 
		{
			get { return _dungeonType;}
			set { _dungeonType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
