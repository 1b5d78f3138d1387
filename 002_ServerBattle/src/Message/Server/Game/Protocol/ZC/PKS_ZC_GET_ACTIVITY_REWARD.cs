/*
 * Answers with a repeated list of PKS_ZC_REWARD_ITEM entries, a required RESULT and a required
 * Type in one protobuf-net message. Type reuses the ActivityType enum nested in
 * PKS_CZ_GET_ACTIVITY_REWARD from the CZ namespace, so both message types share one set of values.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_ACTIVITY_REWARD")]
public class PKS_ZC_GET_ACTIVITY_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Rewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		/// <summary>
		/// Result is SUCCESS (0) on a new object, so a reply built without setting Result still
		/// reports that value.
		/// </summary>
		private PKS_ZC_GET_ACTIVITY_REWARD.RESULT _Result;
		private Message.Server.Game.Protocol.CZ.PKS_CZ_GET_ACTIVITY_REWARD.ActivityType _Type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Rewards is get-only, so callers add entries to it, and an empty list sends no tag-1
		/// entries at all.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Rewards
		{
			get { return _Rewards; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_GET_ACTIVITY_REWARD.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public Message.Server.Game.Protocol.CZ.PKS_CZ_GET_ACTIVITY_REWARD.ActivityType Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
