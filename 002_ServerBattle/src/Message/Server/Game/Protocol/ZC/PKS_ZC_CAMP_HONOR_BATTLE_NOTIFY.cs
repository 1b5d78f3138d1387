using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY")]
public class PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY : ProtoBuf.IExtensible
{
	#region Define
        private int _freedomKillCnt;
		private readonly System.Collections.Generic.List<RankListItem> _rankList = new System.Collections.Generic.List<RankListItem>();
		private int _royalKillCnt;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"freedomKillCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int freedomKillCnt 
		{
			get { return _freedomKillCnt;}
			set { _freedomKillCnt = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"rankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<RankListItem> rankList
		{
			get { return _rankList; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"royalKillCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int royalKillCnt 
		{
			get { return _royalKillCnt;}
			set { _royalKillCnt = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RankListItem")]
		public class RankListItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _camp;
				private string _name;
				private int _rank;
				private int _score;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int camp 
				{
					get { return _camp;}
					set { _camp = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
				public string name 
				{
					get { return _name;}
					set { _name = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rank 
				{
					get { return _rank;}
					set { _rank = value;}
				}
					
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int score 
				{
					get { return _score;}
					set { _score = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
