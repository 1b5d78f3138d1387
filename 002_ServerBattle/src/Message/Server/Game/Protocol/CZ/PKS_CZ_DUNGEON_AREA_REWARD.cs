/*
 * Three required ints, areaId, dungeonType and step, at tags 1 to 3, each a plain varint, so every
 * value including 0 is always written. Here dungeonType is a bare int, unlike the nested enum in
 * the dungeon end and enter messages, so no value is checked on read.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DUNGEON_AREA_REWARD")]
public class PKS_CZ_DUNGEON_AREA_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _areaId;
		private int _dungeonType;
		private int _step;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"areaId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int areaId 
		{
			get { return _areaId;}
			set { _areaId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dungeonType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dungeonType 
		{
			get { return _dungeonType;}
			set { _dungeonType = value;}
		}
			
		/// <summary>
		/// The tag 3 key byte is 18, so a step of 2 serializes as 18 02.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"step", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int step 
		{
			get { return _step;}
			set { _step = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
