/*
 * Defines a protobuf-net contract with two required ints, Page on tag 1 and Stage on tag 2. Both
 * are written as plain varints on every send.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE")]
public class PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE : ProtoBuf.IExtensible
{
	#region Define
        private int _Page;
		private int _Stage;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Page 
		{
			get { return _Page;}
			set { _Page = value;}
		}
			
		/// <summary>
		/// Stage follows Page under key 0x10, so Page = 0 with Stage = 5 gives 0x08 0x00 0x10 0x05.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Stage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Stage 
		{
			get { return _Stage;}
			set { _Stage = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
