/*
 * Carries one repeated field, challengerList, holding CHALLENGER_INFO entries. protobuf-net writes
 * it as field 1, with one length-delimited record per list item, in list order.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_REFRESH_CHALLENGER")]
public class PKS_ZC_JJC_REFRESH_CHALLENGER : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is readonly and created up front, so it is never null. Deserialization adds
        /// decoded entries into this same list, and an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<CHALLENGER_INFO> _challengerList = new System.Collections.Generic.List<CHALLENGER_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"challengerList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<CHALLENGER_INFO> challengerList
		{
			get { return _challengerList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
