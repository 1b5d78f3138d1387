/*
 * Message with two required kill counters around one repeated ranking list of
 * PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo entries. It is also the type carried as battleInfo inside
 * PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY")]
public class PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY : ProtoBuf.IExtensible
{
	#region Define
        private int _freedomKillCnt;
		/// <summary>
		/// rankList at tag 2 is read by appending each incoming entry to this fixed list, so
		/// merging into a used instance adds to the list rather than replacing it.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> _rankList = new System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo>();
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
		public System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> rankList
		{
			get { return _rankList; }
		}
			
		/// <summary>
		/// royalKillCnt at tag 3 uses key byte 18, so 7 kills encode as 18 07.
		/// </summary>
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
		
}
}
