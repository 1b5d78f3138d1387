/*
 * Defines a protobuf-net message with a required integer result code and a repeated list of reward
 * entries. Each entry is a required pair of an integer id and an integer count. The properties map
 * to wire numbers 1 and 2. The list has no setter, so deserialization fills the instance created
 * with the object, and unknown fields are kept in the extension object for round trips.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_HONOR_BATTLE_REWARD")]
public class PKS_ZC_CAMP_HONOR_BATTLE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _result;
		/// <summary>
		/// Never null. An empty list writes nothing for field 2, and a reader then sees no rewards.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_REWARD.RewardInfo> _rewards = new System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_REWARD.RewardInfo>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMP_HONOR_BATTLE_REWARD.RewardInfo> rewards
		{
			get { return _rewards; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Both fields are required varints, so an entry whose id and num are both zero is still
		/// written in full.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RewardInfo")]
		public class RewardInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _id;
				private int _num;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int id 
				{
					get { return _id;}
					set { _id = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int num 
				{
					get { return _num;}
					set { _num = value;}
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
