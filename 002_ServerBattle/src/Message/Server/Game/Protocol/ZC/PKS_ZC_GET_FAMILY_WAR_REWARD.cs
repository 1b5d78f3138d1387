/*
 * Defines the protobuf-net contract for PKS_ZC_GET_FAMILY_WAR_REWARD, which holds two lists of
 * PKS_ZC_REWARD_ITEM: FamilyRewards under tag 1 and Rewards under tag 2. The lists have getters
 * only, so the serializer fills the existing instances when it reads a message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_FAMILY_WAR_REWARD")]
public class PKS_ZC_GET_FAMILY_WAR_REWARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created at construction, so FamilyRewards is never null. During
        /// deserialization, items are appended to this list rather than replacing it.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _FamilyRewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Rewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// This is a repeated field that is not packed, so each item is written as its own tag-1
		/// entry. An empty list writes nothing at all.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"FamilyRewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> FamilyRewards
		{
			get { return _FamilyRewards; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Rewards
		{
			get { return _Rewards; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
