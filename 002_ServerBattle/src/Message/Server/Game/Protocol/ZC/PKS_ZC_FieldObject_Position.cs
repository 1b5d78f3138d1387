/*
 * Batches any number of PKS_ZC_FieldObject_MOVE records into one protobuf-net message under
 * repeated tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FieldObject_Position")]
public class PKS_ZC_FieldObject_Position : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Each element is encoded as its own tag-1, length-prefixed entry, so the order on the
        /// wire matches insertion order, and decoding into a reused instance appends after the old
        /// entries.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FieldObject_MOVE> _moveList = new System.Collections.Generic.List<PKS_ZC_FieldObject_MOVE>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"moveList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FieldObject_MOVE> moveList
		{
			get { return _moveList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
