/*
 * Defines a protobuf-net message carrying a repeated list of PKS_ZC_ITEM entries under field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CARD_ADD")]
public class PKS_ZC_CARD_ADD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Created once and readonly, so card_list is never null. When no entries arrive it stays
        /// empty, and merging into an existing instance adds to what it already holds.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_ITEM> _card_list = new System.Collections.Generic.List<PKS_ZC_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"card_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ITEM> card_list
		{
			get { return _card_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
