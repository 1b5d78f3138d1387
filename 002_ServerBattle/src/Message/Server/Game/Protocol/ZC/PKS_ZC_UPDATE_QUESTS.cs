/*
 * Message with two repeated PKS_ZC_QUEST lists, RemoveList under tag 1 and UpdateList under tag 2;
 * both share the same element type and either may be empty.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_UPDATE_QUESTS")]
public class PKS_ZC_UPDATE_QUESTS : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both lists are readonly and created here, so neither property returns null; without
        /// setters, protobuf-net adds decoded elements to these instances and keeps their order.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _RemoveList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _UpdateList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"RemoveList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> RemoveList
		{
			get { return _RemoveList; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"UpdateList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> UpdateList
		{
			get { return _UpdateList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
