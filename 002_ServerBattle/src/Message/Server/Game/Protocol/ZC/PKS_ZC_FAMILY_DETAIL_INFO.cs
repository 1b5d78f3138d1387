/*
 * Gathers the fields of a family record into a protobuf-net contract: ids, level and counts as
 * ints, name, declaration and notice as strings, and a repeated list of PKS_ZC_FAMILY_MEMBER_INFO
 * in field 7. Every scalar is required and written even when it holds its default, while the list
 * is optional. memberCnt and onlineCnt are separate fields, and this code does not keep them in
 * step with memberList.Count.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DETAIL_INFO")]
public class PKS_ZC_FAMILY_DETAIL_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _contribution;
		private string _declaration;
		private int _familyLevel;
		private string _familyName;
		private int _fid;
		private int _memberCnt;
		/// <summary>
		/// The list is readonly and getter-only, so decoding adds entries to it. Each member record
		/// is written length-delimited under tag 0x3A.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO> _memberList = new System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO>();
		private string _notice;
		private int _onlineCnt;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"contribution", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int contribution 
		{
			get { return _contribution;}
			set { _contribution = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"declaration", DataFormat = ProtoBuf.DataFormat.Default)]
		public string declaration 
		{
			get { return _declaration;}
			set { _declaration = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"familyLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int familyLevel 
		{
			get { return _familyLevel;}
			set { _familyLevel = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"familyName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string familyName 
		{
			get { return _familyName;}
			set { _familyName = value;}
		}
			
		/// <summary>
		/// fid is field 5, between familyName and memberCnt, because numbering follows the order of
		/// the names. A new field needs a new number; renumbering these would break readers that
		/// still use the old numbers.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fid 
		{
			get { return _fid;}
			set { _fid = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"memberCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberCnt 
		{
			get { return _memberCnt;}
			set { _memberCnt = value;}
		}
			
		[ProtoBuf.ProtoMember(7, Name=@"memberList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO> memberList
		{
			get { return _memberList; }
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"notice", DataFormat = ProtoBuf.DataFormat.Default)]
		public string notice 
		{
			get { return _notice;}
			set { _notice = value;}
		}
			
		/// <summary>
		/// Both counts are required TwosComplement ints, so onlineCnt = 0 is still sent as 0x48
		/// 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"onlineCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int onlineCnt 
		{
			get { return _onlineCnt;}
			set { _onlineCnt = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
