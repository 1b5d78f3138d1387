/*
 * Protobuf-net message with three required ints, offlineMinutes, rewardCount and
 * totalOfflineMinuntes, sent as fields 1 to 3 in varint form.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_OFFLINE_REWARD_INFO")]
public class PKS_ZC_OFFLINE_REWARD_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// All three start at 0 until set, and each is written even when 0 because it is marked
        /// IsRequired.
        /// </summary>
        private int _offlineMinutes;
		private int _rewardCount;
		private int _totalOfflineMinuntes;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"offlineMinutes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int offlineMinutes 
		{
			get { return _offlineMinutes;}
			set { _offlineMinutes = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardCount 
		{
			get { return _rewardCount;}
			set { _rewardCount = value;}
		}
			
		/// <summary>
		/// The Name matches the property spelling, totalOfflineMinuntes. Only number 3 appears on
		/// the wire, so the spelling does not affect the encoding.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalOfflineMinuntes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int totalOfflineMinuntes 
		{
			get { return _totalOfflineMinuntes;}
			set { _totalOfflineMinuntes = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
