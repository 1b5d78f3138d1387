/*
 * Pairs two required integers, DungeonUID (field 1) and Enable (field 2), in one protobuf-net
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_REFRESH_MONSTER")]
public class PKS_CZ_REFRESH_MONSTER : ProtoBuf.IExtensible
{
	#region Define
        private int _DungeonUID;
		private int _Enable;
	#endregion
		

	#region Property
			
		/// <summary>
		/// DungeonUID 7 with Enable 1 encodes as 08 07 10 01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DungeonUID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonUID 
		{
			get { return _DungeonUID;}
			set { _DungeonUID = value;}
		}
			
		/// <summary>
		/// Enable is an int, not a bool, so any value, not only 0 or 1, passes through unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Enable", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Enable 
		{
			get { return _Enable;}
			set { _Enable = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
