/*
 * Carries three required integers, EventId, MonsterId and MonsterNum, at tags 1 to 3 of a
 * protobuf-net message, with unrecognised fields stored in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TREASURE_KILL_MONSTER")]
public class PKS_ZC_TREASURE_KILL_MONSTER : ProtoBuf.IExtensible
{
	#region Define
        private int _EventId;
		private int _MonsterId;
		private int _MonsterNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EventId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int EventId 
		{
			get { return _EventId;}
			set { _EventId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MonsterId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int MonsterId 
		{
			get { return _MonsterId;}
			set { _MonsterId = value;}
		}
			
		/// <summary>
		/// MonsterNum is tag 3, key 0x18, and 200 encodes as 18 C8 01. Like the other two fields it
		/// is written even when 0, so a payload from this class always carries all three.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"MonsterNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int MonsterNum 
		{
			get { return _MonsterNum;}
			set { _MonsterNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
