/*
 * Carries a required Content string and two reward lists, ItemRewards as field 2 and ResRewards as
 * field 3, both of PKS_ZC_REWARD_ITEM. The lists share an element type but are distinct fields, so
 * an entry placed in one is read back only from that one.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMAIL_READ")]
public class PKS_ZC_EMAIL_READ : ProtoBuf.IExtensible
{
	#region Define
        private string _Content;
		/// <summary>
		/// Getter-only lists: protobuf-net appends decoded entries to these instances, so merging
		/// twice into one object accumulates entries from both payloads.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _ItemRewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _ResRewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Content", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Content 
		{
			get { return _Content;}
			set { _Content = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"ItemRewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> ItemRewards
		{
			get { return _ItemRewards; }
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"ResRewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> ResRewards
		{
			get { return _ResRewards; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
