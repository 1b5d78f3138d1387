/*
 * Protobuf-net message bundling two repeated fields: goods_list of PKS_ZC_GOODS_INFO entries as
 * field 1, and npc_list of PKS_ZC_NPC_INFO entries as field 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NPC_INFOList")]
public class PKS_ZC_NPC_INFOList : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both lists are readonly and initialized here, so they are never null. Decoding fills
        /// them by appending through the getters.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_GOODS_INFO> _goods_list = new System.Collections.Generic.List<PKS_ZC_GOODS_INFO>();
		private readonly System.Collections.Generic.List<PKS_ZC_NPC_INFO> _npc_list = new System.Collections.Generic.List<PKS_ZC_NPC_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"goods_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_GOODS_INFO> goods_list
		{
			get { return _goods_list; }
		}
			
		/// <summary>
		/// Each element is written as a separate length-prefixed sub-message tagged 2.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"npc_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_NPC_INFO> npc_list
		{
			get { return _npc_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
