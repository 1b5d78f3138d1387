/*
 * Describes one challenger as a protobuf-net message with fifteen required fields: several
 * integers, jobId and name strings, and three nested PKS_ZC_PET records. Fields are numbered 1 to
 * 15 in alphabetical order of their names, so the tags follow that listing rather than any
 * grouping by meaning. Because every member is IsRequired, each serialization writes all fifteen
 * tags, including integers that are zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"CHALLENGER_INFO")]
public class CHALLENGER_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _headMiddle;
		private int _headTop;
		/// <summary>
		/// jobId is a string, not an int, so it goes out length-prefixed under tag 3.
		/// </summary>
		private string _jobId;
		private int _lastMount;
		private int _level;
		private int _mount;
		private string _name;
		/// <summary>
		/// The three pet slots are nested messages of type PKS_ZC_PET, each held by reference;
		/// nothing in this class initializes them.
		/// </summary>
		private PKS_ZC_PET _petId1;
		private PKS_ZC_PET _petId2;
		private PKS_ZC_PET _petId3;
		private int _power;
		private int _rank;
		private int _root;
		private int _uid;
		private int _weapon;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"headMiddle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int headMiddle 
		{
			get { return _headMiddle;}
			set { _headMiddle = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"headTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int headTop 
		{
			get { return _headTop;}
			set { _headTop = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lastMount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastMount 
		{
			get { return _lastMount;}
			set { _lastMount = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mount 
		{
			get { return _mount;}
			set { _mount = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// DataFormat.Default makes each pet a length-prefixed sub-message under tags 8, 9 and 10,
		/// rather than a group.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"petId1", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET petId1 
		{
			get { return _petId1;}
			set { _petId1 = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"petId2", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET petId2 
		{
			get { return _petId2;}
			set { _petId2 = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"petId3", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET petId3 
		{
			get { return _petId3;}
			set { _petId3 = value;}
		}
			
		/// <summary>
		/// power, rank and root continue as plain varints under tags 11 to 13; negative values
		/// would each cost ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"root", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int root 
		{
			get { return _root;}
			set { _root = value;}
		}
			
		/// <summary>
		/// uid sits at tag 14, so any reordering or renaming of fields must keep these numbers to
		/// stay compatible with already encoded data.
		/// </summary>
		[ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"weapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int weapon 
		{
			get { return _weapon;}
			set { _weapon = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds fields outside tags 1 to 15 found while decoding, so extra data from a peer with a
		/// larger contract survives a round trip.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
