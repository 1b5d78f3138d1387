using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_END")]
public class PKS_ZC_CAMP_HONOR_BATTLE_END : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<FreedomRankListItem> _freedomRankList = new System.Collections.Generic.List<FreedomRankListItem>();
		private int _freedomScore;
		private readonly System.Collections.Generic.List<RoyalRankListItem> _royalRankList = new System.Collections.Generic.List<RoyalRankListItem>();
		private int _royalScore;
		private int _winnerCamp;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"freedomRankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<FreedomRankListItem> freedomRankList
		{
			get { return _freedomRankList; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"freedomScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int freedomScore 
		{
			get { return _freedomScore;}
			set { _freedomScore = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"royalRankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<RoyalRankListItem> royalRankList
		{
			get { return _royalRankList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"royalScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int royalScore 
		{
			get { return _royalScore;}
			set { _royalScore = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"winnerCamp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int winnerCamp 
		{
			get { return _winnerCamp;}
			set { _winnerCamp = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"FreedomRankListItem")]
		public class FreedomRankListItem : ProtoBuf.IExtensible
		{
			#region Define
		        private string _name;
				private int _rank;
				private int _score;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
				public string name 
				{
					get { return _name;}
					set { _name = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rank 
				{
					get { return _rank;}
					set { _rank = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
	
		[ProtoBuf.ProtoContract(Name=@"RoyalRankListItem")]
		public class RoyalRankListItem : ProtoBuf.IExtensible
		{
			#region Define
		        private string _name;
				private int _rank;
				private int _score;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
				public string name 
				{
					get { return _name;}
					set { _name = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rank 
				{
					get { return _rank;}
					set { _rank = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
