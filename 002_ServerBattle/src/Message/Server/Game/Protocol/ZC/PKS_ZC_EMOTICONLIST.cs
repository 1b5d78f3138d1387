/*
 * Carries any number of PKS_ZC_EMOTICON entries as repeated field 1; each element is written as a
 * length-prefixed nested message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMOTICONLIST")]
public class PKS_ZC_EMOTICONLIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Entries keep wire order on read, and an empty list writes nothing, so zero entries and
        /// an absent field look the same to a receiver.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_EMOTICON> _emoticonList = new System.Collections.Generic.List<PKS_ZC_EMOTICON>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"emoticonList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EMOTICON> emoticonList
		{
			get { return _emoticonList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
