/*
 * Defines a protobuf-net message with two required int fields, itemId as field 1 and step as field
 * 2, plus an extension store so unknown fields from a newer schema survive a read and write cycle.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_LOTTERY_REWARD")]
public class PKS_ZC_DUNGEON_LOTTERY_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _itemId;
		private int _step;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it holds 0, so a receiver
		/// always gets an explicit itemId.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int itemId 
		{
			get { return _itemId;}
			set { _itemId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"step", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
