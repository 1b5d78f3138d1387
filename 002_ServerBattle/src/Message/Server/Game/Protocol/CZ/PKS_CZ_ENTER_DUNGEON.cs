/*
 * Two required fields: DungeonId as a varint int at tag 1, and a nested DungeonIdType enum at tag
 * 2. The enum is declared inside this class, so it is not interchangeable in code with the
 * same-named enum of the dungeon end message, though both use 0 and 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ENTER_DUNGEON")]
public class PKS_CZ_ENTER_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        private int _DungeonId;
		private PKS_CZ_ENTER_DUNGEON.DungeonIdType _Type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
			
		/// <summary>
		/// The enum is written as its number at tag 2: Wonderland becomes 10 01, and Dungeon is
		/// still written as 10 00 because the field is required.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CZ_ENTER_DUNGEON.DungeonIdType Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// With EnumPassthru, an unlisted number on the wire is read into the enum unchanged rather
		/// than rejected. Code that switches on Type needs a default branch.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"DungeonIdType", EnumPassthru = true)]
		public enum DungeonIdType
		{
			
			[ProtoBuf.ProtoEnum(Name=@"Dungeon", Value=0)]
			Dungeon = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"Wonderland", Value=1)]
			Wonderland = 1
			}
	
	#endregion
}
}
