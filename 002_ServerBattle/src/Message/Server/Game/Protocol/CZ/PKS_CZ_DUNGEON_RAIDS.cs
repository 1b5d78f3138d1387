/*
 * Two required varint ints, Count at tag 1 and DungeonId at tag 2; defaults are still written.
 * Because both are ints, any count, negatives included, is accepted on read without checks.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DUNGEON_RAIDS")]
public class PKS_CZ_DUNGEON_RAIDS : ProtoBuf.IExtensible
{
	#region Define
        private int _Count;
		private int _DungeonId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Count 
		{
			get { return _Count;}
			set { _Count = value;}
		}
			
		/// <summary>
		/// A Count of 3 with a DungeonId of 101 serializes as 08 03 10 65.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
