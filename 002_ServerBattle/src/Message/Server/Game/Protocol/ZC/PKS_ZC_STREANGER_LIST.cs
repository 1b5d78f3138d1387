/*
 * Wraps a repeated list of STRANGE_SIMPLE_INFO entries as field 1 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_STREANGER_LIST")]
public class PKS_ZC_STREANGER_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list reference is read-only, so callers add or clear items rather than replace the
        /// list. Each item is written as its own length-delimited tag-1 entry, and an empty list
        /// sends nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<STRANGE_SIMPLE_INFO> _strangerList = new System.Collections.Generic.List<STRANGE_SIMPLE_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"strangerList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<STRANGE_SIMPLE_INFO> strangerList
		{
			get { return _strangerList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
