/*
 * Pairs an Id with an EquipIndex as required protobuf-net fields, with EquipIndex at tag 1 and Id
 * at tag 2. PKS_ZC_TITLE_LIST nests it.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TITLE_INFO")]
public class PKS_ZC_TITLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _EquipIndex;
		private int _Id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The tags follow alphabetical name order. Keep them fixed, because the tag number alone
		/// identifies each value on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EquipIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int EquipIndex 
		{
			get { return _EquipIndex;}
			set { _EquipIndex = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
