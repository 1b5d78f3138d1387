/*
 * Describes one equipment slot as a protobuf-net contract: an int equipIndex, an int typeId and a
 * nested PKS_ZC_ITEM_STRENGTHEN record. All three are required, and the ints are written even when
 * they are 0.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EQUIP_SIMPLE_INFO")]
public class PKS_ZC_EQUIP_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _equipIndex;
		private PKS_ZC_ITEM_STRENGTHEN _strengthInfo;
		private int _typeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int equipIndex 
		{
			get { return _equipIndex;}
			set { _equipIndex = value;}
		}
			
		/// <summary>
		/// The nested record is written as length-delimited field 2 (tag 0x12), and its content is
		/// that type's own serialized fields.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strengthInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_ITEM_STRENGTHEN strengthInfo 
		{
			get { return _strengthInfo;}
			set { _strengthInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"typeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int typeId 
		{
			get { return _typeId;}
			set { _typeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
