/*
 * Protobuf-net message carrying one repeated field of PKS_ZC_NPC_INFO sub-messages, npcList, as
 * field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NPC_APPEAR")]
public class PKS_ZC_NPC_APPEAR : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Created eagerly and readonly, so callers add entries to it directly. An empty list
        /// encodes to nothing and decodes back as an empty list, not null.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_NPC_INFO> _npcList = new System.Collections.Generic.List<PKS_ZC_NPC_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"npcList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_NPC_INFO> npcList
		{
			get { return _npcList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
