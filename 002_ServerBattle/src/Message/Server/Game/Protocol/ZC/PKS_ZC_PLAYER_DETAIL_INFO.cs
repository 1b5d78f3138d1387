/*
 * Carries eleven values for one uid as protobuf fields 1 to 11: int counters, string fields and a
 * repeated equipList of PKS_ZC_EQUIP_SIMPLE_INFO. Every member except equipList is IsRequired and
 * so is always written, even when it holds zero. Unknown fields go into extensionObject, so
 * re-sending a received instance keeps them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PLAYER_DETAIL_INFO")]
public class PKS_ZC_PLAYER_DETAIL_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _uid;
		private int _camp;
		private int _dummyHeadTop;
		/// <summary>
		/// The list is readonly and created with the object, so equipList is never null.
		/// Deserializing into an existing instance adds to whatever entries it already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_EQUIP_SIMPLE_INFO> _equipList = new System.Collections.Generic.List<PKS_ZC_EQUIP_SIMPLE_INFO>();
		private string _faceUrl;
		private string _familyName;
		/// <summary>
		/// jobId is carried as a string, unlike uid or level, so it goes on the wire as
		/// length-prefixed UTF-8 rather than as a varint.
		/// </summary>
		private string _jobId;
		private int _lastMount;
		private int _level;
		private string _name;
		private int _power;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Numbering puts uid first and the rest in alphabetical order. Renaming a C# property
		/// leaves the binary encoding unchanged as long as its ProtoMember number stays the same.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dummyHeadTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadTop 
		{
			get { return _dummyHeadTop;}
			set { _dummyHeadTop = value;}
		}
			
		[ProtoBuf.ProtoMember(4, Name=@"equipList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList
		{
			get { return _equipList; }
		}
			
		/// <summary>
		/// faceUrl, familyName, jobId and name are length-prefixed. A 5-character ASCII name costs
		/// one tag byte, one length byte and five data bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"familyName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string familyName 
		{
			get { return _familyName;}
			set { _familyName = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"lastMount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastMount 
		{
			get { return _lastMount;}
			set { _lastMount = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
