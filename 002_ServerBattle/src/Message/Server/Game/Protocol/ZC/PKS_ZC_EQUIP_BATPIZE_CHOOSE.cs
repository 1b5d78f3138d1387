/*
 * Pairs a required item id and a required int result with a repeated grade list of
 * PKS_ZC_BAPTIZE_NatureGrade entries in a protobuf-net contract. The list sits in field 3, after
 * the two required fields, and decoding appends into the existing readonly instance.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EQUIP_BATPIZE_CHOOSE")]
public class PKS_ZC_EQUIP_BATPIZE_CHOOSE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _ItemUid;
		private int _Result;
		private readonly System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> _grade = new System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// ItemUid is an unsigned varint: 300 is sent as 0xAC 0x02 after tag 0x08, and values of
		/// 2^63 or more take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"grade", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> grade
		{
			get { return _grade; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
