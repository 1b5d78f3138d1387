/*
 * Defines a protobuf-net message with three parts: one required entry for the receiving side, a
 * required count, and a repeated list of entries of the same nested type. Each entry carries a
 * face string, a job string, kill and killed tallies, a name, a rank, a score and a camp number.
 * The serializer reaches the private fields through the public properties by field number. The
 * list has only a getter, so reading fills the one list created with the object. Fields the
 * contract does not declare are kept in the extension object so they survive a read-and-write
 * round trip.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_RANK")]
public class PKS_ZC_CAMP_HONOR_BATTLE_RANK : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Null until it is assigned or deserialized; the property does no null check.
        /// </summary>
        private PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo _myRank;
		private int _rankCount;
		/// <summary>
		/// Readonly and created here, so rankList is never null. An absent field 3 leaves it empty,
		/// and merging into an existing instance appends to the entries it already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> _rankList = new System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"myRank", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo myRank 
		{
			get { return _myRank;}
			set { _myRank = value;}
		}
			
		/// <summary>
		/// TwosComplement writes a plain varint, so a negative count costs ten bytes. Nothing here
		/// ties this value to rankList.Count.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rankCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rankCount 
		{
			get { return _rankCount;}
			set { _rankCount = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"rankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> rankList
		{
			get { return _rankList; }
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Lazily holds undeclared fields. The ref parameter lets the helper store a newly created
		/// extension in this field when createIfMissing is true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through an
		/// IExtensible reference.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// All eight fields are required and numbered 1 to 8. The numbers, not the names, identify
		/// them on the wire, so renumbering breaks compatibility with the peer.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RankInfo")]
		public class RankInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private string _faceUrl;
				private string _job;
				private int _killCnt;
				private int _killedCnt;
				private string _name;
				private int _rank;
				private int _score;
				private int _camp;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
				public string faceUrl 
				{
					get { return _faceUrl;}
					set { _faceUrl = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.Default)]
				public string job 
				{
					get { return _job;}
					set { _job = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"killCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int killCnt 
				{
					get { return _killCnt;}
					set { _killCnt = value;}
				}
					
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"killedCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int killedCnt 
				{
					get { return _killedCnt;}
					set { _killedCnt = value;}
				}
					
				[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
				public string name 
				{
					get { return _name;}
					set { _name = value;}
				}
					
				[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rank 
				{
					get { return _rank;}
					set { _rank = value;}
				}
					
				[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int score 
				{
					get { return _score;}
					set { _score = value;}
				}
					
				[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int camp 
				{
					get { return _camp;}
					set { _camp = value;}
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
