/*
 * Status message with three area values, two kill counts, an isEnd flag and a restTime string, all
 * seven required. Because each is always written, a receiver sees zero counts and a false isEnd
 * explicitly rather than falling back to defaults.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_INFO")]
public class PKS_ZC_CAMPBATTLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _area1;
		private int _area2;
		private int _area3;
		private int _freedomKill;
		private bool _isEnd;
		/// <summary>
		/// restTime is a string, not a number, so any formatting or parsing of it happens outside
		/// this class. An empty string still writes its key and a zero length (32 00).
		/// </summary>
		private string _restTime;
		private int _royalKill;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"area1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area1 
		{
			get { return _area1;}
			set { _area1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"area2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area2 
		{
			get { return _area2;}
			set { _area2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"area3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area3 
		{
			get { return _area3;}
			set { _area3 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"freedomKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int freedomKill 
		{
			get { return _freedomKill;}
			set { _freedomKill = value;}
		}
			
		/// <summary>
		/// isEnd at tag 5 encodes as 28 01 when true and as 28 00 when false.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isEnd", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isEnd 
		{
			get { return _isEnd;}
			set { _isEnd = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"restTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string restTime 
		{
			get { return _restTime;}
			set { _restTime = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"royalKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int royalKill 
		{
			get { return _royalKill;}
			set { _royalKill = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
