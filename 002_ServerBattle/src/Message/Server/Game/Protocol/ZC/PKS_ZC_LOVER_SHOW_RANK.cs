/*
 * Pairs one PKS_LoverCharacterRankInfo under tag 1 with a repeated list of the same type under tag
 * 2; protobuf-net writes both as length-prefixed sub-messages.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_SHOW_RANK")]
public class PKS_ZC_LOVER_SHOW_RANK : ProtoBuf.IExtensible
{
	#region Define
        private PKS_LoverCharacterRankInfo _myRankInfo;
		/// <summary>
		/// Readonly and getter-only, so protobuf-net appends decoded entries to this instance;
		/// entries arrive in the order they were added on the sending side.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_LoverCharacterRankInfo> _rank_info_list = new System.Collections.Generic.List<PKS_LoverCharacterRankInfo>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"myRankInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_LoverCharacterRankInfo myRankInfo 
		{
			get { return _myRankInfo;}
			set { _myRankInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"rank_info_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_LoverCharacterRankInfo> rank_info_list
		{
			get { return _rank_info_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
