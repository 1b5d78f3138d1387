/*
 * Message that nests a PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY as battleInfo and adds three required
 * counters: killCnt, killedCnt and score.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO")]
public class PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY _battleInfo;
		private int _killCnt;
		private int _killedCnt;
		private int _score;
	#endregion
		

	#region Property
			
		/// <summary>
		/// battleInfo is a sub-message written length-prefixed at tag 1, with key 0A. It starts
		/// null on a new instance and nothing here creates it, so callers assign it.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY battleInfo 
		{
			get { return _battleInfo;}
			set { _battleInfo = value;}
		}
			
		/// <summary>
		/// killCnt, killedCnt and score sit at tags 2 to 4 beside the nested block, so these counts
		/// are separate from the kill counts inside battleInfo.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"killCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int killCnt 
		{
			get { return _killCnt;}
			set { _killCnt = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"killedCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int killedCnt 
		{
			get { return _killedCnt;}
			set { _killedCnt = value;}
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
}
