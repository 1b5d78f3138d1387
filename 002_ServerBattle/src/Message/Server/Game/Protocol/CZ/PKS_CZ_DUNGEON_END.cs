/*
 * Four required fields: DungeonId and DungeonUid as varint ints, a nested DungeonIdType enum at
 * tag 3, and stars at tag 4. The enum is declared inside this class, so it is a separate type from
 * the same-named enum in the enter-dungeon message, even though its values match.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DUNGEON_END")]
public class PKS_CZ_DUNGEON_END : ProtoBuf.IExtensible
{
	#region Define
        private int _DungeonId;
		private int _DungeonUid;
		private PKS_CZ_DUNGEON_END.DungeonIdType _Type;
		private int _stars;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DungeonUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonUid 
		{
			get { return _DungeonUid;}
			set { _DungeonUid = value;}
		}
			
		/// <summary>
		/// Enums are written by their numeric value, so Wonderland goes out as 18 01. The field is
		/// required, so Dungeon still writes 18 00.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CZ_DUNGEON_END.DungeonIdType Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stars", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int stars 
		{
			get { return _stars;}
			set { _stars = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets an undefined wire number, such as 2, be read into the enum as-is
		/// instead of failing. Handlers may therefore see values beyond the two listed.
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
