/*
 * Declares a protobuf-net message whose only field is a repeated list of
 * PKS_ZC_FAMILY_DUNGEON_FIRST_WIN entries under tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_FIRST_WIN_LIST")]
public class PKS_ZC_FAMILY_DUNGEON_FIRST_WIN_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Each entry is written as its own length-delimited tag 1 record. An empty list writes
        /// nothing, so an empty message decodes back to an empty list rather than null.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_FIRST_WIN> _Infos = new System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_FIRST_WIN>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_FIRST_WIN> Infos
		{
			get { return _Infos; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
