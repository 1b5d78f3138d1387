/*
 * Wraps one repeated field, rank_info_list, holding PKS_ZC_JJC_PC_RANK_INFO entries. protobuf-net
 * serializes them as field 1 in the order they sit in the list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_SHOW_RANK")]
public class PKS_ZC_JJC_SHOW_RANK : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The property has no setter, so callers fill this instance with Add. Decoding appends to
        /// the same list, and zero entries produce an empty message body.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_JJC_PC_RANK_INFO> _rank_info_list = new System.Collections.Generic.List<PKS_ZC_JJC_PC_RANK_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"rank_info_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_JJC_PC_RANK_INFO> rank_info_list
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
