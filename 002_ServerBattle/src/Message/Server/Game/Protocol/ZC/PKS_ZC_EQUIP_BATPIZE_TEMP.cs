/*
 * Sends an item id with a list of PKS_ZC_BAPTIZE_NatureGrade entries as a protobuf-net contract.
 * The list field is writable, so the whole collection can be swapped rather than only filled.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EQUIP_BATPIZE_TEMP")]
public class PKS_ZC_EQUIP_BATPIZE_TEMP : ProtoBuf.IExtensible
{
	#region Define
        private System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> _BaptizeNatureLst = new System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade>();
		private ulong _ItemUid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"BaptizeNatureLst", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> BaptizeNatureLst
		{
			get { return _BaptizeNatureLst; }
			// Assigning a new list replaces the reference, so a list fetched earlier through the
			// getter no longer reflects what will be serialized.
			set { _BaptizeNatureLst = value; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
