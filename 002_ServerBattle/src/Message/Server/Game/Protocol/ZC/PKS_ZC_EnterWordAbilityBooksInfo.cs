/*
 * Wraps a repeated list of PKS_ZC_AbilityBook records as field 1 of a protobuf-net contract. Each
 * book is a separate length-delimited entry, and no entries means no bytes.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EnterWordAbilityBooksInfo")]
public class PKS_ZC_EnterWordAbilityBooksInfo : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The getter-only readonly list is filled in place during decoding and is never null.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_AbilityBook> _books = new System.Collections.Generic.List<PKS_ZC_AbilityBook>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"books", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_AbilityBook> books
		{
			get { return _books; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
