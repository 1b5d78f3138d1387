/*
 * Lists PKS_ZC_MONSTERCARD_ITEM entries under tag 1 of a protobuf-net message, each written as its
 * own length-prefixed sub-message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_INFO")]
public class PKS_ZC_MONSTERCARD_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Getter-only and readonly: deserialization fills this instance, and an empty list sends
        /// no bytes for tag 1.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM> _Cards = new System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Cards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM> Cards
		{
			get { return _Cards; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
