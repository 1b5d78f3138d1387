/*
 * Wraps a repeated list of PKS_ZC_EXCHANGERESULT records in a protobuf-net contract. Each record
 * is written as its own length-delimited field 1, and an empty list writes nothing.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EXCHANGERESULTLIST")]
public class PKS_ZC_EXCHANGERESULTLIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is readonly, so protobuf-net appends decoded records into this instance.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_EXCHANGERESULT> _values = new System.Collections.Generic.List<PKS_ZC_EXCHANGERESULT>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"values", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EXCHANGERESULT> values
		{
			get { return _values; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
