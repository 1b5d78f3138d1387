/*
 * End-of-battle message with two score ints, a winnerCamp int and two ranking lists whose entries
 * are PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo. The ints are required and always written. The lists
 * are repeated, so their entries go out one per length-prefixed field in list order, and an empty
 * list writes nothing.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_END")]
public class PKS_ZC_CAMP_HONOR_BATTLE_END : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both lists are readonly and created with the object, so the getters never return null;
        /// fill them with Add instead of assigning.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> _freedomRankList = new System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo>();
		private int _freedomScore;
		private readonly System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> _royalRankList = new System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo>();
		private int _royalScore;
		private int _winnerCamp;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"freedomRankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> freedomRankList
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
		public System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo> royalRankList
		{
			get { return _royalRankList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"royalScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int royalScore 
		{
			get { return _royalScore;}
			set { _royalScore = value;}
		}
			
		/// <summary>
		/// winnerCamp is a plain int at tag 5. A winner of 2 encodes as 28 02, and nothing here
		/// limits it to particular camp values.
		/// </summary>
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
		
}
}
