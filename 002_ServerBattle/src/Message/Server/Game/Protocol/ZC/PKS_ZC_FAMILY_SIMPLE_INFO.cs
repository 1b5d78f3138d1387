/*
 * Declares a protobuf-net message of thirteen required fields, tags 1 to 13: one bool, five
 * strings and seven ints. It is the element type of the lists in PKS_ZC_FAMILY_LIST and
 * PKS_ZC_FAMILY_RANK and the type of myFamily in the latter, so a change to its tags affects all
 * three. Tags follow the ordinal order of the field names.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_SIMPLE_INFO")]
public class PKS_ZC_FAMILY_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The applied field is written even when false, as tag 0x08 then 0x00, because IsRequired
        /// forces default values onto the wire.
        /// </summary>
        private bool _applied;
		private string _chiefFaceUrl;
		private string _chiefJob;
		private string _chiefName;
		private int _chiefUid;
		private int _contribution;
		/// <summary>
		/// The string fields are length-prefixed UTF-8. The prefix counts bytes, so each character
		/// outside ASCII adds two to four to it.
		/// </summary>
		private string _declaration;
		private string _familyName;
		/// <summary>
		/// The fid and chiefUid fields are plain ints, and this class enforces no link between
		/// them.
		/// </summary>
		private int _fid;
		private int _level;
		/// <summary>
		/// The mamberCount, rank and two contribution ints are independent values. Nothing here
		/// derives one from another or checks them against the list they travel in.
		/// </summary>
		private int _mamberCount;
		private int _rank;
		private int _weekContribution;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"applied", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool applied 
		{
			get { return _applied;}
			set { _applied = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chiefFaceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string chiefFaceUrl 
		{
			get { return _chiefFaceUrl;}
			set { _chiefFaceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"chiefJob", DataFormat = ProtoBuf.DataFormat.Default)]
		public string chiefJob 
		{
			get { return _chiefJob;}
			set { _chiefJob = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"chiefName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string chiefName 
		{
			get { return _chiefName;}
			set { _chiefName = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"chiefUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int chiefUid 
		{
			get { return _chiefUid;}
			set { _chiefUid = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"contribution", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int contribution 
		{
			get { return _contribution;}
			set { _contribution = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"declaration", DataFormat = ProtoBuf.DataFormat.Default)]
		public string declaration 
		{
			get { return _declaration;}
			set { _declaration = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"familyName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string familyName 
		{
			get { return _familyName;}
			set { _familyName = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"fid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fid 
		{
			get { return _fid;}
			set { _fid = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"mamberCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mamberCount 
		{
			get { return _mamberCount;}
			set { _mamberCount = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		/// <summary>
		/// The weekContribution field, tag 13, takes tag byte 0x68. A new field would take tag 14,
		/// and tags up to 15 still fit in one byte.
		/// </summary>
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"weekContribution", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int weekContribution 
		{
			get { return _weekContribution;}
			set { _weekContribution = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
