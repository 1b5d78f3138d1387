/*
 * Message wrapping a repeated list of PKS_ZC_EMAILITEM entries under tag 1, with nothing else in
 * it.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_UPDATE_EMAILITEMS")]
public class PKS_ZC_UPDATE_EMAILITEMS : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and built at construction, so Items is never null; protobuf-net appends decoded
        /// entries to it, and a list with zero entries encodes to no bytes for this field.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_EMAILITEM> _Items = new System.Collections.Generic.List<PKS_ZC_EMAILITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Items", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EMAILITEM> Items
		{
			get { return _Items; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
